/*
 * Holds the runtime's process-wide settings as static fields, shared by everything that reads
 * State. The static constructor runs once before first use and gives the settings their defaults.
 * It calls SetInternational with "WINDOWS" last, so any value that call assigns replaces the
 * defaults set before it.
 */
using System;

using Vulcan;
using Vulcan.Internal;
using QuasaTec;

namespace Vulcan.Runtime
{
    public partial class State
    {
        #region Variables
        static internal bool __set_FIXED;
        static internal uint __set_DECIMALS;        // number of decimal places

        // This is different from System.Globalization.NumberFormatInfo.NumberDecimalSeparator, 
        // which is a string which defaults to "."
        static internal uint __set_DECIMALSEP;      // number set separator character

        static internal string __set_DATEFORMAT;
        static internal string __set_DATEFORMAT_empty;
        static internal string __set_DATEFORMAT_internal;
        static internal bool __set_CENTURY;

        static internal uint __set_EPOCH;
        static internal uint uiEpochYear;
        static internal uint uiEpochCent;

        static internal bool __set_EXCLUSIVE;
        static internal bool __set_SOFTSEEK;
        static internal bool __set_UNIQUE;
        static internal bool __set_CANCEL;
        static internal __Usual __set_DEBUG;
        static internal int __set_TYPEAHEAD;
        static internal string __set_COLOR;
        static internal int __set_CURSOR;
        static internal bool __set_BELL;
        static internal bool __set_CONFIRM;
        static internal bool __set_ESCAPE;
        static internal bool __set_INSERT;
        static internal bool __set_EXIT;
        static internal bool __set_INTENSITY;
        static internal bool __set_SCOREBOARD;
        static internal string __set_DELIMITERS;
        static internal string __set_DELIMCHARS;
        static internal bool __set_WRAP;
        static internal int __set_MESSAGE;
        static internal bool __set_MCENTER;
        static internal int __set_DIGIT;            // 10 digits before using E form when displaying real numbers
        static internal __Usual __set_NETERR;
        static internal __Usual __set_YIELD;
        static internal string __set_INTL;

        static internal bool __set_SCIENCE;

        static internal double __set_FLOATDELTA;     // tolerance to be used with float comparisons
        static internal bool __set_DIGITFIXED;

        static internal uint __set_DATECOUNTRY;        // Date country code
        static internal uint __set_CPU;                // CPU to use for increased precision math
        static internal uint __set_MATH;               // Math emulation to use
        static internal uint __set_TIMESEP;            // Time separator
        static internal uint __set_THOUSANDSEP;        // Thousands separator

        static internal string __set_AMEXT;
        static internal string __set_PMEXT;
        static internal bool __set_AMPM;
        static internal System.Globalization.NumberFormatInfo _nfi;
        #endregion
        /// <summary>
        /// Fields not assigned here keep their CLR defaults. Every bool setting except EXCLUSIVE
        /// and BELL starts false, every other int or uint setting starts at 0, and DEBUG, NETERR
        /// and YIELD hold the default __Usual.
        /// </summary>
        static State() {
            // Every string setting is set empty first so none stays null; DATEFORMAT and COLOR are
            // then given real defaults below.
            __set_DATEFORMAT = "";
            __set_DATEFORMAT_empty = "";
            __set_DATEFORMAT_internal = "";
            __set_COLOR = "";
            __set_DELIMITERS = "";
            __set_DELIMCHARS = "";
            __set_INTL = "";
            __set_AMEXT = "";
            __set_PMEXT = "";

            __set_DECIMALS = 2;
            // The char literal converts implicitly to uint and stores the character code, so '.'
            // becomes 46.
            __set_DECIMALSEP = '.';
            __set_DATEFORMAT = "MM/DD/YYYY";
            __set_EPOCH = 1900;
            uiEpochYear = 0;
            uiEpochCent = 2000;
            __set_EXCLUSIVE = true;
            __set_COLOR = "W/N,N/W,N/N,N/N,N/W";
            __set_BELL = true;
            __set_DIGIT = 10;
            __set_FLOATDELTA = 1.0E-13;
            // Number formatting through _nfi uses fixed en-US rules; false tells CultureInfo to
            // ignore any user overrides of that culture on this machine.
            _nfi = (new System.Globalization.CultureInfo("en-US", false)).NumberFormat;
            QuasaTecFuncs.Functions.SetInternational("WINDOWS");

        }

    }
}
