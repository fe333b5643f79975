/*
 * Exposes the runtime's shared settings as static properties and fields that any caller can read
 * or change at any time. Most properties pass straight through to the __set_ fields. A few do
 * more: International fills in default separators, DateFormat keeps a blank form for empty dates,
 * and PathArray splits the path. It also holds a lazily built macro compiler, a stack for saving
 * and restoring the current work area, a growable unmanaged scratch buffer, the collation table
 * and a store of driver settings keyed by ordinal.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

using Vulcan;
using QuasaTec;

namespace Vulcan.Runtime
{
    /// <summary>
    /// The runtime's settings and shared state, read and written by the functions and the drivers.
    /// </summary>
    public partial class State
    {
        #region Settings backed by the __set_ fields
        public static bool Fixed { get { return __set_FIXED; } set { __set_FIXED = value; } }
        public static uint Decimals { get { return __set_DECIMALS; } set { __set_DECIMALS = value; } }
        public static uint DecimalSep { get { return __set_DECIMALSEP; } set { __set_DECIMALSEP = value; } }
        public static uint ThousandSep { get { return __set_THOUSANDSEP; } set { __set_THOUSANDSEP = value; } }
        public static uint TimeSep { get { return __set_TIMESEP; } set { __set_TIMESEP = value; } }
        /// <summary>True when the date format shows the century (YYYY).</summary>
        public static bool Century { get { return __set_DATEFORMAT.IndexOf("YYYY", StringComparison.Ordinal) >= 0; } set { __set_CENTURY = value; } }
        public static uint Epoch { get { return __set_EPOCH; } set { __set_EPOCH = value; } }
        public static uint EpochYear { get { return uiEpochYear; } set { uiEpochYear = value; } }
        public static uint EpochCent { get { return uiEpochCent; } set { uiEpochCent = value; } }
        public static bool Exclusive { get { return __set_EXCLUSIVE; } set { __set_EXCLUSIVE = value; } }
        public static bool SoftSeek { get { return __set_SOFTSEEK; } set { __set_SOFTSEEK = value; } }
        public static bool Unique { get { return __set_UNIQUE; } set { __set_UNIQUE = value; } }
        public static string Color { get { return __set_COLOR; } set { __set_COLOR = value; } }
        public static bool Bell { get { return __set_BELL; } set { __set_BELL = value; } }
        public static int Digits { get { return __set_DIGIT; } set { __set_DIGIT = value; } }
        /// <summary>
        /// The international mode. Setting it fills the separators and AM/PM texts that are not
        /// set yet with fixed defaults (',' '.' ':' "AM" "PM"), whatever the machine's culture.
        /// </summary>
        public static string International
        {
            get { return __set_INTL; }
            set
            {
                __set_INTL = value;
                // Each default is applied only when the value is still zero or empty. If
                // DecimalSep is already ',', it stays ',' after International is set.
                if (__set_DECIMALSEP == 0) __set_DECIMALSEP = '.';
                if (__set_THOUSANDSEP == 0) __set_THOUSANDSEP = ',';
                if (__set_TIMESEP == 0) __set_TIMESEP = ':';
                if (String.IsNullOrEmpty(__set_AMEXT)) __set_AMEXT = "AM";
                if (String.IsNullOrEmpty(__set_PMEXT)) __set_PMEXT = "PM";
            }
        }
        public static bool Science { get { return __set_SCIENCE; } set { __set_SCIENCE = value; } }
        public static double FloatDelta { get { return __set_FLOATDELTA; } set { __set_FLOATDELTA = value; } }
        public static bool DigitFixed { get { return __set_DIGITFIXED; } set { __set_DIGITFIXED = value; } }
        public static uint DateCountry { get { return __set_DATECOUNTRY; } set { __set_DATECOUNTRY = value; } }
        public static uint CPU { get { return __set_CPU; } set { __set_CPU = value; } }
        public static uint Math { get { return __set_MATH; } set { __set_MATH = value; } }
        public static string AMExt { get { return __set_AMEXT; } set { __set_AMEXT = value; } }
        public static string PMExt { get { return __set_PMEXT; } set { __set_PMEXT = value; } }
        public static bool AmPm { get { return __set_AMPM; } set { __set_AMPM = value; } }
        /// <summary>
        /// Gives true only when the stored value is a logical and that logical is true; any other
        /// kind of value reads as false.
        /// </summary>
        public static bool NetErr { get { return __set_NETERR.IsLogic && (bool)__set_NETERR; } set { __set_NETERR = value; } }

        /// <summary>
        /// The date picture (DD, MM, YY or YYYY and separators). The empty form, with blanks
        /// for the digits, is kept beside it for empty dates.
        /// </summary>
        public static string DateFormat
        {
            get { return __set_DATEFORMAT; }
            set
            {
                // Uppercasing lets the picture be matched on 'D', 'M' and 'Y' alone, and a null
                // value throws here before any field changes. For example, "dd.mm.yyyy" is stored
                // as "DD.MM.YYYY".
                __set_DATEFORMAT = value.ToUpperInvariant();
                __set_DATEFORMAT_internal = __set_DATEFORMAT;
                char[] empty = __set_DATEFORMAT.ToCharArray();
                for (int i = 0; i < empty.Length; i++)
                    if (empty[i] == 'D' || empty[i] == 'M' || empty[i] == 'Y')
                        empty[i] = ' ';
                // Continuing the example, the blank form is "  .  .    ": each letter becomes a
                // space and the separators stay where they are.
                __set_DATEFORMAT_empty = new string(empty);
            }
        }
        #endregion

        #region Other settings
        public static bool Exact;
        public static bool Deleted;
        public static bool Ansi = true;
        public static bool CanBreak;
        public static bool CompilerOptionVO11;
        public static string Default = "";
        public static string Path = "";
        public static string DefaultRDD = "DBFNTX";
        public static string Collation = "Clipper";
        public static uint DosCodePage = 437;
        public static uint WinCodePage = 1252;
        public static uint RddCodePage = 1252;
        public static uint LockRetries = 1;
        public static bool HPLocking;
        public static bool NewIndexLock;
        public static bool Optimize = true;
        public static bool StrictRead;
        public static bool AutoOpen = true;
        public static bool AutoOrder = true;
        public static uint AutoShare;
        public static bool FoxLock;
        public static bool BlobCircularRef;
        public static string MemoExt = ".DBT";
        public static uint MemoBlockSize = 512;
        public static bool UseWinApiFileStream;
        public static PlatformID Platform = Environment.OSVersion.Platform;
        public static string FPathName = "";
        public static Exception LastError;
        public static ErrorInfo ErrInfo = new ErrorInfo();
        public static Module AppModule;
        public static uint CurrentWorkarea = 1;

        /// <summary>
        /// The search path split at ';' (SetPath).
        /// </summary>
        public static string[] PathArray
        {
            // The split accepts ',' as well as ';', and empty entries are dropped. "C:\a;;D:\b"
            // gives two entries, and an empty Path gives an empty array rather than null.
            get { return String.IsNullOrEmpty(Path) ? new string[0] : Path.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries); }
        }
        #endregion

        #region Macro compiler
        private static Type macroCompilerClass = typeof(MacroCompilerWrapper);
        private static IMacroCompiler macroCompiler;

        /// <summary>
        /// The class the macro compiler is made from; setting it drops the current instance.
        /// </summary>
        public static Type MacroCompilerClass
        {
            get { return macroCompilerClass; }
            // Clearing the cached instance makes the next MacroCompiler read build one from the
            // new class.
            set { macroCompilerClass = value; macroCompiler = null; }
        }

        public static IMacroCompiler MacroCompiler
        {
            get
            {
                // The compiler is built on first use, and the true argument lets a non-public
                // constructor be used. If the class is null and nothing was assigned directly, the
                // getter returns null.
                if (macroCompiler == null && macroCompilerClass != null)
                    macroCompiler = (IMacroCompiler)Activator.CreateInstance(macroCompilerClass, true);
                return macroCompiler;
            }
            set { macroCompiler = value; }
        }
        #endregion

        #region Work area stack
        private static Stack<uint> workareaStack = new Stack<uint>();

        public static void PushCurrentWorkarea(uint area)
        {
            // The area that was current is saved so PopCurrentWorkarea can restore it; pushes and
            // pops must pair up.
            workareaStack.Push(CurrentWorkarea);
            CurrentWorkarea = area;
        }

        public static uint PopCurrentWorkarea()
        {
            // With nothing on the stack, the current area stays unchanged and is returned as it
            // is.
            if (workareaStack.Count > 0)
                CurrentWorkarea = workareaStack.Pop();
            return CurrentWorkarea;
        }
        #endregion

        #region Scratch buffer and tables
        private static IntPtr scratchData;
        private static int scratchCapacity;

        /// <summary>
        /// The size the scratch buffer must have; ScratchData grows the buffer to it.
        /// </summary>
        public static int ScratchDataSize;

        public static unsafe byte* ScratchData
        {
            get
            {
                // The buffer is only replaced when it is too small, never shrunk. With
                // ScratchDataSize 100 it gets 256 bytes; raising the size to 300 later frees that
                // block and allocates 300.
                if (scratchData == IntPtr.Zero || scratchCapacity < ScratchDataSize)
                {
                    // The old block is freed, not copied, so its contents are lost, and any
                    // pointer taken from an earlier read no longer points at usable memory.
                    if (scratchData != IntPtr.Zero)
                        Marshal.FreeHGlobal(scratchData);
                    scratchCapacity = System.Math.Max(ScratchDataSize, 256);
                    scratchData = Marshal.AllocHGlobal(scratchCapacity);
                }
                return (byte*)scratchData;
            }
        }

        /// <summary>
        /// The collation weights of the nation module loaded by SetNatDLL; null means ordinal.
        /// </summary>
        internal static byte[] CollationTable;

        public static bool SetNatDLL(string name, byte[] table)
        {
            // A table shorter than 256 bytes, or null, sets ordinal comparison; the call reports
            // true either way.
            CollationTable = (table != null && table.Length >= 256) ? table : null;
            return true;
        }

        private static Dictionary<int, object> rddInfo = new Dictionary<int, object>();

        /// <summary>
        /// Sets a driver setting by ordinal and gives back the previous value in oValue.
        /// </summary>
        public static bool SetRddInfo(int nOrdinal, ref object oValue)
        {
            object old;
            // TryGetValue leaves old as null when the ordinal was never set, so the caller then
            // gets null back.
            rddInfo.TryGetValue(nOrdinal, out old);
            // A null oValue only reads the current setting without changing it, because null
            // cannot be stored this way.
            if (oValue != null)
                rddInfo[nOrdinal] = oValue;
            oValue = old;
            return true;
        }
        #endregion
    }
}

