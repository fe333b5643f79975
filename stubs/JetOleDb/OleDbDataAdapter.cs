// Stand-in for System.Data.OleDb.OleDbDataAdapter of the Jet OLE DB provider: the members
// WebApplication calls. The Jet SQL is translated by JetSql and filled by Mono.Data.Sqlite.
extern alias sysdata;
using System;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using DataSet = sysdata::System.Data.DataSet;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        private readonly string cSelect;
        private readonly OleDbConnection oConn;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            cSelect = selectCommandText;
            oConn = selectConnection;
        }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand oCmd = JetSql.Translate(cSelect, new List<object>(), oConn.OpenSqlite()))
            using (SqliteDataAdapter oAdapter = new SqliteDataAdapter(oCmd))
            {
                return oAdapter.Fill(dataSet);
            }
        }
    }
}
