// Stand-in for System.Data.OleDb.OleDbCommand, OleDbParameterCollection and OleDbDataReader of the
// Jet OLE DB provider: the members CYTEBEX calls. The SQL is translated by JetSql and run by
// Mono.Data.Sqlite on the connection's SQLite database.
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand
    {
        private readonly OleDbParameterCollection oParameters = new OleDbParameterCollection();

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public int CommandTimeout { get; set; } = 30;

        public OleDbParameterCollection Parameters
        {
            get { return oParameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand oCmd = Prepare())
            {
                return oCmd.ExecuteNonQuery();
            }
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand oCmd = Prepare();
            return new OleDbDataReader(oCmd, oCmd.ExecuteReader());
        }

        private SqliteCommand Prepare()
        {
            if (Connection == null)
                throw new InvalidOperationException("Connection property has not been initialized.");
            SqliteCommand oCmd = JetSql.Translate(CommandText ?? "", oParameters.aValues, Connection.OpenSqlite());
            oCmd.CommandTimeout = CommandTimeout;
            return oCmd;
        }
    }

    public sealed class OleDbParameterCollection
    {
        // OLE DB binds by position: the names given here are not used
        internal readonly List<object> aValues = new List<object>();

        public void AddWithValue(string parameterName, object value)
        {
            aValues.Add(value ?? DBNull.Value);
        }

        public void Clear()
        {
            aValues.Clear();
        }
    }

    public sealed class OleDbDataReader
    {
        private readonly SqliteCommand oCmd;
        private readonly SqliteDataReader oReader;
        private bool lRow;

        internal OleDbDataReader(SqliteCommand oCmd, SqliteDataReader oReader)
        {
            this.oCmd = oCmd;
            this.oReader = oReader;
        }

        public object this[string name]
        {
            get
            {
                // SQLite hands out nulls when there is no current row: OLE DB throws
                if (!lRow)
                    throw new InvalidOperationException("No data exists for the row/column.");
                return oReader[name];
            }
        }

        public bool Read()
        {
            lRow = oReader.Read();
            return lRow;
        }

        public void Close()
        {
            oReader.Close();
            oCmd.Dispose();
        }
    }
}
