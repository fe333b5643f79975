/*
 * Drives the web site over HTTP through the shared Site fixture: each test GETs a page, posts its
 * form back with chosen fields, and checks the HTML that comes back, sometimes reading or seeding
 * the database through Scalar. The registration tests chain helpers, Registration then
 * PaymentOptions, so each later step starts from the page the earlier one returned. Tests use
 * distinct registrant names so lookups by name in the shared database find only their own rows.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Web.Tests
{
    /// <summary>The site's jobs, driven over HTTP like a browser: GET a page, post its form back.</summary>
    public class PageTests : IClassFixture<Site>
    {
        /// <summary>
        /// xUnit creates one Site for the whole class and passes it to every test, so database rows
        /// and queued mails persist between tests.
        /// </summary>
        private readonly Site oSite;

        public PageTests(Site oSite)
        {
            this.oSite = oSite;
        }

        [Fact]
        public void WebForm1ConnectsAndTransfers()
        {
            string cPage = oSite.Get("/WebForm1.aspx");
            Assert.Contains(">Connect to Server on " + DateTime.Today.ToString("MM/dd/yyyy") + " ", cPage);
            Assert.Contains("<span id=\"NomeLabel\">No Connection Available</span>", oSite.Submit(cPage, "InviaButton", "Connect"));
            Assert.Contains(">Made it to the 2nd page : " + DateTime.Today.ToString("MM/dd/yyyy") + " ", oSite.Submit(cPage, "TransferButton", "Next Page"));
        }

        [Fact]
        public void EventsListLinksTheOpenEvents()
        {
            string cPage = oSite.Get("/Events.aspx");
            Assert.Contains(">Herding Seminar</td><td>10-18-2008</td><td>Springfield</td>", cPage);
            Assert.Contains(">Herding Clinic</td><td>06-14-2008</td>", cPage);
            // Splitting on the link text and skipping the first piece counts its occurrences:
            // exactly one event is open.
            Assert.Single(cPage.Split(new[] { ">Open</a>" }, StringSplitOptions.None).Skip(1));
            Assert.Equal("frmHerdingWithSytelio.aspx?EventID=20&EventDate=10/18/2008 12:00:00 AM&EventLoc=Springfield&EventCost=125&Eventtime=8:00am", Site.Attr(cPage.Substring(cPage.IndexOf("BtnClick")), "href"));
        }

        [Fact]
        public void EventsListPageTwoShowsTheLastThreeEvents()
        {
            oSite.Get("/Events.aspx");
            // Eleven closed events older than the two seeded ones, 13 in all: page 2 holds the three oldest.
            for (int i = 1; i <= 11; i++)
                oSite.Scalar("insert into Events (EventID, EventTitle, EventDate, EventStartTime, EventLocation, EventDescription, EventCost, EventOpen, EventUrl) values (@p1, @p2, @p3, '9:00am', @p4, 'Trial', 40, 0, 'frmHerdingWithSytelio')",
                    100 + i, "Trial " + i, "2007-01-" + i.ToString("00") + " 00:00:00", "Town " + i);
            string cPage = oSite.Get("/Events.aspx");
            // The pager's next link is found by its &gt; text, and its postback target is sent as
            // __EVENTTARGET to move to page 2.
            string cNext = Regex.Match(cPage, "__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">&gt;<").Groups[1].Value;
            string cPage2 = oSite.Submit(cPage, "__EVENTTARGET", cNext);
            // Dates on the list read MM-dd-yyyy and the cost is shown as currency; Trial 4 is the
            // newest row not on page 2.
            Assert.Contains(">Trial 3</td><td>01-03-2007</td><td>Town 3</td><td style=\"width:250px;\">Trial</td><td>$40.00</td>", cPage2);
            Assert.Contains(">Trial 1</td><td>01-01-2007</td><td>Town 1</td>", cPage2);
            Assert.DoesNotContain(">Trial 4<", cPage2);
        }

        [Fact]
        public void EventPageShowsTheEventAndGoesToRegistration()
        {
            string cList = oSite.Get("/Events.aspx");
            string cPage = oSite.Get(Site.Attr(cList.Substring(cList.IndexOf("BtnClick")), "href"));
            Assert.Contains("<span id=\"txtEventDate\">10/18/2008</span>", cPage);
            Assert.Contains("<span id=\"txtEventLocation\">Springfield</span>", cPage);
            Assert.Contains("<span id=\"txtEventCost\">125</span>", cPage);
            Assert.Contains("<span id=\"txtStartTime\">8:00am</span>", cPage);
            string cForm = oSite.Submit(cPage, "btnSubmit", "Register");
            // Url is the address after the post, so it shows the redirect to the registration page
            // for event 20.
            Assert.EndsWith("/HerdingRegister.aspx?eventid=20", oSite.Url.ToString());
            Assert.Contains("name=\"txtEventID\" value=\"20\"", cForm);
            // A different date in the query string is shown back in M/d/yyyy form, 1/5/2009 here.
            cPage = oSite.Get("/frmHerdingWithSytelio.aspx?EventID=20&EventDate=1/5/2009 12:00:00 AM&EventLoc=Springfield&EventCost=125&Eventtime=8:00am");
            Assert.Contains("<span id=\"txtEventDate\">1/5/2009</span>", cPage);
        }

        private string Registration(string cName, string cDogAge)
        {
            string cPage = oSite.Get("/HerdingRegister.aspx?eventid=20");
            return oSite.Submit(cPage, "txtfullname", cName, "txtaddress", "1 Elm St", "txtcity", "Springfield", "txtzip", "35000",
                "txtphone", "555-0100", "txtemail", "jane@example.test", "txtdogname", "Finn", "txtdogage", cDogAge, "txtdogbreed", "Kelpie", "btnSubmit", "Continue");
        }

        [Fact]
        public void RegistrationWithABlankOrNonNumericFieldStays()
        {
            // A name of a single blank counts as blank and "two" fails the integer check; the page
            // stays on Registration with both fields marked.
            string cPage = Registration(" ", "two");
            Assert.Contains("<title>Registration</title>", cPage);
            Assert.Contains("style=\"background-color:LightCoral;\" /> ''Name'' cannot be blank.", cPage);
            Assert.Contains("value=\"two\" name=\"txtdogage\" id=\"txtdogage\" style=\"background-color:LightCoral;\" /> ''Dog's Age'' is not a valid integer.", cPage);
        }

        /// <summary>Valid entries, the validation page, then payment options.</summary>
        private string PaymentOptions(string cName)
        {
            string cValidate = Registration(cName, "3");
            Assert.Contains("<span id=\"txtfullname\">" + cName + "</span>", cValidate);
            return oSite.Submit(cValidate, "btnSubmit", "Confirm");
        }

        [Fact]
        public void PaymentOptionsWritesThePendingRegistration()
        {
            string cPage = PaymentOptions("Pat Payne");
            // The confirmation number is made when the pending row is written, so it is read from
            // the database to build the expected text.
            object nConf = oSite.Scalar("select ConfNum from PendingRegistration where Name = 'Pat Payne' and DogAge = '3' and EventID = 20");
            Assert.Contains("<p>Confirmation number: " + nConf + "</p>", cPage);
            Assert.Contains("<p>Cost: 125</p>", cPage);
            Assert.Contains("<span id=\"txtEventDate\">Saturday, October 18, 2008</span>", cPage);
        }

        [Fact]
        public void MoneyOrderShowsTheSummary()
        {
            // An image button posts its click position as .x and .y fields instead of a value.
            string cPage = oSite.Submit(PaymentOptions("Mo Summers"), "btnSubmit.x", "4", "btnSubmit.y", "4");
            object nConf = oSite.Scalar("select ConfNum from PendingRegistration where Name = 'Mo Summers'");
            Assert.Contains("<p>Confirmation number: " + nConf + ", amount due: 125</p>", cPage);
            Assert.Contains("<span id=\"txtfullname\">Mo Summers</span>", cPage);
            Assert.Contains("<span id=\"txtdogbreed\">Kelpie</span>", cPage);
            Assert.Contains("name=\"txtPmt\" value=\"MO\"", cPage);
        }

        [Fact]
        public void AfterCreateMovesTheRegistrationAndSendsTheEmails()
        {
            string cMoneyOrder = oSite.Submit(PaymentOptions("Al Create"), "btnSubmit.x", "4", "btnSubmit.y", "4");
            object nConf = oSite.Scalar("select ConfNum from PendingRegistration where Name = 'Al Create'");
            // Mails left by earlier tests are drained first, so only this flow's two mails are
            // counted.
            while (oSite.Mails.TryDequeue(out _)) { }
            string cPage = oSite.Submit(cMoneyOrder, "btnSubmit", "Pay by money order");
            Assert.Contains("<span id=\"txtConfNum\">" + nConf + "</span>", cPage);
            Assert.Contains("<span id=\"fullname\">Al Create</span>", cPage);
            Assert.Equal("MO|125", oSite.Scalar("select PaymentBy || '|' || Amt from Registration where ConfNum = " + nConf));
            // The count comes back as a long, hence 0L; the pending row is gone once the
            // registration is moved.
            Assert.Equal(0L, oSite.Scalar("select count(*) from PendingRegistration where ConfNum = " + nConf));
            string[] aMails = oSite.Mails.ToArray();
            Assert.Equal(2, aMails.Length);
            Assert.Contains("Confirmation Number  : " + nConf, aMails[0]);
            Assert.Contains("To: jane@example.test", aMails[1]);
            Assert.Contains("Your confirmation number is:" + nConf, aMails[1]);
            Assert.Contains("<h2>Example Kennel Club</h2>", oSite.Submit(cPage, "btnSubmit", "Done"));
        }
    }
}
