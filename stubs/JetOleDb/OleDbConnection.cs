// Stand-in for System.Data.OleDb.OleDbConnection of the Jet OLE DB provider
// (Microsoft.Jet.OLEDB.4.0), which Mono does not implement. It keeps the OLE DB names so that
// CYTEBEX and WebApplication bind to it unchanged, and hands the work to SQLite (Mono.Data.Sqlite).
//
// Where the database is:
//   Only the file name of the connection string's "Data Source" is used (the Windows folder of a
//   path like c:\web\...\registration.mdb does not exist here). The file is looked up under that
//   name in the folder named by the environment variable JET_DATA_DIR, or in the program's base
//   folder when JET_DATA_DIR is not set. Provider, User Id and Password are ignored.
//   When the file does not exist it is created as an SQLite database and filled from the schema
//   script of the same base name with extension .sql (registration.mdb -> registration.sql), found
//   in that same folder, else in the program's base folder or its private bin folder (a web site's bin/).
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        private readonly string cConnStr;
        internal SqliteConnection oSqlite;

        public OleDbConnection(string connectionString)
        {
            cConnStr = connectionString;
        }

        public void Open()
        {
            string cFile = DataSourceFile(cConnStr);
            bool lNew = !File.Exists(cFile);
            string cSchema = null;
            if (lNew)
            {
                cSchema = SchemaFile(cFile);
                if (cSchema == null)
                    throw new InvalidOperationException("Could not find file '" + cFile + "' nor its schema script " + Path.ChangeExtension(Path.GetFileName(cFile), ".sql"));
            }
            SqliteConnectionStringBuilder oBuilder = new SqliteConnectionStringBuilder();
            oBuilder.DataSource = cFile;
            SqliteConnection oOpen = new SqliteConnection(oBuilder.ToString());
            oOpen.Open();
            oSqlite = oOpen;
            if (lNew)
            {
                using (SqliteTransaction oTrans = oSqlite.BeginTransaction())
                using (SqliteCommand oCmd = new SqliteCommand(File.ReadAllText(cSchema), oSqlite, oTrans))
                {
                    oCmd.ExecuteNonQuery();
                    oTrans.Commit();
                }
            }
        }

        public void Close()
        {
            if (oSqlite != null)
            {
                oSqlite.Close();
                oSqlite = null;
            }
        }

        internal SqliteConnection OpenSqlite()
        {
            if (oSqlite == null)
                throw new InvalidOperationException("The command requires an open and available Connection. The connection's current state is closed.");
            return oSqlite;
        }

        private static string DataSourceFile(string cConnStr)
        {
            string cSource = null;
            foreach (string cPart in cConnStr.Split(';'))
            {
                int nEq = cPart.IndexOf('=');
                if (nEq > 0 && String.Equals(cPart.Substring(0, nEq).Trim(), "Data Source", StringComparison.OrdinalIgnoreCase))
                    cSource = cPart.Substring(nEq + 1).Trim();
            }
            if (String.IsNullOrEmpty(cSource))
                throw new ArgumentException("The connection string has no Data Source.");
            // Windows and Unix separators both end the folder part
            string cName = cSource.Substring(cSource.LastIndexOfAny(new char[] { '\\', '/', ':' }) + 1);
            return Path.Combine(DataDir(), cName);
        }

        private static string DataDir()
        {
            string cDir = Environment.GetEnvironmentVariable("JET_DATA_DIR");
            return String.IsNullOrEmpty(cDir) ? AppDomain.CurrentDomain.BaseDirectory : cDir;
        }

        private static string SchemaFile(string cFile)
        {
            string cName = Path.ChangeExtension(Path.GetFileName(cFile), ".sql");
            foreach (string cDir in new string[] { Path.GetDirectoryName(cFile), AppDomain.CurrentDomain.BaseDirectory, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.RelativeSearchPath ?? "") })
            {
                string cPath = Path.Combine(cDir, cName);
                if (File.Exists(cPath))
                    return cPath;
            }
            return null;
        }
    }
}
