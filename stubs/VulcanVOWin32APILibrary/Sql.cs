// Stand-in for the ODBC part of the Win32 API library (and the two other calls the SQL classes make):
// the SQL* functions hand on to unixODBC's driver manager libodbc.so.2, the ODBC API on Linux, with the
// same ODBC 2 signatures (handles as pointers, SQLULEN option values pointer-sized).
using System;
using System.Runtime.InteropServices;

namespace VulcanVOWin32APILibrary
{
    public static unsafe partial class Functions
    {
        private const string Odbc = "libodbc.so.2";

        [DllImport(Odbc)] public static extern short SQLAllocEnv(void** phenv);
        [DllImport(Odbc)] public static extern short SQLAllocConnect(void* henv, void** phdbc);
        [DllImport(Odbc)] public static extern short SQLAllocStmt(void* hdbc, void** phstmt);
        [DllImport(Odbc)] public static extern short SQLConnect(void* hdbc, byte* szDSN, short cbDSN, byte* szUID, short cbUID, byte* szAuthStr, short cbAuthStr);
        [DllImport(Odbc)] public static extern short SQLDriverConnect(void* hdbc, void* hwnd, byte* szConnStrIn, short cbConnStrIn, byte* szConnStrOut, short cbConnStrOutMax, short* pcbConnStrOut, ushort fDriverCompletion);
        [DllImport(Odbc)] public static extern short SQLDisconnect(void* hdbc);
        [DllImport(Odbc)] public static extern short SQLFreeStmt(void* hstmt, ushort fOption);
        [DllImport(Odbc)] public static extern short SQLFreeConnect(void* hdbc);
        [DllImport(Odbc)] public static extern short SQLFreeEnv(void* henv);
        [DllImport(Odbc)] public static extern short SQLSetConnectOption(void* hdbc, ushort fOption, UIntPtr vParam);
        [DllImport(Odbc)] public static extern short SQLGetInfo(void* hdbc, ushort fInfoType, void* rgbInfoValue, short cbInfoValueMax, short* pcbInfoValue);
        [DllImport(Odbc)] public static extern short SQLTransact(void* henv, void* hdbc, ushort fType);
        [DllImport(Odbc)] public static extern short SQLError(void* henv, void* hdbc, void* hstmt, byte* szSqlState, int* pfNativeError, byte* szErrorMsg, short cbErrorMsgMax, short* pcbErrorMsg);

        /// <summary>The pseudo-handle that stands for the calling process, as in Win32.</summary>
        public static void* GetCurrentProcess()
        {
            return (void*)new IntPtr(-1);
        }

        /// <summary>A Windows Forms message box with the MB_ icon and button bits of uType; returns the ID of the button.</summary>
        public static int MessageBox(void* hWnd, byte* lpText, byte* lpCaption, uint uType)
        {
            var icons = new System.Collections.Generic.Dictionary<uint, System.Windows.Forms.MessageBoxIcon> {
                { 0x10, System.Windows.Forms.MessageBoxIcon.Error }, { 0x20, System.Windows.Forms.MessageBoxIcon.Question },
                { 0x30, System.Windows.Forms.MessageBoxIcon.Warning }, { 0x40, System.Windows.Forms.MessageBoxIcon.Information } };
            System.Windows.Forms.MessageBoxIcon icon;
            icons.TryGetValue(uType & 0xF0, out icon);
            return (int)System.Windows.Forms.MessageBox.Show(Marshal.PtrToStringAnsi((IntPtr)lpText), Marshal.PtrToStringAnsi((IntPtr)lpCaption),
                (System.Windows.Forms.MessageBoxButtons)(uType & 0x0F), icon);
        }
    }
}
