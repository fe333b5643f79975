/*
 * Exercises the VO-style SQL connection, statement and error classes against a live ODBC data
 * source, calling the driver manager directly where a test must see what reached the driver. Most
 * tests open their own connection through Open, run queries through Exec, and release the
 * connection with __Free at the end. After a call, ErrInfo holds NIL on success and an
 * SQLErrorInfo on failure. The message box for failed connects is off for the whole class and
 * switched on only inside the test that watches for it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Vulcan;
using Vulcan.VO;
using Xunit;
using RT = QuasaTecFuncs.Functions;
using SQL = VulcanVOSQLClasses.Functions;

// The SQL classes against PostgreSQL through the data sources that 014_Vulcan/example/setup-db.sh
// writes: QtSql (role qtsql, password qtsql) and Default (with the user and password in it).
public unsafe class SqlTests
{
    [DllImport("libodbc.so.2")] static extern short SQLExecDirect(void* hStmt, string cSql, int nLen);
    [DllImport("libodbc.so.2")] static extern short SQLFetch(void* hStmt);
    [DllImport("libodbc.so.2")] static extern short SQLGetData(void* hStmt, ushort nCol, short nType, byte* pValue, IntPtr nMax, IntPtr* pInd);
    [DllImport("libodbc.so.2")] static extern short SQLGetConnectOption(void* hDbc, ushort nOption, ulong* pValue);

    static SqlTests()
    {
        // Runs once before any test, so a failed connect records its error instead of opening a
        // box that would block the run.
        SQL.SQLConnectErrorMsg(false);
    }

    static SQLConnection Open() => new SQLConnection("QtSql", "qtsql", "qtsql");

    static __Usual U(object o) => new __Usual(o);

    static SQLErrorInfo NextError(object oOwner, SQLConnection oConn, __Usual hStmt)
    {
        // Building an SQLErrorInfo for a handle reads the diagnostics pending on it from the
        // driver; the TEST symbol is recorded as the caller.
        return new SQLErrorInfo(U(oOwner), new __Symbol("TEST"), oConn.EnvHandle, oConn.ConnHandle, hStmt);
    }

    // Runs cSql on a statement of oConn; the first column of the first row as text, null without one.
    static string Exec(SQLConnection oConn, string cSql)
    {
        SQLStatement oStmt = new SQLStatement(cSql, U(oConn));
        void* h = (void*)oStmt.StatementHandle;
        byte* pValue = stackalloc byte[64];
        IntPtr nInd;
        string cValue = null;
        Assert.True(SQLExecDirect(h, cSql, -3) >= 0);
        // A fetch result of 0 means a row came back; with no row, or when reading the column
        // fails, cValue stays null.
        if (SQLFetch(h) == 0 && SQLGetData(h, 1, 1, pValue, (IntPtr)64, &nInd) >= 0)
            cValue = Marshal.PtrToStringAnsi((IntPtr)pValue);
        oStmt.FreeStmt(1);
        return cValue;
    }

    [Fact]
    public void Connect_to_the_data_source()
    {
        SQLConnection oConn = Open();
        Assert.True((bool)oConn.Connected);
        Assert.Equal("DSN=QtSql;UID=qtsql;PWD=qtsql", (string)oConn.ConnectString);
        Assert.True(oConn.ErrInfo.IsNil);
        Assert.Equal("\"", (string)oConn.IdentifierQuoteChar);
        Assert.Equal("qtsql qtsql", Exec(oConn, "SELECT current_user || ' ' || current_database()"));
        oConn.__Free();
    }

    [Fact]
    public void A_bad_password_gives_the_drivers_error_and_the_message_box_when_asked()
    {
        SQLConnection oConn = new SQLConnection("QtSql", "qtsql", "wrong");
        Assert.False((bool)oConn.Connected);
        SQLErrorInfo oErr = (SQLErrorInfo)__Usual.ToObject(oConn.ErrInfo);
        Assert.Equal("08001", (string)oErr.SQLState);
        Assert.Contains("FATAL:  password authentication failed for user \"qtsql\"", (string)oErr.ErrorMessage);
        Assert.Equal(101, (int)oErr.NativeError);
        Assert.Equal(-1, (int)oErr.ReturnCode);
        Assert.Equal("08001", ((HyperLabel)__Usual.ToObject(oConn.Status)).Caption);

        string cTitle = null;
        Timer oTimer = new Timer { Interval = 300 };
        // The form list is copied before closing because closing a form changes
        // Application.OpenForms while it is being enumerated; the last title seen is kept for the
        // assertion.
        oTimer.Tick += (s, e) => { foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) { cTitle = f.Text; f.Close(); } };
        oTimer.Start();
        SQL.SQLConnectErrorMsg(true);
        try
        {
            // Connect waits in the message box until the timer's tick closes it, so the timer must
            // already be running.
            Assert.False((bool)oConn.Connect("QtSql", "qtsql", "wrong"));
        }
        finally
        {
            SQL.SQLConnectErrorMsg(false);
            oTimer.Stop();
        }
        Assert.Equal("CONNECT  NativeError: 101  SQLState: 08001", cTitle);
        oConn.__Free();
    }

    [Fact]
    public void Transactions_roll_back_and_commit()
    {
        SQLConnection oConn = Open();
        SQLConnection oOther = Open();
        Exec(oConn, "DROP TABLE IF EXISTS tx");
        Exec(oConn, "CREATE TABLE tx (n INTEGER)");
        Assert.True((bool)oConn.BeginTransaction());
        Exec(oConn, "INSERT INTO tx VALUES (1)");
        Assert.True((bool)oConn.Rollback());
        Assert.Equal("0", Exec(oConn, "SELECT COUNT(*) FROM tx"));
        // After Rollback the connection stays in manual mode: this row stays invisible to the
        // other connection until Commit.
        Exec(oConn, "INSERT INTO tx VALUES (2)");
        Assert.Equal("0", Exec(oOther, "SELECT COUNT(*) FROM tx"));
        Assert.True((bool)oConn.Commit());
        Assert.True((bool)oConn.EndTransaction());
        Assert.Equal("1", Exec(oOther, "SELECT COUNT(*) FROM tx"));
        oConn.__Free();
        oOther.__Free();
    }

    [Fact]
    public void Connect_options_reach_the_driver()
    {
        SQLConnection oConn = Open();
        Assert.Equal("read committed", Exec(oConn, "SHOW transaction_isolation"));
        oConn.IsolationOption = 8;
        // The driver takes the access mode without error (and keeps no read-only state of its own).
        oConn.AccessMode = 1;
        Assert.True(oConn.ErrInfo.IsNil);
        Assert.Equal("serializable", Exec(oConn, "SHOW transaction_isolation"));
        oConn.__Free();
        // The cursor library is chosen before connecting, and only then.
        oConn = new SQLConnection();
        oConn.ODBCCursors = 1;
        Assert.True((bool)oConn.Connect("QtSql", "qtsql", "qtsql"));
        ulong nValue = 0;
        SQLGetConnectOption((void*)oConn.ConnHandle, 110, &nValue);
        Assert.Equal(1ul, nValue);
        // Once connected, the cursor choice is refused: ScrollCsr reads false and ErrInfo carries
        // SQLState 08002.
        oConn.ODBCCursors = 2;
        Assert.False((bool)oConn.ScrollCsr);
        Assert.Equal("08002", (string)((SQLErrorInfo)__Usual.ToObject(oConn.ErrInfo)).SQLState);
        oConn.__Free();
    }

    [Fact]
    public void SQLGetMyConnection_shares_a_connection_until_SQLDropMyConnection_releases_it()
    {
        SQLConnection oMine = (SQLConnection)__Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "qtsql", "qtsql"));
        Assert.True((bool)oMine.Connected);
        Assert.Same(oMine, __Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "qtsql", "qtsql")));
        SQLConnection oOther = (SQLConnection)__Usual.ToObject(SQL.SQLGetMyConnection("Default", "", ""));
        Assert.NotSame(oMine, oOther);
        // Each get must be matched by a drop: the first drop leaves the connection open because it
        // was got twice, the second closes it, and a third finds nothing and returns false.
        Assert.True((bool)SQL.SQLDropMyConnection("QtSql", "qtsql", "qtsql"));
        Assert.True((bool)oMine.Connected);
        Assert.True((bool)SQL.SQLDropMyConnection("QtSql", "qtsql", "qtsql"));
        Assert.False((bool)oMine.Connected);
        Assert.False((bool)SQL.SQLDropMyConnection("QtSql", "qtsql", "qtsql"));
        Assert.True((bool)oOther.Connected);
        Assert.True((bool)SQL.SQLDropMyConnection("Default", "", ""));
    }

    [Fact]
    public void SQLOpenConnection_and_DriverConnect_connect_by_a_connection_string()
    {
        // With no arguments the connection comes from the DEFAULT data source, and DataSource and
        // UserID are read from the resulting connection string.
        SQLConnection oOpen = SQL.SQLOpenConnection();
        Assert.True((bool)oOpen.Connected);
        Assert.StartsWith("DSN=DEFAULT;DATABASE=qtsql;SERVER=127.0.0.1;", (string)oOpen.ConnectString);
        Assert.Equal("DEFAULT qtsql", (string)oOpen.DataSource + " " + (string)oOpen.UserID);
        oOpen.__Free();

        SQLConnection oConn = new SQLConnection();
        Assert.True((bool)oConn.DriverConnect(__Usual._NIL, __Usual._NIL, "DSN=QtSql;UID=qtsql;PWD=qtsql"));
        Assert.Contains(";UID=qtsql;PWD=qtsql;", (string)oConn.ConnectString);
        Assert.Equal("qtsql", Exec(oConn, "SELECT current_user"));
        // The process's default connection: set, then reconnected by its own string when needed.
        Assert.Same(oConn, SQL.SQLSetConnection(U(oConn)));
        oConn.Disconnect();
        // Called with no argument, it returns the connection set above and reconnects it by its
        // stored string when it has been disconnected.
        Assert.Same(oConn, SQL.SQLSetConnection());
        Assert.True((bool)oConn.Connected);
        oConn.__Free();
    }

    [Fact]
    public void Reconnect_and_disconnect()
    {
        SQLConnection oConn = Open();
        // Connecting an object that is already connected fails with the SQLState "Internal error",
        // and changing DataSource while connected throws.
        Assert.False((bool)oConn.Connect("QtSql", "qtsql", "qtsql"));
        Assert.Equal("Internal error", (string)((SQLErrorInfo)__Usual.ToObject(oConn.ErrInfo)).SQLState);
        Assert.Throws<SQLErrorInfo>(() => oConn.DataSource = "Other");
        Assert.True((bool)oConn.Reconnect());
        Assert.True((bool)oConn.Connected);
        SQLStatement oStmt = new SQLStatement("", U(oConn));
        // Each new statement registers itself in ActiveStmts; Disconnect frees them all, empties
        // the list and zeroes each statement's handle.
        Assert.Equal(1u, RT.ALen((__Array)oConn.ActiveStmts));
        Assert.True((bool)oConn.Disconnect());
        Assert.False((bool)oConn.Connected);
        Assert.Equal(0u, RT.ALen((__Array)oConn.ActiveStmts));
        Assert.Equal(IntPtr.Zero, (IntPtr)oStmt.StatementHandle);
        Assert.False((bool)oConn.Disconnect());
        Assert.True((bool)oConn.Reconnect());
        oConn.__Free();
        Assert.False((bool)oConn.Connected);
        Assert.Equal(IntPtr.Zero, (IntPtr)oConn.ConnHandle);
    }

    [Fact]
    public void ErrorList_lists_a_statements_errors_and_the_setters_take_only_their_kind()
    {
        SQLConnection oConn = Open();
        SQLStatement oStmt = new SQLStatement("", U(oConn));
        Assert.False((bool)oStmt.FreeStmt(99));
        // FreeStmt with option 99 fails; the first SQLErrorInfo built afterwards collects that
        // diagnostic into ErrorList, an array of arrays whose element 1 is the SQLState.
        SQLErrorInfo oErr = NextError(oStmt, oConn, oStmt.StatementHandle);
        Assert.True((bool)oErr.ErrorFlag);
        __Array aList = (__Array)oErr.ErrorList;
        Assert.Equal(1u, RT.ALen(aList));
        Assert.Equal("S1092", (string)((__Array)aList.__GetElement(0)).__GetElement(1));
        // The diagnostic was consumed by the first read, so a second SQLErrorInfo finds SQLState
        // 00000 and no error.
        SQLErrorInfo oNone = NextError(oStmt, oConn, oStmt.StatementHandle);
        Assert.Equal("00000", (string)oNone.SQLState);
        Assert.False((bool)oNone.ErrorFlag);

        // The setters ignore a value of the wrong kind: SQLState keeps S1092 after a number, and
        // NativeError reads 0 rather than 7 after a string.
        oErr.ErrorFlag = "yes";
        oErr.NativeError = "7";
        oErr.SQLState = 42;
        Assert.True((bool)oErr.ErrorFlag);
        Assert.Equal(0, (int)oErr.NativeError);
        Assert.Equal("S1092", (string)oErr.SQLState);
        oConn.__Free();
    }

    [Fact]
    public void Timestamps_dates_and_type_helpers()
    {
        __VODate dDate = new __VODate(2024, 3, 5);
        string cFormat = RT.GetDateFormat();
        RT.SetDateFormat("DD.MM.YYYY");
        // DToCSQL writes the date as YYYY-MM-DD whatever the date format is and leaves the format
        // setting unchanged; the old format is put back afterwards.
        Assert.Equal("2024-03-05", SQL.DToCSQL(dDate));
        Assert.Equal("DD.MM.YYYY", RT.GetDateFormat());
        RT.SetDateFormat(cFormat);
        // Worked example: 3725.5 seconds is 1 hour, 2 minutes and 5.5 seconds, so the time reads
        // 01:02:05.500.
        Assert.Equal("2024-03-05 01:02:05.500", (string)SQL.MakeTimeStamp(dDate, 3725.5));
        Assert.Equal("2024-03-05 00:00:00.000", (string)SQL.MakeTimeStamp(dDate, 0));

        // Codes 4 and 3 map to N, -7 to L, 9 to D, 10, 11 and 12 to C, and -1 to M.
        Assert.Equal("NNLDCCMC", SQL.__GetStringFromODBCType(4) + SQL.__GetStringFromODBCType(3) + SQL.__GetStringFromODBCType(-7) + SQL.__GetStringFromODBCType(9) +
            SQL.__GetStringFromODBCType(10) + SQL.__GetStringFromODBCType(11) + SQL.__GetStringFromODBCType(-1) + SQL.__GetStringFromODBCType(12));
        Assert.Equal(new short[] { 1, 1, -2, 99 }, new short[] { SQL.SQLType2CType(9), SQL.SQLType2CType(-11), SQL.SQLType2CType(-2), SQL.SQLType2CType(4) });
        uint nPrecision = 0;
        short nScale = 0;
        Assert.Equal("N", SQL.__ODBCType2FSpec(8, ref nPrecision, ref nScale));
        Assert.Equal((short)RT.SetDecimal(), nScale);
        Assert.Equal("M", SQL.__ODBCType2FSpec(-1, ref nPrecision, ref nScale));
        Assert.Equal(10u, nPrecision);
    }
}
