/*
 * Defines an exception for macro compilation failures that keeps the input text and reads a
 * numeric error code out of the message; ToString appends the input after the base exception text.
 */
using System;
using System.Text.RegularExpressions;

namespace Vulcan
{
    public class MacroCompilerException : ApplicationException
    {
        // members
        
        private string _input;
        private int    _errnum;

        string Input { get { return _input; } }
        public int ErrorNumber { get { return _errnum; } }

        public MacroCompilerException(string message, string input) : base(message)
        {
            _input = input;
            _errnum = 0;

            // extract the error number from the message
            Regex rx = new Regex(@"(?:VN(\d{4}):)");

            Match match = rx.Match(message);
            
            if (match != null && match.Success)
            {
                // A message containing "VN1234:" sets ErrorNumber to 1234; without a match,
                // ErrorNumber stays 0.
                int.TryParse(match.Groups[1].Value, out _errnum);
            }

            
        }


        

        public override string ToString()
        {
            return base.ToString() + Environment.NewLine +
                Environment.NewLine + "Input: \"" + _input + "\"" + Environment.NewLine;
        }
    }
}
