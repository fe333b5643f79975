// Short example of the SQL classes: connects to the ODBC data source QtSql (PostgreSQL through unixODBC,
// set up by setup-db.sh) and runs through connect, errors, transactions, options, the connection pool,
// the default connection, reconnect and disconnect.
using System;
using Vulcan;
using Vulcan.VO;
using SQL = VulcanVOSQLClasses.Functions;

namespace SqlExample
{
    public static class Program
    {
        public static int Main()
        {
            SQL.SQLConnectErrorMsg(false);

            SQLConnection oConn = new SQLConnection("QtSql", "qtsql", "qtsql");
            Console.WriteLine((bool)oConn.Connected ? "Connected: " + (string)oConn.ConnectString : "Not connected");

            // Same source and user with a wrong password, so the connect fails and the driver's
            // error is kept in ErrInfo.
            SQLConnection oBad = new SQLConnection("QtSql", "qtsql", "wrong");
            // ErrInfo is unwrapped to its SQLErrorInfo. With no driver record left, its state
            // reads 00000 and its native error 0.
            SQLErrorInfo oErr = (SQLErrorInfo)__Usual.ToObject(oBad.ErrInfo);
            Console.WriteLine("Bad password: SQLState " + (string)oErr.SQLState + ", native error " + (int)oErr.NativeError + ", " + ((string)oErr.ErrorMessage).Trim());
            oBad.__Free();

            // C# evaluates the operands of the concatenation left to right, so the calls run in
            // the order BeginTransaction, Rollback, Commit, EndTransaction, whatever each one
            // returns.
            Console.WriteLine("BeginTransaction " + (bool)oConn.BeginTransaction() + ", Rollback " + (bool)oConn.Rollback() +
                ", Commit " + (bool)oConn.Commit() + ", EndTransaction " + (bool)oConn.EndTransaction());

            oConn.IsolationOption = 8;
            Console.WriteLine("Access mode " + (int)oConn.AccessMode + ", isolation " + (int)oConn.IsolationOption + ", ODBC cursors " + (int)oConn.ODBCCursors +
                ", identifier quote " + (string)oConn.IdentifierQuoteChar + ", scrollable " + (bool)oConn.ScrollCsr);

            __Usual oMine = SQL.SQLGetMyConnection("QtSql", "qtsql", "qtsql");
            // The two results are compared as objects, so true means the very same SQLConnection
            // instance came back, not merely an equal one.
            Console.WriteLine("SQLGetMyConnection twice gives the same connection: " + (__Usual.ToObject(oMine) == __Usual.ToObject(SQL.SQLGetMyConnection("QtSql", "qtsql", "qtsql"))));
            SQL.SQLDropMyConnection("QtSql", "qtsql", "qtsql");
            // There are two drops to match the two SQLGetMyConnection calls above. oMine still
            // references the object, so its Connected can still be read afterwards.
            SQL.SQLDropMyConnection("QtSql", "qtsql", "qtsql");
            Console.WriteLine("after two SQLDropMyConnection: connected " + (bool)((SQLConnection)__Usual.ToObject(oMine)).Connected);

            SQLConnection oDefault = SQL.SQLOpenConnection();
            Console.WriteLine("SQLOpenConnection: " + (string)oDefault.ConnectString);
            oDefault.__Free();

            // The operands run left to right, so Connected is read after Reconnect. Disconnect
            // first drops every statement registered on the connection, because their handles end
            // with it.
            Console.WriteLine("Disconnect " + (bool)oConn.Disconnect() + ", Reconnect " + (bool)oConn.Reconnect() + ", Connected " + (bool)oConn.Connected);
            oConn.__Free();
            Console.WriteLine("Disconnected");
            return 0;
        }
    }
}
