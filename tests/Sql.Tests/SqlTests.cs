using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Vulcan;
using Vulcan.VO;
using Xunit;
using RT = QuasaTecFuncs.Functions;
using SQL = VulcanVOSQLClasses.Functions;

// The SQL classes against SQLite data sources set up by the example (QtSql, BadDb, the default one).
public unsafe class SqlTests
{
    [DllImport("libodbc.so.2")] static extern short SQLExecDirect(void* hStmt, string cSql, int nLen);
    [DllImport("libodbc.so.2")] static extern short SQLFetch(void* hStmt);
    [DllImport("libodbc.so.2")] static extern short SQLGetData(void* hStmt, ushort nCol, short nType, int* pValue, IntPtr nMax, IntPtr* pInd);
    [DllImport("libodbc.so.2")] static extern short SQLGetConnectOption(void* hDbc, ushort nOption, ulong* pValue);

    static readonly string cDir = Path.Combine(Path.GetTempPath(), "sqltests-" + Guid.NewGuid().ToString("N"));

    static SqlTests()
    {
        SqlExample.Program.SetUpDataSources(cDir);
        SQL.SQLConnectErrorMsg(false);
        AppDomain.CurrentDomain.DomainUnload += (s, e) => Directory.Delete(cDir, true);
    }

    static __Usual U(object o) => new __Usual(o);

    static SQLErrorInfo NextError(object oOwner, SQLConnection oConn, __Usual hStmt)
    {
        return new SQLErrorInfo(U(oOwner), new __Symbol("TEST"), oConn.EnvHandle, oConn.ConnHandle, hStmt);
    }

    // Runs cSql on a statement of oConn; the first column of the first row, 0 without one.
    static int Exec(SQLConnection oConn, string cSql)
    {
        SQLStatement oStmt = new SQLStatement(cSql, U(oConn));
        void* h = (void*)oStmt.StatementHandle;
        int n = 0;
        IntPtr nInd;
        Assert.True(SQLExecDirect(h, cSql, -3) >= 0);
        if (SQLFetch(h) == 0)
            SQLGetData(h, 1, 4, &n, (IntPtr)4, &nInd);
        oStmt.FreeStmt(1);
        return n;
    }

    [Fact]
    public void Connect_to_the_data_source()
    {
        SQLConnection oConn = new SQLConnection("QtSql", "", "");
        Assert.True((bool)oConn.Connected);
        Assert.Equal("DSN=QtSql", (string)oConn.ConnectString);
        Assert.True(oConn.ErrInfo.IsNil);
        Assert.Equal("\"", (string)oConn.IdentifierQuoteChar);
        Assert.Equal(1, Exec(oConn, "SELECT 1"));
        oConn.__Free();
    }

    [Fact]
    public void A_bad_data_source_gives_the_drivers_error_and_the_message_box_when_asked()
    {
        SQLConnection oConn = new SQLConnection("BadDb", "", "");
        Assert.False((bool)oConn.Connected);
        SQLErrorInfo oErr = (SQLErrorInfo)__Usual.ToObject(oConn.ErrInfo);
        Assert.Equal("S1000", (string)oErr.SQLState);
        Assert.Equal("[unixODBC][SQLite]connect failed", (string)oErr.ErrorMessage);
        Assert.Equal(14, (int)oErr.NativeError);
        Assert.Equal(-1, (int)oErr.ReturnCode);
        Assert.Equal("S1000", ((HyperLabel)__Usual.ToObject(oConn.Status)).Caption);

        string cTitle = null;
        Timer oTimer = new Timer { Interval = 300 };
        oTimer.Tick += (s, e) => { foreach (Form f in new System.Collections.ArrayList(Application.OpenForms)) { cTitle = f.Text; f.Close(); } };
        oTimer.Start();
        SQL.SQLConnectErrorMsg(true);
        try
        {
            Assert.False((bool)oConn.Connect("BadDb"));
        }
        finally
        {
            SQL.SQLConnectErrorMsg(false);
            oTimer.Stop();
        }
        Assert.Equal("CONNECT  NativeError: 14  SQLState: S1000", cTitle);
        oConn.__Free();
    }

    [Fact]
    public void Transactions_roll_back_and_commit()
    {
        SQLConnection oConn = new SQLConnection("QtSql", "", "");
        SQLConnection oOther = new SQLConnection("QtSql", "", "");
        Exec(oConn, "CREATE TABLE IF NOT EXISTS tx (n INTEGER)");
        Assert.True((bool)oConn.BeginTransaction());
        Exec(oConn, "INSERT INTO tx VALUES (1)");
        Assert.True((bool)oConn.Rollback());
        Assert.Equal(0, Exec(oConn, "SELECT COUNT(*) FROM tx"));
        Exec(oConn, "INSERT INTO tx VALUES (2)");
        Assert.True((bool)oConn.Commit());
        Assert.True((bool)oConn.EndTransaction());
        Assert.Equal(1, Exec(oOther, "SELECT COUNT(*) FROM tx"));
        oConn.__Free();
        oOther.__Free();
    }

    [Fact]
    public void Connect_options_reach_the_driver()
    {
        SQLConnection oConn = new SQLConnection();
        oConn.ODBCCursors = 1;
        Assert.True((bool)oConn.Connect("QtSql"));
        ulong nValue = 0;
        SQLGetConnectOption((void*)oConn.ConnHandle, 110, &nValue);
        Assert.Equal(1ul, nValue);
        // SQLite has neither a read-only mode nor other isolation levels, and its driver says so.
        oConn.AccessMode = 1;
        SQLErrorInfo oInfo = NextError(oConn, oConn, IntPtr.Zero);
        Assert.Equal("01S02 [SQLite]option value changed", (string)oInfo.SQLState + " " + (string)oInfo.ErrorMessage);
        oConn.IsolationOption = 1;
        oInfo = NextError(oConn, oConn, IntPtr.Zero);
        Assert.Equal("01S02 [SQLite]option value changed", (string)oInfo.SQLState + " " + (string)oInfo.ErrorMessage);
        Assert.Equal(1, (int)oConn.IsolationOption);
        // The cursor library can only be chosen before connecting.
        oConn.ODBCCursors = 2;
        Assert.False((bool)oConn.ScrollCsr);
        Assert.Equal("08002", (string)((SQLErrorInfo)__Usual.ToObject(oConn.ErrInfo)).SQLState);
        oConn.__Free();
    }

    [Fact]
    public void SQLGetMyConnection_shares_a_connection_until_SQLDropMyConnection_releases_it()
    {
        SQLConnection oMine = (SQLConnection)__Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "", ""));
        Assert.True((bool)oMine.Connected);
        Assert.Same(oMine, __Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "", "")));
        SQLConnection oOther = (SQLConnection)__Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "someone", ""));
        Assert.NotSame(oMine, oOther);
        Assert.True((bool)SQL.SQLDropMyConnection("QtSql", "", ""));
        Assert.True((bool)oMine.Connected);
        Assert.True((bool)SQL.SQLDropMyConnection("QtSql", "", ""));
        Assert.False((bool)oMine.Connected);
        Assert.False((bool)SQL.SQLDropMyConnection("QtSql", "", ""));
        Assert.True((bool)oOther.Connected);
        Assert.True((bool)SQL.SQLDropMyConnection("QtSql", "someone", ""));
    }

    [Fact]
    public void SQLOpenConnection_and_DriverConnect_connect_by_a_connection_string()
    {
        SQLConnection oOpen = SQL.SQLOpenConnection();
        Assert.True((bool)oOpen.Connected);
        Assert.StartsWith("DSN=DEFAULT;Database=" + Path.Combine(cDir, "default.db") + ";", (string)oOpen.ConnectString);
        Assert.Equal("DEFAULT", (string)oOpen.DataSource);
        oOpen.__Free();

        SQLConnection oConn = new SQLConnection();
        string cDatabase = Path.Combine(cDir, "driver.db");
        Assert.True((bool)oConn.DriverConnect(__Usual._NIL, __Usual._NIL, "DRIVER=SQLite3;Database=" + cDatabase));
        Assert.Contains(";Database=" + cDatabase + ";", (string)oConn.ConnectString);
        Assert.True(File.Exists(cDatabase));
        // The process's default connection: set, then reconnected by its own string when needed.
        Assert.Same(oConn, SQL.SQLSetConnection(U(oConn)));
        oConn.Disconnect();
        Assert.Same(oConn, SQL.SQLSetConnection());
        Assert.True((bool)oConn.Connected);
        oConn.__Free();
    }

    [Fact]
    public void Reconnect_and_disconnect()
    {
        SQLConnection oConn = new SQLConnection("QtSql", "", "");
        Assert.False((bool)oConn.Connect("QtSql"));
        Assert.Equal("Internal error", (string)((SQLErrorInfo)__Usual.ToObject(oConn.ErrInfo)).SQLState);
        Assert.Throws<SQLErrorInfo>(() => oConn.DataSource = "Other");
        Assert.True((bool)oConn.Reconnect());
        Assert.True((bool)oConn.Connected);
        SQLStatement oStmt = new SQLStatement("", U(oConn));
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
        SQLConnection oConn = new SQLConnection("QtSql", "", "");
        SQLStatement oStmt = new SQLStatement("", U(oConn));
        Assert.False((bool)oStmt.FreeStmt(99));
        SQLErrorInfo oErr = NextError(oStmt, oConn, oStmt.StatementHandle);
        Assert.True((bool)oErr.ErrorFlag);
        __Array aList = (__Array)oErr.ErrorList;
        Assert.Equal(1u, RT.ALen(aList));
        Assert.Equal("S1092", (string)((__Array)aList.__GetElement(0)).__GetElement(1));
        SQLErrorInfo oNone = NextError(oStmt, oConn, oStmt.StatementHandle);
        Assert.Equal("00000", (string)oNone.SQLState);
        Assert.False((bool)oNone.ErrorFlag);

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
        Assert.Equal("2024-03-05", SQL.DToCSQL(dDate));
        Assert.Equal("DD.MM.YYYY", RT.GetDateFormat());
        RT.SetDateFormat(cFormat);
        Assert.Equal("2024-03-05 01:02:05.500", (string)SQL.MakeTimeStamp(dDate, 3725.5));
        Assert.Equal("2024-03-05 00:00:00.000", (string)SQL.MakeTimeStamp(dDate, 0));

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
