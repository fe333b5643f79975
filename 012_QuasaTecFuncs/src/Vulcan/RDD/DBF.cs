using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Vulcan.Runtime;

namespace Vulcan.RDD
{
	/// <summary>
	/// The DBF driver: dBase III tables (a header, one descriptor per field, then fixed-length
	/// records that start with the deletion flag) with C, N, D, L and M fields; memo texts live in
	/// a DBT file of 512-byte blocks. The current record is read into a buffer, and changes are
	/// written back when the area moves, flushes or closes. In shared mode a record has to be
	/// locked before it is changed. Locks are byte-range locks on the table file, past its end
	/// (record n at LOCK_BASE + n, the file lock over all of them); Linux does not let locks of
	/// one process exclude each other, so a table of owners does that for the areas of this
	/// process. Orders are not part of this driver: the order methods answer through RDDBase.
	/// </summary>
	public class DBF : RDDBase
	{
		private const Byte HEADER_END = 0x0D;
		private const Byte EOF_MARK = 0x1A;
		private const Int32 MEMO_BLOCK = 512;
		private const Int64 LOCK_BASE = 1000000000L;
		/// <summary>Lock methods of DBLOCKINFO.uiMethod.</summary>
		public const UInt32 DBLM_EXCLUSIVE = 1, DBLM_MULTIPLE = 2, DBLM_FILE = 3;

		// Lock owners in this process per table file: record number, 0 for the file lock.
		private static readonly Dictionary<String, Dictionary<UInt32, DBF>> s_lockOwners = new Dictionary<String, Dictionary<UInt32, DBF>>();

		protected FileStream m_fs;
		protected FileStream m_memo;
		protected Byte[] m_lpbBuffer;
		protected Encoding m_encoding;
		protected Boolean m_fHot;				// the buffer holds changes not yet written
		private Boolean m_fHeaderDirty;
		private readonly List<UInt32> m_locks = new List<UInt32>();

		#region Open, create, close
		public override Boolean Open(DBOPENINFO lpdboi)
		{
			m_fShared = lpdboi.fShared;
			m_fReadOnly = lpdboi.fReadOnly;
			m_uiArea = lpdboi.uiArea;
			m_alias = lpdboi.sAlias;
			String name = _TableName(lpdboi);
			try
			{
				m_fs = _OpenFile(ref name);
				m_fileName = m_dbfName = name;
				_ReadStructure();
				if (m_fDbt)
				{
					m_memoName = Path.ChangeExtension(name, RT_MemoExt);
					m_memo = _OpenFile(ref m_memoName);
				}
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is InvalidDataException)
			{
				_CloseFiles();
				// A table that another user holds is a network error, a missing one is not.
				if (ex is IOException && !(ex is FileNotFoundException || ex is DirectoryNotFoundException))
					RT_NetErr = true;
				PostError(GenCodes.EG_OPEN, SubCodes.EDB_OPEN, ex);
				return false;
			}
			return GoTop();
		}

		/// <summary>Writes the header of the fields given by CreateFields, then opens the table.</summary>
		public override Boolean Create(DBOPENINFO lpdboi)
		{
			if (m_uiFieldCount == 0)
				return base.Create(lpdboi);
			if (m_uiFieldCount < m_fields.Length)
				return false;	// CreateFields stopped at a duplicate name and posted the error
			for (UInt32 i = 0; i < m_uiFieldCount; i++)
			{
				DBFFIELD f = m_fields[i];
				f.fieldName = f.fieldName.Trim().ToUpperInvariant();
				if (f.fieldName.Length > 10)
					f.fieldName = f.fieldName.Substring(0, 10);
				f.fieldAlias = f.fieldName;
				Boolean ok = true;
				switch (f.fieldType)
				{
					case DBFFIELD.FieldType.Date: f.fieldLength = 8; f.fieldDecimals = 0; break;
					case DBFFIELD.FieldType.Logic: f.fieldLength = 1; f.fieldDecimals = 0; break;
					case DBFFIELD.FieldType.Memo: f.fieldLength = 10; f.fieldDecimals = 0; break;
					case DBFFIELD.FieldType.Character: f.fieldDecimals = 0; ok = f.fieldLength >= 1 && f.fieldLength <= 0xFFFF; break;
					case DBFFIELD.FieldType.Number:
					case DBFFIELD.FieldType.FoxFloat: ok = f.fieldLength >= 1 && f.fieldLength <= 255 && f.fieldDecimals < f.fieldLength; break;
					default: ok = false; break;
				}
				if (!ok)
				{
					PostArgumentError(SubCodes.EDB_CREATE, f.ToString());
					return false;
				}
				m_fields[i] = f;
			}
			UInt32 recSize = _Layout();
			Byte[] head = new Byte[32 + 32 * m_uiFieldCount + 2];
			head[0] = (Byte)(m_fDbt ? 0x83 : 0x03);
			_Stamp(head, 1);
			BitConverter.GetBytes((UInt16)(head.Length - 1)).CopyTo(head, 8);
			BitConverter.GetBytes((UInt16)recSize).CopyTo(head, 10);
			head[29] = (Byte)(m_fAnsi ? 0x03 : 0x01);		// language driver: Windows ANSI or DOS
			for (Int32 i = 0; i < m_uiFieldCount; i++)
			{
				DBFFIELD f = m_fields[i];
				Int32 p = 32 + 32 * i;
				Encoding.ASCII.GetBytes(f.fieldName).CopyTo(head, p);
				head[p + 11] = (Byte)f.fieldType;
				// Character fields longer than 255 keep the high byte of the length in the decimals.
				Boolean longChar = f.fieldType == DBFFIELD.FieldType.Character;
				head[p + 16] = (Byte)(f.fieldLength & 0xFF);
				head[p + 17] = (Byte)(longChar ? f.fieldLength >> 8 : f.fieldDecimals);
			}
			head[head.Length - 2] = HEADER_END;
			head[head.Length - 1] = EOF_MARK;
			String name = _TableName(lpdboi);
			if (!Path.IsPathRooted(name) && !String.IsNullOrEmpty(RT_Default))
				name = Path.Combine(RT_Default, name);
			try
			{
				File.WriteAllBytes(name, head);
				if (m_fDbt)
				{
					Byte[] memo = new Byte[MEMO_BLOCK];
					memo[0] = 1;	// the next free block
					File.WriteAllBytes(Path.ChangeExtension(name, RT_MemoExt), memo);
				}
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				PostError(GenCodes.EG_CREATE, SubCodes.EDB_CREATE, ex);
				return false;
			}
			return Open(lpdboi);
		}

		public override Boolean Close()
		{
			if (m_fs != null)
			{
				Flush();
				_UnlockAll();
				_CloseFiles();
			}
			return base.Close();
		}

		/// <summary>The file name: the extension given, none for ".", else .DBF.</summary>
		private static String _TableName(DBOPENINFO lpdboi)
		{
			String ext = lpdboi.sExt;
			return lpdboi.sName + (String.IsNullOrEmpty(ext) ? ".DBF" : ext == "." ? "" : ext);
		}

		private void _ReadStructure()
		{
			Byte[] head = new Byte[32];
			_Read(0, head, 32);
			m_lRecCount = BitConverter.ToUInt32(head, 4);
			m_uiDataOffs = BitConverter.ToUInt16(head, 8);
			m_uiRecSize = BitConverter.ToUInt16(head, 10);
			if (m_uiDataOffs < 33 || m_uiRecSize < 1 || (head[0] & 0x07) != 0x03)
				throw new InvalidDataException(m_fileName + " is not a dBase III table");
			if (head[29] == 0x01 || head[29] == 0x03)
				m_fAnsi = head[29] == 0x03;
			Byte[] desc = new Byte[m_uiDataOffs - 32];
			_Read(32, desc, desc.Length);
			List<DBFFIELD> fields = new List<DBFFIELD>();
			for (Int32 p = 0; p + 32 <= desc.Length && desc[p] != HEADER_END; p += 32)
			{
				String name = Encoding.ASCII.GetString(desc, p, 11);
				name = name.Substring(0, (name + "\0").IndexOf('\0')).Trim();
				DBFFIELD.FieldType type = (DBFFIELD.FieldType)Char.ToUpperInvariant((Char)desc[p + 11]);
				UInt32 len = desc[p + 16], dec = desc[p + 17];
				if (type == DBFFIELD.FieldType.Character)
				{
					len += dec << 8;
					dec = 0;
				}
				fields.Add(new DBFFIELD(name, type, len, dec));
			}
			CreateFields(fields.ToArray());
			_Layout();
		}

		/// <summary>Field offsets, record buffer, memo flag and encoding; returns the record length.</summary>
		protected UInt32 _Layout()
		{
			UInt32 ofs = 1;
			m_fDbt = false;
			for (UInt32 i = 0; i < m_uiFieldCount; i++)
			{
				m_fieldOffsets[i] = ofs;
				ofs += m_fields[i].fieldLength;
				m_fDbt |= m_fields[i].fieldType == DBFFIELD.FieldType.Memo;
			}
			m_lpbBuffer = new Byte[Math.Max(ofs, m_uiRecSize)];
			m_encoding = Encoding.GetEncoding((Int32)(m_fAnsi ? RT_WinCodePage : RT_DosCodePage));
			return ofs;
		}

		private void _CloseFiles()
		{
			if (m_fs != null)
				m_fs.Close();
			if (m_memo != null)
				m_memo.Close();
			m_fs = m_memo = null;
		}
		#endregion

		#region File access
		private Int64 _RecPos(UInt32 nRec)
		{
			return m_uiDataOffs + (Int64)(nRec - 1) * m_uiRecSize;
		}

		private void _Read(Int64 pos, Byte[] buf, Int32 count)
		{
			if (m_fShared)
				m_fs.Flush();	// drops the read buffer, so other users' writes are seen
			m_fs.Position = pos;
			Int32 n = 0, r;
			while (n < count && (r = m_fs.Read(buf, n, count - n)) > 0)
				n += r;
		}

		private void _Write(Int64 pos, Byte[] buf, Int32 count)
		{
			m_fs.Position = pos;
			m_fs.Write(buf, 0, count);
			if (m_fShared)
				m_fs.Flush();
		}

		private static void _Stamp(Byte[] buf, Int32 at)
		{
			DateTime today = DateTime.Today;
			buf[at] = (Byte)(today.Year - 1900);
			buf[at + 1] = (Byte)today.Month;
			buf[at + 2] = (Byte)today.Day;
		}

		/// <summary>Writes the date of the last update and the record count into the header.</summary>
		private void _WriteHeader()
		{
			Byte[] b = new Byte[7];
			_Stamp(b, 0);
			BitConverter.GetBytes(m_lRecCount).CopyTo(b, 3);
			_Write(1, b, 7);
			m_fHeaderDirty = false;
		}

		/// <summary>Other users may have appended to a shared table.</summary>
		private void _RefreshCount()
		{
			if (m_fShared)
			{
				Byte[] b = new Byte[4];
				_Read(4, b, 4);
				m_lRecCount = BitConverter.ToUInt32(b, 0);
			}
		}

		private Boolean _Exclusive()
		{
			if (m_fReadOnly)
				PostError(GenCodes.EG_READONLY, SubCodes.EDB_READONLY);
			else if (m_fShared)
				PostError(GenCodes.EG_SHARED, SubCodes.EDB_SHARED);
			return !m_fReadOnly && !m_fShared && GoCold();
		}
		#endregion

		#region Navigation
		public override Boolean GoTo(UInt32 lRec)
		{
			if (!GoCold())
				return false;
			_RefreshCount();
			if (lRec >= 1 && lRec <= m_lRecCount)
			{
				m_lRecno = lRec;
				_Read(_RecPos(lRec), m_lpbBuffer, (Int32)m_uiRecSize);
				m_fBof = m_fEof = false;
			}
			else
			{
				// Past the end: the phantom record, all blanks.
				m_lRecno = m_lRecCount + 1;
				for (Int32 i = 0; i < m_lpbBuffer.Length; i++)
					m_lpbBuffer[i] = (Byte)' ';
				m_fEof = true;
				m_fBof = m_lRecCount == 0;
			}
			m_fDeleted = m_lpbBuffer[0] == '*';
			m_fBuffValid = true;
			m_fNewRecord = false;
			return true;
		}

		public override Boolean GoToId(Object lpitm)
		{
			return GoTo(Convert.ToUInt32(lpitm));
		}

		public override Boolean GoTop()
		{
			if (!GoTo(1))
				return false;
			m_fTop = true;
			m_fBottom = false;
			return SkipFilter(1);
		}

		public override Boolean GoBottom()
		{
			if (!GoCold())
				return false;
			_RefreshCount();
			if (!GoTo(m_lRecCount))
				return false;
			m_fBottom = true;
			m_fTop = false;
			Boolean fResult = SkipFilter(-1);
			// No record passes the filter: both flags, on the phantom record.
			if (fResult && m_fEof && GoTo(m_lRecCount + 1))
				m_fBof = true;
			return fResult;
		}

		public override Boolean SkipRaw(Int32 lCount)
		{
			Int64 nTarget = (Int64)m_lRecno + lCount;
			if (nTarget >= 1)
				return GoTo((UInt32)Math.Min(nTarget, UInt32.MaxValue));
			Boolean fResult = GoTo(1);
			m_fBof = true;
			return fResult;
		}

		public override Boolean Recno(ref Object recno)
		{
			recno = (Int32)m_lRecno;
			return true;
		}

		public override Boolean Reccount(ref UInt32 lpdwCount)
		{
			_RefreshCount();
			lpdwCount = m_lRecCount;
			return true;
		}
		#endregion

		#region Records and fields
		public override Boolean Deleted(ref Boolean lpfStatus)
		{
			lpfStatus = m_fDeleted;
			return true;
		}

		public override Boolean DeleteRecord()
		{
			return _Mark((Byte)'*');
		}

		public override Boolean Recall()
		{
			return _Mark((Byte)' ');
		}

		private Boolean _Mark(Byte flag)
		{
			if (m_fEof)
				return true;
			if (!GoHot())
				return false;
			m_lpbBuffer[0] = flag;
			m_fDeleted = flag == '*';
			return true;
		}

		/// <summary>Checks that the current record may be changed.</summary>
		public override Boolean GoHot()
		{
			if (m_fReadOnly)
				PostError(GenCodes.EG_READONLY, SubCodes.EDB_READONLY);
			else if (m_fShared && !m_fFlock && !m_locks.Contains(m_lRecno))
				PostError(GenCodes.EG_UNLOCKED, SubCodes.EDB_UNLOCKED);
			else
				m_fHot = true;
			return m_fHot;
		}

		/// <summary>Writes the changed record buffer to the table.</summary>
		public override Boolean GoCold()
		{
			if (m_fHot)
			{
				m_fHot = false;
				if (m_lRecno >= 1 && m_lRecno <= m_lRecCount)
				{
					_Write(_RecPos(m_lRecno), m_lpbBuffer, (Int32)m_uiRecSize);
					m_fHeaderDirty = true;
				}
			}
			return true;
		}

		public override Boolean Append(Boolean fReleaseLocks)
		{
			if (!GoCold())
				return false;
			if (m_fReadOnly)
			{
				PostError(GenCodes.EG_READONLY, SubCodes.EDB_READONLY);
				return false;
			}
			if (fReleaseLocks)
				foreach (UInt32 r in m_locks.ToArray())
					_Release(r);
			lock (s_lockOwners)
			{
				// Appenders of a shared table take turns on the first lock byte; a file lock
				// of another user covers it.
				DBF owner;
				Boolean fLock = m_fShared && !m_fFlock;
				if (fLock && ((_Owners().TryGetValue(0, out owner) && owner != this) || !_OsLock(LOCK_BASE, 1)))
				{
					PostError(GenCodes.EG_APPENDLOCK, SubCodes.EDB_APPENDLOCK);
					return false;
				}
				try
				{
					_RefreshCount();
					m_lRecno = ++m_lRecCount;
					Byte[] rec = new Byte[m_uiRecSize + 1];
					for (Int32 i = 0; i < m_uiRecSize; i++)
						rec[i] = (Byte)' ';
					rec[m_uiRecSize] = EOF_MARK;
					_Write(_RecPos(m_lRecno), rec, rec.Length);
					_WriteHeader();
					Array.Copy(rec, m_lpbBuffer, m_uiRecSize);
				}
				finally
				{
					if (fLock)
						m_fs.Unlock(LOCK_BASE, 1);
				}
			}
			if (m_fShared && !m_fFlock && _LockRetry(m_lRecno))
				m_locks.Add(m_lRecno);
			m_fBof = m_fEof = m_fDeleted = false;
			m_fNewRecord = m_fBuffValid = true;
			return true;
		}

		public override Boolean GetValue(UInt32 uiIndex, ref Object lpitm)
		{
			if (uiIndex >= m_uiFieldCount)
			{
				PostArgumentError(SubCodes.EDB_FIELDNAME, uiIndex + 1);
				return false;
			}
			DBFFIELD f = m_fields[uiIndex];
			Int32 len = (Int32)f.fieldLength;
			String s = m_encoding.GetString(m_lpbBuffer, (Int32)m_fieldOffsets[uiIndex], len);
			String t = s.Trim();
			switch (f.fieldType)
			{
				case DBFFIELD.FieldType.Number:
				case DBFFIELD.FieldType.FoxFloat:
					Double n;
					Double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out n);
					// Whole numbers that fit come back as LONG, the others as FLOAT with the field's width.
					if (f.fieldDecimals == 0 && len < 10)
						lpitm = (Int32)n;
					else
						lpitm = new DBFloat(n, len, (Int32)f.fieldDecimals);
					break;
				case DBFFIELD.FieldType.Date:
					Int32 y, m, d;
					if (t.Length == 8 && Int32.TryParse(t.Substring(0, 4), out y) && Int32.TryParse(t.Substring(4, 2), out m) && Int32.TryParse(t.Substring(6), out d))
						lpitm = new __VODate(y, m, d);
					else
						lpitm = __VODate.NullDate();
					break;
				case DBFFIELD.FieldType.Logic:
					lpitm = t.Length > 0 && "TtYy".IndexOf(t[0]) >= 0;
					break;
				case DBFFIELD.FieldType.Memo:
					lpitm = m_encoding.GetString(_ReadMemo(t));
					break;
				default:
					lpitm = s;
					break;
			}
			return true;
		}

		public override Boolean PutValue(UInt32 index, Object lpitm)
		{
			if (index >= m_uiFieldCount)
			{
				PostArgumentError(SubCodes.EDB_FIELDNAME, index + 1);
				return false;
			}
			if (m_fEof)
				return true;
			DBFFIELD f = m_fields[index];
			String text = null;
			Type required = typeof(String);
			switch (f.fieldType)
			{
				case DBFFIELD.FieldType.Character:
				case DBFFIELD.FieldType.Memo:
					text = lpitm as String;
					break;
				case DBFFIELD.FieldType.Logic:
					required = typeof(Boolean);
					if (lpitm is Boolean)
						text = (Boolean)lpitm ? "T" : "F";
					break;
				case DBFFIELD.FieldType.Date:
					required = typeof(__VODate);
					IDate d = lpitm is DateTime ? new __VODate((DateTime)lpitm) : lpitm as IDate;
					if (d != null)
						text = d.Year == 0 ? "" : String.Format(CultureInfo.InvariantCulture, "{0:0000}{1:00}{2:00}", d.Year, d.Month, d.Day);
					break;
				default:
					required = typeof(Double);
					TypeCode tc = Convert.GetTypeCode(lpitm);
					if (lpitm is IFloat || (tc >= TypeCode.SByte && tc <= TypeCode.Decimal))
					{
						Double n = lpitm is IFloat ? ((IFloat)lpitm).Value : Convert.ToDouble(lpitm, CultureInfo.InvariantCulture);
						text = n.ToString("F" + f.fieldDecimals, CultureInfo.InvariantCulture).PadLeft((Int32)f.fieldLength);
						if (text.Length > f.fieldLength)
						{
							PostError(GenCodes.EG_DATAWIDTH, SubCodes.EDB_DATAWIDTH);
							return false;
						}
					}
					break;
			}
			if (text == null)
			{
				PostDatatypeError(SubCodes.EDB_DATATYPE, lpitm == null ? null : lpitm.GetType(), required);
				return false;
			}
			if (!GoHot())
				return false;
			if (f.fieldType == DBFFIELD.FieldType.Memo)
				text = _WriteMemo(index, m_encoding.GetBytes(text));
			_PutText(index, text);
			return true;
		}

		protected void _PutText(UInt32 index, String text)
		{
			Byte[] b = m_encoding.GetBytes(text);
			Int32 ofs = (Int32)m_fieldOffsets[index], len = (Int32)m_fields[index].fieldLength;
			for (Int32 i = 0; i < len; i++)
				m_lpbBuffer[ofs + i] = i < b.Length ? b[i] : (Byte)' ';
		}

		public override Boolean GetRec(ref Byte[] record)
		{
			record = (Byte[])m_lpbBuffer.Clone();
			return true;
		}

		public override Boolean PutRec(Byte[] record)
		{
			if (m_fEof)
				return true;
			if (!GoHot())
				return false;
			Array.Copy(record, m_lpbBuffer, Math.Min(record.Length, m_lpbBuffer.Length));
			m_fDeleted = m_lpbBuffer[0] == '*';
			return true;
		}

		public override Boolean RecInfo(Object iRecID, DBRecordInfo uiOrdinal, ref Object lptmResult)
		{
			UInt32 nRec = iRecID == null ? m_lRecno : Convert.ToUInt32(iRecID);
			switch (uiOrdinal)
			{
				case DBRecordInfo.DBRI_DELETED:
					Byte[] flag = new Byte[] { m_lpbBuffer[0] };
					if (nRec != m_lRecno && nRec >= 1 && nRec <= m_lRecCount)
						_Read(_RecPos(nRec), flag, 1);
					lptmResult = nRec <= m_lRecCount && flag[0] == '*';
					return true;
				case DBRecordInfo.DBRI_LOCKED:
					lptmResult = m_fFlock || m_locks.Contains(nRec);
					return true;
				case DBRecordInfo.DBRI_UPDATED:
					lptmResult = nRec == m_lRecno && m_fHot;
					return true;
			}
			return base.RecInfo(iRecID, uiOrdinal, ref lptmResult);
		}

		public override Boolean Info(DBInfo uiOrdinal, ref Object lpitm)
		{
			switch (uiOrdinal)
			{
				case DBInfo.DBI_CANPUTREC:
					lpitm = !m_fDbt;	// a copied record would point at blocks of the wrong memo file
					return true;
				case DBInfo.DBI_FULLPATH:
					lpitm = m_fileName;
					return true;
				case DBInfo.DBI_LOCKCOUNT:
					lpitm = m_locks.Count;
					return true;
				case DBInfo.DBI_GETLOCKARRAY:
					__Array aLocks = new __Array();
					foreach (UInt32 nRec in m_locks)
						aLocks.Add((__Usual)nRec);
					lpitm = aLocks;
					return true;
			}
			return base.Info(uiOrdinal, ref lpitm);
		}

		public override Boolean Flush()
		{
			if (!GoCold())
				return false;
			if (m_fHeaderDirty)
			{
				_RefreshCount();
				_WriteHeader();
			}
			m_fs.Flush();
			if (m_memo != null)
				m_memo.Flush();
			return true;
		}

		/// <summary>Removes the deleted records; needs the table exclusive.</summary>
		public override Boolean Pack()
		{
			if (!_Exclusive())
				return false;
			Byte[] rec = new Byte[m_uiRecSize];
			UInt32 nKept = 0;
			for (UInt32 i = 1; i <= m_lRecCount; i++)
			{
				_Read(_RecPos(i), rec, rec.Length);
				if (rec[0] != '*' && ++nKept != i)
					_Write(_RecPos(nKept), rec, rec.Length);
			}
			return _Truncate(nKept);
		}

		/// <summary>Removes all records; needs the table exclusive.</summary>
		public override Boolean Zap()
		{
			if (!_Exclusive())
				return false;
			if (m_memo != null)
			{
				m_memo.SetLength(MEMO_BLOCK);
				m_memo.Position = 0;
				m_memo.Write(BitConverter.GetBytes(1), 0, 4);
			}
			return _Truncate(0);
		}

		private Boolean _Truncate(UInt32 nCount)
		{
			m_lRecCount = nCount;
			m_fs.SetLength(_RecPos(nCount + 1) + 1);
			_Write(_RecPos(nCount + 1), new Byte[] { EOF_MARK }, 1);
			_WriteHeader();
			return GoTop();
		}
		#endregion

		#region Memo (DBT)
		/// <summary>The memo text of a block number; it ends at the first end-of-file mark.</summary>
		private Byte[] _ReadMemo(String block)
		{
			UInt32 nBlock;
			MemoryStream data = new MemoryStream();
			if (m_memo != null && UInt32.TryParse(block, out nBlock) && nBlock > 0)
			{
				if (m_fShared)
					m_memo.Flush();
				m_memo.Position = (Int64)nBlock * MEMO_BLOCK;
				Int32 c;
				while ((c = m_memo.ReadByte()) >= 0 && c != EOF_MARK)
					data.WriteByte((Byte)c);
			}
			return data.ToArray();
		}

		/// <summary>Stores a memo in its old blocks when it fits, else at the end; returns the block field.</summary>
		private String _WriteMemo(UInt32 index, Byte[] data)
		{
			if (data.Length == 0)
				return "";
			String old = m_encoding.GetString(m_lpbBuffer, (Int32)m_fieldOffsets[index], 10).Trim();
			Int32 nBlocks = (data.Length + 2 + MEMO_BLOCK - 1) / MEMO_BLOCK;
			UInt32 nBlock;
			lock (s_lockOwners)
			{
				if (!UInt32.TryParse(old, out nBlock) || nBlock == 0 || (_ReadMemo(old).Length + 2 + MEMO_BLOCK - 1) / MEMO_BLOCK < nBlocks)
				{
					Byte[] head = new Byte[4];
					m_memo.Flush();
					m_memo.Position = 0;
					m_memo.Read(head, 0, 4);
					nBlock = Math.Max(BitConverter.ToUInt32(head, 0), 1);
					m_memo.Position = 0;
					m_memo.Write(BitConverter.GetBytes(nBlock + (UInt32)nBlocks), 0, 4);
				}
				Byte[] buf = new Byte[nBlocks * MEMO_BLOCK];
				data.CopyTo(buf, 0);
				buf[data.Length] = buf[data.Length + 1] = EOF_MARK;
				m_memo.Position = (Int64)nBlock * MEMO_BLOCK;
				m_memo.Write(buf, 0, buf.Length);
				m_memo.Flush();
			}
			return nBlock.ToString(CultureInfo.InvariantCulture).PadLeft(10);
		}

		private Boolean _IsMemo(UInt32 index)
		{
			if (index < m_uiFieldCount && m_fields[index].fieldType == DBFFIELD.FieldType.Memo)
				return true;
			PostDatatypeError(SubCodes.EDB_DATATYPE, null, typeof(String));
			return false;
		}

		public override Boolean GetVarLen(UInt32 uiIndex, ref UInt32 lpdwLen)
		{
			if (!_IsMemo(uiIndex))
				return false;
			lpdwLen = (UInt32)_ReadMemo(m_encoding.GetString(m_lpbBuffer, (Int32)m_fieldOffsets[uiIndex], 10)).Length;
			return true;
		}

		/// <summary>Writes a memo into a file.</summary>
		public override Boolean GetValueFile(UInt32 uiIndex, String lpbFile)
		{
			if (!_IsMemo(uiIndex))
				return false;
			try
			{
				File.WriteAllBytes(lpbFile, _ReadMemo(m_encoding.GetString(m_lpbBuffer, (Int32)m_fieldOffsets[uiIndex], 10)));
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				PostError(GenCodes.EG_CREATE, SubCodes.EDB_CREATE, ex);
				return false;
			}
		}

		/// <summary>Stores a file into a memo.</summary>
		public override Boolean PutValueFile(UInt32 index, String lpbFile)
		{
			if (!_IsMemo(index) || !GoHot())
				return false;
			try
			{
				_PutText(index, _WriteMemo(index, File.ReadAllBytes(lpbFile)));
				return true;
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				PostError(GenCodes.EG_OPEN, SubCodes.EDB_OPEN, ex);
				return false;
			}
		}
		#endregion

		#region Locks
		/// <summary>
		/// DBLM_FILE locks the table, DBLM_MULTIPLE adds a record lock, DBLM_EXCLUSIVE locks one
		/// record and releases the others. The call works when the lock fails; fResult tells.
		/// </summary>
		public override Boolean Lock(ref DBLOCKINFO lpdblockInfo)
		{
			if (lpdblockInfo.uiMethod == DBLM_FILE)
			{
				if (!m_fFlock)
				{
					_UnlockAll();
					m_fFlock = _LockRetry(0);
				}
				lpdblockInfo.fResult = m_fFlock;
				return true;
			}
			UInt32 nRec = lpdblockInfo.itmRecID == null ? m_lRecno : Convert.ToUInt32(lpdblockInfo.itmRecID);
			if (lpdblockInfo.uiMethod != DBLM_MULTIPLE)
			{
				_Release(0);
				foreach (UInt32 r in m_locks.ToArray())
					if (r != nRec)
						_Release(r);
			}
			if (!m_fFlock && !m_locks.Contains(nRec) && _LockRetry(nRec))
				m_locks.Add(nRec);
			lpdblockInfo.fResult = m_fFlock || m_locks.Contains(nRec);
			return true;
		}

		/// <summary>Writes the record, then releases the lock of recordID, or all locks for null.</summary>
		public override Boolean Unlock(Object recordID)
		{
			if (!GoCold())
				return false;
			if (recordID == null)
				_UnlockAll();
			else
				_Release(Convert.ToUInt32(recordID));
			return true;
		}

		private void _UnlockAll()
		{
			_Release(0);
			foreach (UInt32 r in m_locks.ToArray())
				_Release(r);
		}

		private void _Release(UInt32 key)
		{
			if (key == 0 ? !m_fFlock : !m_locks.Remove(key))
				return;
			if (key == 0)
				m_fFlock = false;
			if (!m_fShared)
				return;
			lock (s_lockOwners)
			{
				try
				{
					m_fs.Unlock(LOCK_BASE + key, key == 0 ? LOCK_BASE : 1);
				}
				catch (IOException)
				{
				}
				_Owners().Remove(key);
			}
		}

		/// <summary>Locks a record (0: the file), trying RT_LockRetries times; exclusive tables need no locks.</summary>
		private Boolean _LockRetry(UInt32 key)
		{
			if (!m_fShared)
				return true;
			for (UInt32 i = 1; !_TryLock(key); i++)
			{
				if (i >= RT_LockRetries)
					return false;
				Thread.Sleep(100);
			}
			return true;
		}

		private Boolean _TryLock(UInt32 key)
		{
			lock (s_lockOwners)
			{
				Dictionary<UInt32, DBF> owners = _Owners();
				foreach (KeyValuePair<UInt32, DBF> o in owners)
					if (o.Value != this && (key == 0 || o.Key == 0 || o.Key == key))
						return false;
				if (!_OsLock(LOCK_BASE + key, key == 0 ? LOCK_BASE : 1))
					return false;
				owners[key] = this;
				return true;
			}
		}

		private Dictionary<UInt32, DBF> _Owners()
		{
			Dictionary<UInt32, DBF> owners;
			if (!s_lockOwners.TryGetValue(m_fileName, out owners))
				s_lockOwners[m_fileName] = owners = new Dictionary<UInt32, DBF>();
			return owners;
		}

		private Boolean _OsLock(Int64 offset, Int64 length)
		{
			try
			{
				m_fs.Lock(offset, length);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
		#endregion
	}
}
