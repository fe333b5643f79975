/*
 * Carries the macro input that failed alongside the error message, and pulls a numeric error code
 * out of the message when it contains one.
 */
using System;
using System.Text.RegularExpressions;

namespace Vulcan {
    #region MacroCompilerException Class
    public class MacroCompilerException : ApplicationException {
        private string _input;
        private int _errnum;
        public MacroCompilerException(string message, string input)
            : base(message) {
            _input = input;
            _errnum = 0;
            // Takes the four digits after the first "VN" that is followed by a colon, so "VN0012:
            // bad token" gives 12; without such a match ErrorNumber stays 0.
            Match m = new Regex(@"(?:VN(\d{4}):)").Match(message);
            if (m != null && m.Success) {
                int.TryParse(m.Groups[1].Value, out _errnum);
            }
        }
        public string Input {
            get { return _input; }
        }
        public override string ToString() {
            return base.ToString() + Environment.NewLine + Environment.NewLine + "Input: \"" + _input + "\"" + Environment.NewLine;
        }
        public int ErrorNumber {
            get { return _errnum; }
        }
    }
    #endregion
}
