/*
 * Supplies the shared helpers and tables of an ODBC-based SQL class library. The helpers map ODBC
 * SQL type codes to field-type letters and C types, format dates and timestamps as SQL text, and
 * hold settable defaults for string sizes and statement options. It also keeps per-process
 * registries in dynamic arrays, keyed by the value from GetCurrentProcess: reference-counted named
 * connections, one current connection per process, and reference-counted environment handles. The
 * static constructor calls InitProc, which fills the integer lookup tables before any member is
 * used. Registry functions scan rows from the first, match the process handle and key columns, and
 * then raise a count, delete and shrink on release, or append a new row.
 */
using System;
using System.Collections.Generic;
using Vulcan;
using Vulcan.Internal;
using Vulcan.VO;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace VulcanVOSQLClasses
{
    /// <summary>
    /// Holds only static members; the private constructor below keeps it from being instantiated.
    /// </summary>
    public sealed class Functions
    {
        /// <summary>
        /// Codes compared against RT.UsualType in __GetSymString to tell symbols from strings.
        /// </summary>
        private const uint UsualTypeString = 7;
        private const uint UsualTypeSymbol = 10;

        /// <summary>
        /// Return and C-type codes from the ODBC API, used by __HandleStmt, __RemoveEnv and
        /// SQLType2CType.
        /// </summary>
        private const short SQL_SUCCESS = 0;
        private const short SQL_C_CHAR = 1;
        private const short SQL_C_DEFAULT = 99;

        /// <summary>
        /// ODBC SQL data type codes that the type-mapping functions test against; the negative ones
        /// are the extended ODBC types.
        /// </summary>
        private const short SQL_NUMERIC = 2;
        private const short SQL_DECIMAL = 3;
        private const short SQL_INTEGER = 4;
        private const short SQL_SMALLINT = 5;
        private const short SQL_FLOAT = 6;
        private const short SQL_REAL = 7;
        private const short SQL_DOUBLE = 8;
        private const short SQL_DATE = 9;
        private const short SQL_TIME = 10;
        private const short SQL_TIMESTAMP = 11;
        private const short SQL_LONGVARCHAR = -1;
        private const short SQL_BINARY = -2;
        private const short SQL_LONGVARBINARY = -4;
        private const short SQL_BIGINT = -5;
        private const short SQL_TINYINT = -6;
        private const short SQL_BIT = -7;
        private const short SQL_WLONGVARCHAR = -10;
        private const short SQL_GUID = -11;

        /// <summary>
        /// Filled by InitGlobals, each with a flat one-dimensional list of integers.
        /// </summary>
        internal static __Array aODBCTypes;
        internal static __Array aInfoValues;
        internal static __Array aInfoTypes;
        /// <summary>
        /// Each row is read as {source name, user ID, password, connection object, use count,
        /// process handle}, the layout that SQLGetMyConnection appends.
        /// </summary>
        internal static __Array aMyConnections = new __Array(new __Usual[0]);
        /// <summary>
        /// Each row is {process handle, connection object}; it records the current connection per
        /// process, maintained by __AddConnection.
        /// </summary>
        internal static __Array aProcessConnections = new __Array(new __Usual[0]);
        /// <summary>
        /// Rows are read by __RemoveEnv as {process handle, use count, environment handle}.
        /// </summary>
        internal static __Array aEnvironments = new __Array(new __Usual[0]);
        internal static bool lConnectErrorMsg = true;

        /// <summary>
        /// Getter/setter pair through __SQLMaxStringSize and __SQLMaxDisplaySize.
        /// </summary>
        private static uint nMaxStringSize = 32767;
        private static uint nMaxDispSize = 256;
        /// <summary>
        /// Statement option defaults; each SqlSetStmt* function swaps one and returns the previous
        /// value.
        /// </summary>
        private static int nConcurrency = 3;
        private static int nCursorType = 1;
        private static int nSimulateCursor = 1;

        private Functions()
        {
        }

        // The library's init procedure runs before any of its functions or tables is used.
        static Functions()
        {
            InitProc();
        }

        /// <summary>
        /// Returns the default __Usual when args is null or shorter than index + 1, so
        /// Clipper-convention callers may leave off trailing arguments.
        /// </summary>
        private static __Usual Arg(__Usual[] args, int index)
        {
            __Usual value = default(__Usual);
            if (args != null && args.Length > index)
            {
                value = args[index];
            }
            return value;
        }

        private static __Usual ToUsual(object value)
        {
            return new __Usual(value);
        }

        private static unsafe __Usual CurrentProcessHandle()
        {
            return (__Usual)(IntPtr)Win32.GetCurrentProcess();
        }

        /// <summary>
        /// Takes a 1-based row, as the loops over ALen use, and converts it to the 0-based index
        /// __GetElement expects.
        /// </summary>
        private static bool IsNotNil(__Array aTable, uint nRow)
        {
            return __Usual.__InexactNotEquals(aTable.__GetElement((int)nRow - 1), __Usual._NIL);
        }

        /// <summary>
        /// Both indexes are 1-based, so Item(t, 2, 4) reads element [1, 3], the fourth column of
        /// the second row.
        /// </summary>
        private static __Usual Item(__Array aTable, uint nRow, int nColumn)
        {
            return aTable.__GetElement(new int[] { (int)nRow - 1, nColumn - 1 });
        }

        private static void SetItem(__Array aTable, uint nRow, int nColumn, __Usual uValue)
        {
            aTable.__SetElement(uValue, new int[] { (int)nRow - 1, nColumn - 1 });
        }

        /// <summary>
        /// Builds a one-dimensional __Array with the values in the order given.
        /// </summary>
        private static __Array IntArray(params int[] values)
        {
            __Usual[] elements = new __Usual[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                elements[i] = (__Usual)values[i];
            }
            return new __Array(elements);
        }

        /// <summary>
        /// A numeric argument replaces the setting and anything else leaves it alone; either way
        /// the current value is returned. Unlike the SqlSetStmt* functions, this means the new
        /// value, not the old one.
        /// </summary>
        [ClipperCallingConvention(new string[] { "nValue" })]
        public static __Usual __SQLMaxStringSize(params __Usual[] args)
        {
            __Usual nValue = Arg(args, 0);
            if (RT.IsNumeric(nValue))
            {
                nMaxStringSize = (uint)nValue;
            }
            return (__Usual)nMaxStringSize;
        }

        /// <summary>
        /// Computes -nLength - 100, the ODBC data-at-execution length encoding. For example, 10
        /// gives -110 and 0 gives -100.
        /// </summary>
        public static int SQL_LEN_DATA_AT_EXEC(int nLength)
        {
            return (-nLength) + (-100);
        }

        [ClipperCallingConvention(new string[] { "nValue" })]
        public static __Usual __SQLMaxDisplaySize(params __Usual[] args)
        {
            __Usual nValue = Arg(args, 0);
            if (RT.IsNumeric(nValue))
            {
                nMaxDispSize = (uint)nValue;
            }
            return (__Usual)nMaxDispSize;
        }

        /// <summary>
        /// A symbol is converted to its name, a string is returned unchanged, and every other usual
        /// type yields an empty string.
        /// </summary>
        public static string __GetSymString(__Usual uString)
        {
            string cReturn = "";

            uint nType = RT.UsualType(uString);
            if (nType == UsualTypeSymbol)
            {
                cReturn = RT.Symbol2String((__Symbol)uString);
            }
            else if (nType == UsualTypeString)
            {
                cReturn = (string)uString;
            }
            else
            {
                cReturn = "";
            }

            return cReturn;
        }

        /// <summary>
        /// Each call replaces all three tables with fresh arrays built from the literal lists.
        /// </summary>
        public static void InitGlobals()
        {
            aODBCTypes = IntArray(
                20, 19, 10003, 41, 42, 10004, 87, 2, 25, 16,
                17, 18, 10002, 171, 6, 77, 7, 27, 29, 73,
                89, 113, 103, 36, 37, 111, 73, 10, 90, 38,
                39, 40, 21, 42, 41, 11, 39, 14, 13, 94,
                45, 47, 10000);

            aInfoValues = IntArray(
                169, 116, 114, 22, 74, 23, 24, 84, 88, 28,
                34, 30, 97, 98, 100, 101, 1, 31, 0, 10005,
                33, 32, 35, 106, 107, 75, 85, 93, 46);

            aInfoTypes = IntArray(
                0, 1, 117, 86, 10021, 120, 121, 82, 92, 53,
                54, 55, 56, 57, 58, 59, 60, 61, 123, 124,
                71, 62, 63, 64, 65, 66, 67, 68, 69, 70,
                124, 125, 126, 48, 127, 128, 129, 130, 131, 132,
                133, 134, 119, 170, 26, 3, 4, 76, 5, 136,
                137, 138, 139, 140, 141, 142, 143, 144, 145, 146,
                147, 81, 148, 149, 172, 150, 151, 10022, 112, 108,
                102, 32, 34, 104, 105, 49, 9, 152, 12, 15,
                115, 153, 154, 79, 91, 44, 118, 155, 156, 157,
                158, 159, 160, 161, 162, 163, 164, 165, 166, 167,
                168, 50, 95, 51, 109, 110, 52, 72, 96);
        }

        /// <summary>
        /// Switches the global date format to YYYY-MM-DD only for the DToC call and then restores
        /// the previous format. The result is a four-digit year, month and day joined by hyphens,
        /// whatever format the caller had set.
        /// </summary>
        public static string DToCSQL(__VODate dDate)
        {
            string cReturn = "";
            string cTempDateFormat = "";
            string cTempDate = "";

            cTempDateFormat = RT.GetDateFormat();

            RT.SetDateFormat("YYYY-MM-DD");

            cTempDate = RT.DToC(dDate);

            RT.SetDateFormat(cTempDateFormat);

            cReturn = cTempDate;

            return cReturn;
        }

        /// <summary>
        /// Numeric, integer and floating types give "N", bit gives "L", date gives "D", and long
        /// text or binary give "M". Timestamps and every unlisted type, such as time, binary or
        /// GUID, give "C".
        /// </summary>
        public static string __GetStringFromODBCType(short ODBCType)
        {
            string cReturn = "";

            if (ODBCType == SQL_INTEGER || ODBCType == SQL_SMALLINT ||
                ODBCType == SQL_FLOAT || ODBCType == SQL_REAL ||
                ODBCType == SQL_TINYINT || ODBCType == SQL_BIGINT ||
                ODBCType == SQL_DOUBLE)
            {
                cReturn = "N";
            }
            else if (ODBCType == SQL_BIT)
            {
                cReturn = "L";
            }
            else if (ODBCType == SQL_DATE)
            {
                cReturn = "D";
            }
            else if (ODBCType == SQL_TIMESTAMP)
            {
                cReturn = "C";
            }
            else if (ODBCType == SQL_NUMERIC || ODBCType == SQL_DECIMAL)
            {
                cReturn = "N";
            }
            else if (ODBCType == SQL_LONGVARCHAR || ODBCType == SQL_LONGVARBINARY || ODBCType == SQL_WLONGVARCHAR)
            {
                cReturn = "M";
            }
            else
            {
                cReturn = "C";
            }

            return cReturn;
        }

        /// <summary>
        /// Round-trips the text through a null-terminated buffer so that PszLen measures only up to
        /// the first embedded null. For example, "AB" + '\0' + "C" has length 4 but PszLen 2, so
        /// "AB" is returned.
        /// </summary>
        public static string __AdjustString(string cReturn)
        {
            List<IntPtr> aPsz = null;

            try
            {
                aPsz = new List<IntPtr>();
                uint dwLength = (uint)cReturn.Length;
                uint nVoLen = RT.PszLen(new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cReturn, aPsz)));
                // Cut the string at the first embedded null character
                if (nVoLen < dwLength)
                {
                    cReturn = RT.SubStr3(cReturn, 1u, nVoLen);
                }
                return cReturn;
            }
            finally
            {
                // Releases the buffers that String2Psz recorded in aPsz, even when a call above
                // throws.
                Vulcan.Internal.CompilerServices.String2PszRelease(aPsz);
            }
        }

        /// <summary>
        /// True only when all three usuals hold pointers; any other type in any position gives
        /// false.
        /// </summary>
        public static bool __CheckHandles(__Usual hEnv, __Usual hDbc, __Usual hStmt)
        {
            bool lReturn = false;

            if (RT.IsPtr(hEnv) && RT.IsPtr(hDbc) && RT.IsPtr(hStmt))
            {
                lReturn = true;
            }

            return lReturn;
        }

        /// <summary>
        /// Adjusts the caller's precision and scale in place and returns the same letter that
        /// __GetStringFromODBCType gives. Long text or binary types get a precision of 10 and keep
        /// their scale. Float, real and double with a scale of 0 take the current SetDecimal
        /// setting as their scale. A non-zero scale is never changed.
        /// </summary>
        public static string __ODBCType2FSpec(short nODBCType, ref uint nPrecision, ref short nScale)
        {
            if (nODBCType == SQL_LONGVARCHAR || nODBCType == SQL_LONGVARBINARY || nODBCType == SQL_WLONGVARCHAR)
            {
                nPrecision = 10;
            }
            else if (nScale == 0)
            {
                if (nODBCType == SQL_FLOAT || nODBCType == SQL_REAL || nODBCType == SQL_DOUBLE)
                {
                    nScale = (short)RT.SetDecimal();
                }
            }

            return __GetStringFromODBCType(nODBCType);
        }

        /// <summary>
        /// Builds "date hh:mm:ss.fff" text. With no arguments it uses today's date and Seconds().
        /// The fractional part's digits after the point are right-padded with "0" to three
        /// characters before nSeconds is cut to an integer. For example, 3723.25 gives 1 hour,
        /// remainder 123, 2 minutes and 3 seconds, so the time is "01:02:03" plus the fraction
        /// digits.
        /// </summary>
        [ClipperCallingConvention(new string[] { "dDate", "nSeconds" })]
        public static __Usual MakeTimeStamp(params __Usual[] args)
        {
            __Usual dDate = Arg(args, 0);
            __Usual nSeconds = Arg(args, 1);
            ushort hours, mins;
            string cTimeStamp = "";
            string uMicrosecs = "";
            string cTime = "";

            RT.Default(ref dDate, (__Usual)RT.Today());
            RT.Default(ref nSeconds, (__Usual)RT.Seconds());

            if (nSeconds > (__Usual)0)
            {
                uMicrosecs = RT.LTrim(RT.__Str((__Usual)RT.Frac((__VOFloat)nSeconds)));
                uMicrosecs = RT.SubStr2(uMicrosecs, RT.At2(".", uMicrosecs) + 1u);
                uMicrosecs = RT.PadR(uMicrosecs, 3, "0");
                nSeconds = RT.Integer(nSeconds);
            }
            else
            {
                // Zero or negative seconds collapse to midnight, "00:00:00.000".
                uMicrosecs = "000";
                nSeconds = (__Usual)0;
            }

            hours = (ushort)RT.Integer(nSeconds / (__Usual)3600);
            nSeconds = RT.Mod(nSeconds, (__Usual)3600);
            mins = (ushort)RT.Integer(nSeconds / (__Usual)60);
            nSeconds = RT.Mod(nSeconds, (__Usual)60);
            cTime = RT.StrZero((__Usual)hours, 2, 0) + ":" + RT.StrZero((__Usual)mins, 2, 0) + ":" + RT.StrZero(nSeconds, 2, 0);
            cTime += "." + uMicrosecs;

            cTimeStamp = DToCSQL((__VODate)dDate) + " " + cTime;

            return (__Usual)cTimeStamp;
        }

        /// <summary>
        /// Builds an Error with a subsystem name taken from string resource 5601 and passes it to
        /// the current error block; what happens next depends on that block.
        /// </summary>
        public static void SQLThrowOutOfMemoryError()
        {
            Vulcan.Error error = new Vulcan.Error();
            error.SubSystem = RT.__CavoStr(5601u);
            error.Description = "Out of memory";
            RT.Eval(RT.ErrorBlock(), new __Usual[] { ToUsual(error) });
        }

        /// <summary>
        /// Sends the message in consecutive 200-character pieces starting at 1-based positions 1,
        /// 201, 401 and so on. A 450-character message makes three calls, and an empty message
        /// makes none.
        /// </summary>
        public static void __SQLOutputDebug(string cMsg)
        {
            List<IntPtr> aPsz = null;
            try
            {
                aPsz = new List<IntPtr>();
                uint dwPos = 1;
                while (dwPos <= (uint)cMsg.Length)
                {
                    string cNextMsg = RT.SubStr(new __Usual[] { (__Usual)cMsg, (__Usual)dwPos, (__Usual)200 });
                    RT._DebOut32(new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cNextMsg, aPsz)));
                    dwPos += 200;
                }
            }
            finally
            {
                Vulcan.Internal.CompilerServices.String2PszRelease(aPsz);
            }
        }

        /// <summary>
        /// Calling with no numeric argument only reads the setting, since the old value is returned
        /// either way.
        /// </summary>
        [ClipperCallingConvention(new string[] { "nNew" })]
        public static int SqlSetStmtConcurrency(params __Usual[] args)
        {
            __Usual nNew = Arg(args, 0);
            int nOld = nConcurrency;
            if (RT.IsNumeric(nNew))
            {
                nConcurrency = (int)nNew;
            }
            return nOld;
        }

        [ClipperCallingConvention(new string[] { "nNew" })]
        public static int SqlSetStmtCursorType(params __Usual[] args)
        {
            __Usual nNew = Arg(args, 0);
            int nOld = nCursorType;
            if (RT.IsNumeric(nNew))
            {
                nCursorType = (int)nNew;
            }
            return nOld;
        }

        [ClipperCallingConvention(new string[] { "nNew" })]
        public static int SqlSetStmtSimulateCursor(params __Usual[] args)
        {
            __Usual nNew = Arg(args, 0);
            int nOld = nSimulateCursor;
            if (RT.IsNumeric(nNew))
            {
                nSimulateCursor = (int)nNew;
            }
            return nOld;
        }

        /// <summary>
        /// The length is narrowed to short, so lengths above 32767 do not fit.
        /// </summary>
        public static short _SLen(string c)
        {
            return (short)c.Length;
        }

        /// <summary>
        /// Ignores its arguments and returns the new connection whatever DriverConnect did.
        /// </summary>
        [ClipperCallingConvention(new string[] { })]
        public static SQLConnection SQLOpenConnection(params __Usual[] args)
        {
            SQLConnection oConn;
            oConn = new SQLConnection();
            oConn.DriverConnect();
            return oConn;
        }

        /// <summary>
        /// Date, time, timestamp, long text and GUID columns are fetched as SQL_C_CHAR text,
        /// SQL_BINARY passes through as its own code, and all other types get SQL_C_DEFAULT.
        /// </summary>
        public static short SQLType2CType(short nODBCType)
        {
            short nProbReturn = 0;

            if (nODBCType == SQL_DATE ||
                nODBCType == SQL_TIME ||
                nODBCType == SQL_TIMESTAMP ||
                nODBCType == SQL_LONGVARCHAR ||
                nODBCType == SQL_WLONGVARCHAR ||
                nODBCType == SQL_GUID)
            {
                nProbReturn = SQL_C_CHAR;
            }
            else if (nODBCType == SQL_BINARY)
            {
                nProbReturn = SQL_BINARY;
            }
            else
            {
                nProbReturn = SQL_C_DEFAULT;
            }
            return nProbReturn;
        }

        /// <summary>
        /// A row matches only when source, user, password and process handle are all equal. At a
        /// use count of 1 the connection is disconnected and freed, and its row is deleted and the
        /// array shrunk; otherwise the count drops by one. Returns true if any row matched,
        /// including when only the count dropped.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cMySourceName", "cMyUserID", "cMyPassword" })]
        public static __Usual SQLDropMyConnection(params __Usual[] args)
        {
            __Usual cMySourceName = Arg(args, 0);
            __Usual cMyUserID = Arg(args, 1);
            __Usual cMyPassword = Arg(args, 2);
            bool lSuccess = false;
            __Usual pMyVOHandle = CurrentProcessHandle();

            for (uint nRow = 1; nRow <= RT.ALen(aMyConnections); nRow++)
            {
                if (IsNotNil(aMyConnections, nRow) &&
                    Item(aMyConnections, nRow, 1) == cMySourceName &&
                    Item(aMyConnections, nRow, 2) == cMyUserID &&
                    Item(aMyConnections, nRow, 3) == cMyPassword &&
                    Item(aMyConnections, nRow, 6) == pMyVOHandle)
                {
                    if (Item(aMyConnections, nRow, 5) == (__Usual)1)
                    {
                        RT.__InternalSend(Item(aMyConnections, nRow, 4), "Disconnect", new __Usual[0]);
                        RT.__InternalSend(Item(aMyConnections, nRow, 4), "__FreeConnect", new __Usual[0]);
                        RT.ADel(aMyConnections, nRow);
                        RT.ASize(aMyConnections, RT.ALen(aMyConnections) - 1u);
                    }
                    else
                    {
                        SetItem(aMyConnections, nRow, 5, Item(aMyConnections, nRow, 5) - (__Usual)1);
                    }
                    lSuccess = true;
                }
            }
            return (__Usual)lSuccess;
        }

        /// <summary>
        /// Reuses a matching row of this process by raising its use count and returning the stored
        /// object. Otherwise it creates a connection with the given credentials and appends a row
        /// with count 1. Two calls with the same credentials return the same object, and the row's
        /// count becomes 2.
        /// </summary>
        [ClipperCallingConvention(new string[] { "cMySourceName", "cMyUserID", "cMyPassword" })]
        public static __Usual SQLGetMyConnection(params __Usual[] args)
        {
            __Usual cMySourceName = Arg(args, 0);
            __Usual cMyUserID = Arg(args, 1);
            __Usual cMyPassword = Arg(args, 2);
            SQLConnection oConn;
            __Usual pMyVOHandle = CurrentProcessHandle();

            for (uint nRow = 1; nRow <= RT.ALen(aMyConnections); nRow++)
            {
                if (IsNotNil(aMyConnections, nRow) &&
                    Item(aMyConnections, nRow, 1) == cMySourceName &&
                    Item(aMyConnections, nRow, 2) == cMyUserID &&
                    Item(aMyConnections, nRow, 3) == cMyPassword &&
                    Item(aMyConnections, nRow, 6) == pMyVOHandle)
                {
                    __Usual nCount = Item(aMyConnections, nRow, 5);
                    nCount++;
                    SetItem(aMyConnections, nRow, 5, nCount);
                    return Item(aMyConnections, nRow, 4);
                }
            }
            oConn = new SQLConnection(cMySourceName, cMyUserID, cMyPassword);
            RT.AAdd(aMyConnections, (__Usual)new __Array(new __Usual[] { cMySourceName, cMyUserID, cMyPassword, ToUsual(oConn), (__Usual)1, pMyVOHandle }));
            return ToUsual(oConn);
        }

        /// <summary>
        /// With no argument, it takes this process's current connection, opens one if none exists,
        /// and reconnects it if it is not connected. It then re-registers that connection as
        /// current. Any argument given is registered as the current connection and returned as an
        /// SQLConnection.
        /// </summary>
        [ClipperCallingConvention(new string[] { "oSQLConnection" })]
        public static SQLConnection SQLSetConnection(params __Usual[] args)
        {
            __Usual oSQLConnection = Arg(args, 0);
            SQLConnection oConn;
            oConn = __GetConnection();
            if (__Usual.__InexactEquals(oSQLConnection, __Usual._NIL))
            {
                if (oConn == null)
                {
                    oConn = SQLOpenConnection();
                }
                else
                {
                    if (!(bool)oConn.Connected)
                    {
                        oConn.DriverConnect();
                    }
                }
                __AddConnection(ToUsual(oConn));
            }
            else
            {
                oConn = (SQLConnection)__Usual.ToObject(__AddConnection(oSQLConnection));
            }
            return oConn;
        }

        /// <summary>
        /// Matches the process handle in column 1 and hEnv in column 3. At a count of 1 the
        /// environment is freed, and the row is removed only if SQLFreeEnv returns SQL_SUCCESS.
        /// Otherwise the count is reduced. Returns true only when a handle was freed, not when the
        /// count merely dropped.
        /// </summary>
        internal static unsafe __Usual __RemoveEnv(__Usual hEnv)
        {
            bool lSuccess = false;
            uint nLen = RT.ALen(aEnvironments);
            __Usual pMyVOHandle = CurrentProcessHandle();
            for (uint nRow = 1; nRow <= nLen; nRow++)
            {
                if (IsNotNil(aEnvironments, nRow) &&
                    Item(aEnvironments, nRow, 1) == pMyVOHandle &&
                    __Usual.__InexactEquals(Item(aEnvironments, nRow, 3), hEnv))
                {
                    if (Item(aEnvironments, nRow, 2) == (__Usual)1)
                    {
                        if (Win32.SQLFreeEnv((void*)hEnv) == SQL_SUCCESS)
                        {
                            RT.ADel(aEnvironments, nRow);
                            RT.ASize(aEnvironments, RT.ALen(aEnvironments) - 1u);
                            // Re-reads the length so the loop bound follows the shrunken array.
                            nLen = RT.ALen(aEnvironments);
                            lSuccess = true;
                        }
                    }
                    else
                    {
                        __Usual nCount = Item(aEnvironments, nRow, 2);
                        nCount--;
                        SetItem(aEnvironments, nRow, 2, nCount);
                    }
                }
            }
            return (__Usual)lSuccess;
        }

        /// <summary>
        /// Matches on the ConnHandle of the stored connection object, without checking the process
        /// handle or use count. A matching row is dropped outright, with no Disconnect call.
        /// </summary>
        [ClipperCallingConvention(new string[] { "hDbc" })]
        public static __Usual __RemoveConnection(params __Usual[] args)
        {
            __Usual hDbc = Arg(args, 0);
            bool lSuccess = false;
            for (uint nRow = 1; nRow <= RT.ALen(aMyConnections); nRow++)
            {
                if (IsNotNil(aMyConnections, nRow))
                {
                    if (__Usual.__InexactEquals(RT.IVarGet(__Usual.ToObject(Item(aMyConnections, nRow, 4)), "ConnHandle"), hDbc))
                    {
                        RT.ADel(aMyConnections, nRow);
                        RT.ASize(aMyConnections, RT.ALen(aMyConnections) - 1u);
                        lSuccess = true;
                    }
                }
            }
            return (__Usual)lSuccess;
        }

        /// <summary>
        /// If several rows match the current process, the last one wins; returns null when none
        /// match.
        /// </summary>
        internal static SQLConnection __GetConnection()
        {
            object oReturn = null;
            __Usual pMyVOHandle = CurrentProcessHandle();
            uint nLen = RT.ALen(aProcessConnections);
            for (uint nRow = 1; nRow <= nLen; nRow++)
            {
                if (IsNotNil(aProcessConnections, nRow) && Item(aProcessConnections, nRow, 1) == pMyVOHandle)
                {
                    oReturn = __Usual.ToObject(Item(aProcessConnections, nRow, 2));
                }
            }
            return (SQLConnection)oReturn;
        }

        /// <summary>
        /// Replaces the connection in every row of the current process and appends a new row only
        /// when none exists. Returns the argument unchanged.
        /// </summary>
        internal static __Usual __AddConnection(__Usual oConn)
        {
            bool lSuccess = false;
            __Usual pMyVOHandle = CurrentProcessHandle();
            uint nLen = RT.ALen(aProcessConnections);

            for (uint nRow = 1; nRow <= nLen; nRow++)
            {
                if (IsNotNil(aProcessConnections, nRow) && Item(aProcessConnections, nRow, 1) == pMyVOHandle)
                {
                    SetItem(aProcessConnections, nRow, 2, oConn);
                    lSuccess = true;
                }
            }
            if (lSuccess == false)
            {
                RT.AAdd(aProcessConnections, (__Usual)new __Array(new __Usual[] { pMyVOHandle, oConn }));
            }
            return oConn;
        }

        /// <summary>
        /// An omitted argument defaults to false, so calling with no argument turns the flag off;
        /// the new value is returned.
        /// </summary>
        [ClipperCallingConvention(new string[] { "lValue" })]
        public static bool SQLConnectErrorMsg(params __Usual[] args)
        {
            __Usual lValue = Arg(args, 0);
            RT.Default(ref lValue, (__Usual)false);
            lConnectErrorMsg = (bool)lValue;
            return lConnectErrorMsg;
        }

        /// <summary>
        /// Returns SQL_SUCCESS without using any of its arguments.
        /// </summary>
        internal static unsafe short __HandleStmt(void* hDbc, ushort fOption, void* vParam, ushort nSize)
        {
            return SQL_SUCCESS;
        }

        /// <summary>
        /// Run once from the static constructor; it only fills the lookup tables through
        /// InitGlobals.
        /// </summary>
        public static void InitProc()
        {
            InitGlobals();
        }
    }
}
