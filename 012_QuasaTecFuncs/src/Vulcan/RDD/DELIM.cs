using System;
using System.Collections.Generic;
using System.IO;

namespace Vulcan.RDD
{
	/// <summary>
	/// The DELIM driver: a delimited text file read as a table of the structure given to DBCreate;
	/// DBAppDelim opens one so and copies its records into the current area. One record per line
	/// (CR LF), the fields separated by commas: character fields enclosed in the delimiter (" unless
	/// DBI_SETDELIMITER gives another), numbers as they are, dates as DToS gives them, logicals T
	/// or F. At open every line becomes a record buffer laid out as the DBF driver's, so its field
	/// values, record copies and flags serve this driver too; the text file is only read.
	/// </summary>
	public class DELIM : DBF
	{
		private String m_delim = "\"";
		private readonly List<Byte[]> m_records = new List<Byte[]>();

		/// <summary>Reads the lines of the file: the extension given, none for ".", else .TXT.</summary>
		public override Boolean Open(DBOPENINFO lpdboi)
		{
			m_fReadOnly = true;
			m_uiArea = lpdboi.uiArea;
			m_alias = lpdboi.sAlias;
			m_uiRecSize = _Layout();
			String ext = lpdboi.sExt;
			String name = lpdboi.sName + (String.IsNullOrEmpty(ext) ? ".TXT" : ext == "." ? "" : ext);
			String text;
			try
			{
				using (StreamReader reader = new StreamReader(_OpenFile(ref name), m_encoding))
					text = reader.ReadToEnd();
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				PostError(GenCodes.EG_OPEN, SubCodes.EDB_OPEN, ex);
				return false;
			}
			m_fileName = m_dbfName = name;
			foreach (String line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
			{
				_Record(line);
				m_records.Add((Byte[])m_lpbBuffer.Clone());
			}
			m_lRecCount = (UInt32)m_records.Count;
			return GoTop();
		}

		/// <summary>Puts the fields of a line into the record buffer; missing ones stay blank.</summary>
		private void _Record(String line)
		{
			m_lpbBuffer[0] = (Byte)' ';
			Int32 p = 0;
			for (UInt32 i = 0; i < m_uiFieldCount; i++)
			{
				String text = "";
				if (p <= line.Length)
				{
					// A field in delimiters ends at the delimiter before the next comma, so it may hold commas.
					Boolean enclosed = String.CompareOrdinal(line, p, m_delim, 0, m_delim.Length) == 0;
					Int32 start = enclosed ? p + m_delim.Length : p;
					Int32 end = enclosed ? line.IndexOf(m_delim + ",", start, StringComparison.Ordinal) : line.IndexOf(',', start);
					if (end < 0)
						end = Math.Max(start, enclosed && line.EndsWith(m_delim, StringComparison.Ordinal) ? line.Length - m_delim.Length : line.Length);
					text = line.Substring(start, end - start);
					p = end + (enclosed ? m_delim.Length : 0) + 1;
				}
				DBFFIELD f = m_fields[i];
				_PutText(i, f.fieldType == DBFFIELD.FieldType.Number ? text.Trim().PadLeft((Int32)f.fieldLength) : text);
			}
		}

		public override Boolean GoTo(UInt32 lRec)
		{
			m_fEof = lRec < 1 || lRec > m_lRecCount;
			m_lRecno = m_fEof ? m_lRecCount + 1 : lRec;
			// Past the end: the phantom record, all blanks.
			if (m_fEof)
				_Record("");
			else
				m_records[(Int32)lRec - 1].CopyTo(m_lpbBuffer, 0);
			m_fBof = m_fEof && m_lRecCount == 0;
			m_fDeleted = false;
			m_fBuffValid = true;
			return true;
		}

		/// <summary>DBI_SETDELIMITER sets the delimiter of character fields and returns the old one.</summary>
		public override Boolean Info(DBInfo uiOrdinal, ref Object lpitm)
		{
			if (uiOrdinal != DBInfo.DBI_SETDELIMITER)
				return base.Info(uiOrdinal, ref lpitm);
			String old = m_delim;
			if (lpitm is String && ((String)lpitm).Length > 0)
				m_delim = (String)lpitm;
			lpitm = old;
			return true;
		}
	}
}
