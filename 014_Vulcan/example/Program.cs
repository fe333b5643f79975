// Short example of the SQL classes: connects to an ODBC data source (SQLite through unixODBC, set up
// in a temporary directory) and runs through connect, errors, transactions, options, the connection
// pool, the default connection, reconnect and disconnect.
using System;
using System.IO;
using Vulcan;
using Vulcan.VO;
using SQL = VulcanVOSQLClasses.Functions;

namespace SqlExample
{
    public static class Program
    {
        /// <summary>
        /// Writes odbcinst.ini and odbc.ini into cDir and points unixODBC at them: the SQLite3 driver,
        /// the data source QtSql, BadDb (a database that cannot be opened) and the default data source.
        /// </summary>
        public static void SetUpDataSources(string cDir)
        {
            Directory.CreateDirectory(cDir);
            File.WriteAllText(Path.Combine(cDir, "odbcinst.ini"), "[SQLite3]\nDescription=SQLite3 ODBC driver\nDriver=libsqlite3odbc.so\n");
            File.WriteAllText(Path.Combine(cDir, "odbc.ini"),
                "[QtSql]\nDriver=SQLite3\nDatabase=" + Path.Combine(cDir, "qtsql.db") + "\n\n" +
                "[BadDb]\nDriver=SQLite3\nDatabase=" + Path.Combine(cDir, "missing", "bad.db") + "\n\n" +
                "[Default]\nDriver=SQLite3\nDatabase=" + Path.Combine(cDir, "default.db") + "\n");
            Environment.SetEnvironmentVariable("ODBCSYSINI", cDir);
            Environment.SetEnvironmentVariable("ODBCINI", Path.Combine(cDir, "odbc.ini"));
        }

        public static int Main()
        {
            string cDir = Path.Combine(Path.GetTempPath(), "sqlexample-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            SetUpDataSources(cDir);
            SQL.SQLConnectErrorMsg(false);

            SQLConnection oConn = new SQLConnection("QtSql", "", "");
            Console.WriteLine((bool)oConn.Connected ? "Connected: " + (string)oConn.ConnectString : "Not connected");

            SQLConnection oBad = new SQLConnection("BadDb", "", "");
            SQLErrorInfo oErr = (SQLErrorInfo)__Usual.ToObject(oBad.ErrInfo);
            Console.WriteLine("BadDb: SQLState " + (string)oErr.SQLState + ", native error " + (int)oErr.NativeError + ", " + (string)oErr.ErrorMessage);
            oBad.__Free();

            Console.WriteLine("BeginTransaction " + (bool)oConn.BeginTransaction() + ", Rollback " + (bool)oConn.Rollback() +
                ", Commit " + (bool)oConn.Commit() + ", EndTransaction " + (bool)oConn.EndTransaction());

            oConn.IsolationOption = 8;
            Console.WriteLine("Access mode " + (int)oConn.AccessMode + ", isolation " + (int)oConn.IsolationOption + ", ODBC cursors " + (int)oConn.ODBCCursors +
                ", identifier quote " + (string)oConn.IdentifierQuoteChar + ", scrollable " + (bool)oConn.ScrollCsr);

            __Usual oMine = SQL.SQLGetMyConnection("QtSql", "", "");
            Console.WriteLine("SQLGetMyConnection twice gives the same connection: " + (__Usual.ToObject(oMine) == __Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "", ""))));
            SQL.SQLDropMyConnection("QtSql", "", "");
            SQL.SQLDropMyConnection("QtSql", "", "");
            Console.WriteLine("after two SQLDropMyConnection: connected " + (bool)((SQLConnection)__Usual.ToObject(oMine)).Connected);

            SQLConnection oDefault = SQL.SQLOpenConnection();
            Console.WriteLine("SQLOpenConnection: " + (string)oDefault.ConnectString);
            oDefault.__Free();

            Console.WriteLine("Disconnect " + (bool)oConn.Disconnect() + ", Reconnect " + (bool)oConn.Reconnect() + ", Connected " + (bool)oConn.Connected);
            oConn.__Free();
            Console.WriteLine("Disconnected");
            Directory.Delete(cDir, true);
            return 0;
        }
    }
}
