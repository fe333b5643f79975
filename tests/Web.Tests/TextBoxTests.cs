/*
 * Tests the validating text boxes directly, with no page or server, by setting Text and calling
 * Validate. Each test then checks IsValid, ErrorMessage, Value, BackColor or the rendered HTML,
 * which Render captures as a string.
 */
using System.Drawing;
using System.IO;
using System.Web.UI;
using cyleTix.Web.UI.WebControls;
using Xunit;

namespace Web.Tests
{
    /// <summary>The rules of 005's validating text boxes.</summary>
    public class TextBoxTests
    {
        private static string Render(Control oBox)
        {
            var oText = new StringWriter();
            oBox.RenderControl(new HtmlTextWriter(oText));
            return oText.ToString();
        }

        [Fact]
        public void WmTextBoxRefusesBlankOnlyWhenNotAllowed()
        {
            // Two spaces count as blank, yet they pass while AllowBlank is left at its default.
            var oBox = new wmTextBox { FriendlyName = "Name", Text = "  " };
            oBox.Validate();
            Assert.True(oBox.IsValid);
            oBox.AllowBlank = false;
            oBox.Validate();
            Assert.False(oBox.IsValid);
            Assert.Equal("''Name'' cannot be blank.", oBox.ErrorMessage);
            Assert.Equal(Color.LightCoral, oBox.BackColor);
            // The message is rendered after the input's self-closing tag.
            Assert.EndsWith("/> ''Name'' cannot be blank.", Render(oBox));
            oBox.Display = DisplayType.None;
            // With Display set to None the message is hidden even though the box is still invalid.
            Assert.DoesNotContain("blank", Render(oBox));
            // the next validation starts over; a Dynamic message goes with validity, a Static one stays
            oBox.Text = "Jane";
            oBox.Validate();
            Assert.True(oBox.IsValid);
            Assert.Equal(Color.White, oBox.BackColor);
            // Dynamic drops the message once the box is valid, while Static still shows the last
            // message.
            oBox.Display = DisplayType.Dynamic;
            Assert.EndsWith("/>", Render(oBox));
            oBox.Display = DisplayType.Static;
            Assert.EndsWith("/> ''Name'' cannot be blank.", Render(oBox));
        }

        [Fact]
        public void IntegerTextBoxTakesWholeNumbersInItsRange()
        {
            var oBox = new IntegerTextBox { FriendlyName = "Age", AllowBlank = false };
            // The local function sets the text, validates, and returns "ok " plus Value or the
            // error message, so each assertion reads as one case.
            string Check(string cText)
            {
                oBox.Text = cText;
                oBox.Validate();
                return oBox.IsValid ? "ok " + oBox.Value : oBox.ErrorMessage;
            }
            Assert.Equal("ok -7", Check("-7"));
            Assert.Equal("''Age'' cannot be blank.", Check(" "));
            Assert.Equal("''Age'' is not a valid integer.", Check("12.5"));
            // A value past the Int32 range is rejected with the same message instead of throwing.
            Assert.Equal("''Age'' is not a valid integer.", Check("99999999999"));
            // a maximum below the minimum swaps the two
            oBox.MinValue = 10;
            oBox.MaxValue = 2;
            Assert.Equal(2, oBox.MinValue);
            Assert.Equal("''Age'' cannot be less than 2", Check("1"));
            Assert.Equal("''Age'' cannot be more than 10", Check("11"));
            Assert.Equal("ok 10", Check("10"));
            oBox.AllowBlank = true;
            // Empty text passes once blanks are allowed, and Value still reads 10, the last valid
            // number.
            Assert.Equal("ok 10", Check(""));
        }
    }
}
