// Stand-in for the Jet OLE DB provider: turns the Jet SQL that CYTEBEX and WebApplication write
// into SQLite SQL. Only what that SQL uses is handled:
//   ?        positional parameter -> @p1, @p2 ... bound in order from OleDbCommand.Parameters
//   #date#   date/time literal    -> @d1, @d2 ... bound as a DateTime (Jet reads the text as
//            US month/day/year; the text of the current culture is taken when that fails)
// Text inside '...' is copied unchanged.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    internal static class JetSql
    {
        internal static SqliteCommand Translate(string cJet, List<object> aValues, SqliteConnection oConn)
        {
            SqliteCommand oCmd = new SqliteCommand(oConn);
            StringBuilder oSql = new StringBuilder();
            int nParam = 0;
            int nDate = 0;
            int i = 0;
            while (i < cJet.Length)
            {
                char c = cJet[i];
                if (c == '\'')
                {
                    int nEnd = cJet.IndexOf('\'', i + 1);
                    while (nEnd >= 0 && nEnd + 1 < cJet.Length && cJet[nEnd + 1] == '\'')
                        nEnd = cJet.IndexOf('\'', nEnd + 2);
                    if (nEnd < 0)
                        nEnd = cJet.Length - 1;
                    oSql.Append(cJet, i, nEnd - i + 1);
                    i = nEnd + 1;
                }
                else if (c == '?')
                {
                    if (nParam >= aValues.Count)
                        throw new InvalidOperationException("No value given for one or more required parameters.");
                    string cName = "@p" + (nParam + 1).ToString(CultureInfo.InvariantCulture);
                    oCmd.Parameters.AddWithValue(cName, aValues[nParam]);
                    oSql.Append(cName);
                    nParam++;
                    i++;
                }
                else if (c == '#')
                {
                    int nEnd = cJet.IndexOf('#', i + 1);
                    if (nEnd < 0)
                        throw new InvalidOperationException("Syntax error in date in query expression '" + cJet.Substring(i) + "'.");
                    string cName = "@d" + (nDate + 1).ToString(CultureInfo.InvariantCulture);
                    oCmd.Parameters.AddWithValue(cName, JetDate(cJet.Substring(i + 1, nEnd - i - 1)));
                    oSql.Append(cName);
                    nDate++;
                    i = nEnd + 1;
                }
                else
                {
                    oSql.Append(c);
                    i++;
                }
            }
            oCmd.CommandText = oSql.ToString();
            return oCmd;
        }

        private static DateTime JetDate(string cText)
        {
            DateTime dValue;
            if (DateTime.TryParse(cText, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue))
                return dValue;
            if (DateTime.TryParse(cText, CultureInfo.CurrentCulture, DateTimeStyles.None, out dValue))
                return dValue;
            throw new InvalidOperationException("Syntax error in date in query expression '#" + cText + "#'.");
        }
    }
}
