using System;
using System.Collections.Generic;
using System.IO;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// A driver (RDD) the runtime knows by name: the class that implements it.
	/// </summary>
	public sealed class RegisteredRDD
	{
		private static readonly List<RegisteredRDD> _rdds = new List<RegisteredRDD>();

		public readonly string Name;
		private string _typeName;
		private Type _type;

		private RegisteredRDD(string name, string typeName)
		{
			Name = name;
			_typeName = typeName;
		}

		static RegisteredRDD()
		{
			Add("DBF", "Vulcan.RDD.DBF");
			Add("CAVODBF", "Vulcan.RDD.DBF");
			Add("DBFNTX", "Vulcan.RDD.DBF");
			Add("DELIM", "Vulcan.RDD.DELIM");
		}

		/// <summary>Registers a driver class, by its full name, under a name (upper case).</summary>
		public static void Add(string name, string typeName)
		{
			lock (_rdds)
				_rdds.Add(new RegisteredRDD(name.ToUpperInvariant(), typeName));
		}

		/// <summary>The driver of that name, or null.</summary>
		public static RegisteredRDD Find(__Symbol name)
		{
			string cName = name.ToString().ToUpperInvariant();
			lock (_rdds)
				foreach (RegisteredRDD r in _rdds)
					if (r.Name == cName)
						return r;
			return null;
		}

		/// <summary>Resolves the class when it was registered by name only.</summary>
		public bool Load()
		{
			if (_type == null)
				_type = Functions.__FindClass(_typeName);
			return _type != null;
		}

		public Type RddType
		{
			get
			{
				Load();
				return _type;
			}
		}
	}

	/// <summary>
	/// Work areas: selecting them by number or alias, the fields of the current one, and
	/// creating, closing and committing tables through its driver.
	/// </summary>
	public sealed partial class Functions
	{
		#region Drivers
		/// <summary>The driver class for a name: a registered one, else a class of that name.</summary>
		public static Type RDDFindType(string cRddName)
		{
			if (String.IsNullOrEmpty(cRddName))
				cRddName = RDDSetDefault();
			RegisteredRDD rdd = RegisteredRDD.Find(new __Symbol(cRddName, true));
			if (rdd != null)
				return rdd.RddType;
			Type t = __FindClass(cRddName);
			return t != null && t.IsSubclassOf(typeof(RDDBase)) ? t : null;
		}

		public static string RDDSetDefault()
		{
			return State.DefaultRDD;
		}

		public static string RDDSetDefault(__Usual cDriver)
		{
			string cOld = State.DefaultRDD;
			if (cDriver.IsString && ((string)cDriver).Length > 0)
				State.DefaultRDD = ((string)cDriver).ToUpperInvariant();
			return cOld;
		}
		#endregion

		#region Selecting work areas
		public static uint VODBGetSelect()
		{
			return State.CurrentWorkarea;
		}

		/// <summary>Selects area nArea (0 for the first free one); returns the selected area.</summary>
		public static uint VODBSetSelect(int nArea)
		{
			uint nNew = nArea <= 0 ? RDDBase.FindEmptyArea(true) : (uint)nArea;
			if (nNew >= 1 && nNew <= RDDBase.MaxWorkareas)
				State.CurrentWorkarea = nNew;
			return State.CurrentWorkarea;
		}

		/// <summary>Selects area nNew (0 for the first free one); nOld gets the area selected before.</summary>
		public static bool VODBSelect(uint nNew, ref uint nOld)
		{
			nOld = State.CurrentWorkarea;
			if (nNew == 0)
				nNew = RDDBase.FindEmptyArea(true);
			if (nNew < 1 || nNew > RDDBase.MaxWorkareas)
				return false;
			State.CurrentWorkarea = nNew;
			return true;
		}

		/// <summary>Selects the area with the alias; returns its number, 0 when there is none.</summary>
		public static uint VODBSymSelect(__Symbol symAlias)
		{
			uint nArea = RDDBase.FindAlias(symAlias.ToString());
			if (nArea == 0)
			{
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBSYMSELECT", 1002u, "symAlias", 1u, new __Array((__Usual)symAlias));
				return 0;
			}
			State.CurrentWorkarea = nArea;
			return nArea;
		}

		/// <summary>The number of the area with the alias, or of the current area; nothing is selected.</summary>
		[ClipperCallingConvention("cAlias")]
		public static uint Select(params __Usual[] a)
		{
			__Usual uAlias = __GetFParam__(1, a);
			if (uAlias.IsNil)
				return State.CurrentWorkarea;
			if (uAlias.IsNumeric)
				return (uint)uAlias;
			string cAlias = AsString(uAlias).Trim();
			if (cAlias.Length == 1 && Char.IsLetter(cAlias[0]) && RDDBase.FindAlias(cAlias) == 0)
				return (uint)(Char.ToUpperInvariant(cAlias[0]) - 'A' + 1);
			return RDDBase.FindAlias(cAlias);
		}

		/// <summary>True when a table is open in the current area.</summary>
		public static bool Used()
		{
			return RDDBase.CurrentWorkarea != null;
		}

		public static __Symbol Alias0Sym()
		{
			return new __Symbol(RDDBase.GetAlias(State.CurrentWorkarea) ?? "", true);
		}

		/// <summary>True when cAlias is a valid alias name that no area uses yet.</summary>
		public static bool IsAlias(string cAlias)
		{
			return _IsValidAlias(cAlias) && RDDBase.FindAlias(cAlias) == 0;
		}

		/// <summary>A letter or underscore, then letters, digits and underscores.</summary>
		internal static bool _IsValidAlias(string cAlias)
		{
			if (String.IsNullOrEmpty(cAlias) || !(Char.IsLetter(cAlias[0]) || cAlias[0] == '_'))
				return false;
			foreach (char ch in cAlias)
				if (!(Char.IsLetterOrDigit(ch) || ch == '_'))
					return false;
			return true;
		}
		#endregion

		#region Fields
		public static uint FCount()
		{
			RDDBase rdd = RDDBase.CurrentWorkarea;
			uint nCount = 0;
			if (rdd != null)
				rdd.FieldCount(ref nCount);
			return nCount;
		}

		/// <summary>The 1-based position of the field in the current area, 0 when there is none.</summary>
		public static uint FieldPos(string cFieldName)
		{
			RDDBase rdd = RDDBase.CurrentWorkarea;
			uint nPos = 0;
			if (rdd != null && !String.IsNullOrEmpty(cFieldName))
				rdd.FieldIndex(cFieldName.Trim(), ref nPos);
			return nPos;
		}

		public static uint FieldPosSym(__Symbol symField)
		{
			return FieldPos(symField.ToString());
		}

		public static bool VODBFieldGet(uint nFieldPos, ref __Usual uValue)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBFIELDGET");
			if (rdd == null)
				return false;
			object o = null;
			bool lOk;
			lock (rdd)
				lOk = rdd.GetValue(nFieldPos - 1, ref o);
			uValue = new __Usual(o);
			return lOk;
		}

		public static __Usual FieldGet(uint nFieldPos)
		{
			__Usual uValue = default(__Usual);
			if (!VODBFieldGet(nFieldPos, ref uValue))
				DoError("FIELDGET");
			return uValue;
		}

		public static __Usual FieldPut(uint nFieldPos, __Usual uValue)
		{
			if (!VODBFieldPut(nFieldPos, uValue))
				DoError("FIELDPUT");
			return uValue;
		}

		/// <summary>Assigns the field of that name in the current area.</summary>
		public static __Usual __FieldSet(string cFieldName, __Usual uValue)
		{
			uint nPos = FieldPos(cFieldName);
			if (nPos == 0)
				throw Error.VODBError(14u, 1009u, new __Array((__Usual)cFieldName));
			return FieldPut(nPos, uValue);
		}

		/// <summary>The structure of the current table: { {name, type, length, decimals}, ... }.</summary>
		public static __Array DBStruct()
		{
			__Array aStruct = new __Array();
			RDDBase rdd = RDDBase.CurrentWorkarea;
			if (rdd == null)
				return aStruct;
			uint nCount = FCount();
			for (uint i = 0; i < nCount; i++)
			{
				object cName = null, cType = null, nLen = null, nDec = null;
				rdd.FieldInfo(i, DBFieldInfo.DBS_NAME, ref cName);
				rdd.FieldInfo(i, DBFieldInfo.DBS_TYPE, ref cType);
				rdd.FieldInfo(i, DBFieldInfo.DBS_LEN, ref nLen);
				rdd.FieldInfo(i, DBFieldInfo.DBS_DEC, ref nDec);
				aStruct.Add((__Usual)new __Array(new __Usual(cName), new __Usual(cType), new __Usual(nLen), new __Usual(nDec)));
			}
			return aStruct;
		}

		/// <summary>Reads a memo (BLOB) field into a file.</summary>
		public static bool VODBFileGet(uint nFieldPos, string cFileName)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBFILEGET");
			if (rdd == null)
				return false;
			lock (rdd)
				return rdd.GetValueFile(nFieldPos - 1, cFileName);
		}

		/// <summary>Stores a file into a memo (BLOB) field.</summary>
		public static bool VODBFilePut(uint nFieldPos, string cFileName)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBFILEPUT");
			if (rdd == null)
				return false;
			lock (rdd)
				return rdd.PutValueFile(nFieldPos - 1, cFileName);
		}
		#endregion

		#region Tables
		/// <summary>
		/// DBCreate(cName, aStruct, cDriver, lNew, cAlias, cDelim, lJustOpen): creates (or with
		/// lJustOpen opens) a table. With lNew given it stays open, in a new area for TRUE and in
		/// the current one for FALSE; without lNew it is created in a free area and closed again.
		/// </summary>
		[ClipperCallingConvention("cName", "aStruct", "cDriver", "lNew", "cAlias", "cDelim", "lJustOpen")]
		public static bool DBCreate(params __Usual[] a)
		{
			__Usual cName = __GetFParam__(1, a), aStruct = __GetFParam__(2, a), cDriver = __GetFParam__(3, a);
			__Usual lNew = __GetFParam__(4, a), cAlias = __GetFParam__(5, a), cDelim = __GetFParam__(6, a), lJustOpen = __GetFParam__(7, a);
			string cRdd = cDriver.IsString ? (string)cDriver : RDDSetDefault();
			bool lOk = VODBCreate((string)cName, (__Array)aStruct, cRdd, lNew.IsNil || (bool)lNew, cAlias.IsString ? (string)cAlias : "",
				cDelim.IsString ? (string)cDelim : "", !lNew.IsNil, lJustOpen.IsLogic && (bool)lJustOpen);
			if (!lOk)
				DoError("DBCREATE");
			return lOk;
		}

		/// <summary>
		/// _DBCreate(cFile1, cFile2, cDriver, lNew, cAlias): creates cFile1 from the structure-extended
		/// table cFile2 (field_name, field_type, field_len, field_dec), or without cFile2 as an empty
		/// table of that kind, and keeps it open (lNew: in a new area).
		/// </summary>
		[ClipperCallingConvention("cFile1", "cFile2", "cDriver", "lNew", "cAlias")]
		public static bool _DBCreate(params __Usual[] a)
		{
			__Usual cFile2 = __GetFParam__(2, a), cDriver = __GetFParam__(3, a), lNew = __GetFParam__(4, a);
			__Array aStruct = new __Array(
				(__Usual)new __Array((__Usual)"FIELD_NAME", (__Usual)"C", (__Usual)10, (__Usual)0),
				(__Usual)new __Array((__Usual)"FIELD_TYPE", (__Usual)"C", (__Usual)1, (__Usual)0),
				(__Usual)new __Array((__Usual)"FIELD_LEN", (__Usual)"N", (__Usual)3, (__Usual)0),
				(__Usual)new __Array((__Usual)"FIELD_DEC", (__Usual)"N", (__Usual)3, (__Usual)0));
			if (cFile2.IsString && ((string)cFile2).Length > 0)
			{
				uint nOld = VODBGetSelect();
				if (!VODBUseArea(true, cDriver.IsString ? (string)cDriver : RDDSetDefault(), (string)cFile2, "", false, true))
					return (bool)DoError("_DBCREATE");
				aStruct = new __Array();
				RDDBase rdd = RDDBase.CurrentWorkarea;
				bool lEof = false;
				for (rdd.GoTop(); rdd.Eof(ref lEof) && !lEof; rdd.Skip(1))
				{
					// Character fields longer than 255 keep the high byte of the length in field_dec.
					string cType = ((string)FieldGet(2)).Trim().ToUpperInvariant();
					int nLen = (int)FieldGet(3), nDec = (int)FieldGet(4);
					if (cType == "C")
					{
						nLen += nDec * 256;
						nDec = 0;
					}
					aStruct.Add((__Usual)new __Array(FieldGet(1), (__Usual)cType, (__Usual)nLen, (__Usual)nDec));
				}
				VODBCloseArea();
				VODBSetSelect((int)nOld);
			}
			return DBCreate(__GetFParam__(1, a), aStruct, cDriver, lNew.IsLogic && (bool)lNew, __GetFParam__(5, a));
		}

		public static bool DBAppend()
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:DBAPPEND");
			if (rdd == null)
				return false;
			bool lOk;
			lock (rdd)
				lOk = rdd.Append(true);
			if (!lOk)
				DoError("DBAPPEND");
			return lOk;
		}

		public static bool VODBCloseArea()
		{
			return RDDBase.CloseArea(State.CurrentWorkarea);
		}

		public static bool VODBCloseAll()
		{
			return RDDBase.CloseAll();
		}

		/// <summary>Writes the buffers of every open area to disk.</summary>
		public static bool VODBCommitAll()
		{
			bool lOk = true;
			for (uint i = 1; i <= RDDBase.MaxWorkareas; i++)
			{
				RDDBase rdd = RDDBase.GetArea(i);
				if (rdd != null)
					lock (rdd)
						lOk = rdd.Flush() && lOk;
			}
			return lOk;
		}

		public static bool VODBUnlock(__Usual uRecId)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBUNLOCK");
			if (rdd == null)
				return false;
			lock (rdd)
				return rdd.Unlock(__Usual.ToObject(uRecId));
		}

		public static bool VODBUnlockAll()
		{
			bool lOk = true;
			for (uint i = 1; i <= RDDBase.MaxWorkareas; i++)
			{
				RDDBase rdd = RDDBase.GetArea(i);
				if (rdd != null)
					lock (rdd)
						lOk = rdd.Unlock(null) && lOk;
			}
			return lOk;
		}

		/// <summary>
		/// DBInfo(nOrdinal, uNewSetting): information about the current table; a new setting is
		/// passed to the driver, which returns the value.
		/// </summary>
		public static __Usual DBInfo(uint nOrdinal)
		{
			return DBInfo(nOrdinal, __Usual._NIL);
		}

		public static __Usual DBInfo(uint nOrdinal, object oNewSetting)
		{
			return DBInfo(nOrdinal, new __Usual(oNewSetting));
		}

		public static __Usual DBInfo(uint nOrdinal, __Usual uNewSetting)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:DBINFO");
			if (rdd == null)
				return __Usual._NIL;
			object o = __Usual.ToObject(uNewSetting);
			bool lOk;
			lock (rdd)
				lOk = rdd.Info((Vulcan.RDD.DBInfo)nOrdinal, ref o);
			if (!lOk)
				DoError("DBINFO");
			return new __Usual(o);
		}

		/// <summary>DBOrderInfo(nOrdinal, cBagName, uOrder, uNewSetting).</summary>
		[ClipperCallingConvention("nOrdinal", "cBagName", "uOrder", "uNewSetting")]
		public static __Usual DBOrderInfo(params __Usual[] a)
		{
			__Usual nOrdinal = __GetFParam__(1, a), cBagName = __GetFParam__(2, a), uOrder = __GetFParam__(3, a);
			__Usual uValue = __GetFParam__(4, a);
			VODBOrderInfo((uint)nOrdinal, cBagName.IsString ? (string)cBagName : "", uOrder, ref uValue);
			return uValue;
		}

		/// <summary>OrdCreate(cBagName, cOrder, cExpr, cbExpr, lUnique): creates an order of the current table.</summary>
		[ClipperCallingConvention("cBagName", "cOrder", "cExpr", "cbExpr", "lUnique")]
		public static bool OrdCreate(params __Usual[] a)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:ORDCREATE");
			if (rdd == null)
				return false;
			__Usual cBag = __GetFParam__(1, a), uOrder = __GetFParam__(2, a), cExpr = __GetFParam__(3, a), cbExpr = __GetFParam__(4, a), lUnique = __GetFParam__(5, a);
			DBORDERCREATEINFO info = new DBORDERCREATEINFO();
			info.abBagName = cBag.IsString ? (string)cBag : "";
			info.itmOrder = __Usual.ToObject(uOrder);
			info.abExpr = cExpr.IsString ? (string)cExpr : "";
			info.itmCobExpr = cbExpr.IsCodeBlock ? (ICodeblock)(Codeblock)cbExpr : null;
			info.fUnique = lUnique.IsLogic ? (bool)lUnique : State.Unique;
			bool lOk;
			lock (rdd)
				lOk = rdd.OrderCreate(info);
			if (!lOk)
				DoError("ORDCREATE");
			return lOk;
		}

		/// <summary>OrdDestroy(uOrder, cBagName): removes an order.</summary>
		public static bool OrdDestroy(__Usual uOrder, __Usual cBagName)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:ORDDESTROY");
			if (rdd == null)
				return false;
			DBORDERINFO info = new DBORDERINFO();
			info.itmOrder = __Usual.ToObject(uOrder);
			info.sBagName = cBagName.IsString ? (string)cBagName : null;
			lock (rdd)
				return rdd.OrderDestroy(info);
		}

		/// <summary>OrdListClear(cBagName, uOrder): closes orders of the current table.</summary>
		public static bool OrdListClear(__Usual cBagName, __Usual uOrder)
		{
			RDDBase rdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:ORDLISTCLEAR");
			if (rdd == null)
				return false;
			DBORDERINFO info = new DBORDERINFO();
			info.itmOrder = __Usual.ToObject(uOrder);
			info.sBagName = cBagName.IsString ? (string)cBagName : null;
			info.fAllTags = uOrder.IsNil;
			lock (rdd)
				return rdd.OrderListDelete(info);
		}

		/// <summary>
		/// DBTrans(nTarget, aStruct, cbFor, cbWhile, nNext, nRecord, lRest): copies the fields
		/// of aStruct that both tables have from the current area to area nTarget.
		/// </summary>
		public static bool DBTrans(uint nTarget, __Array aStruct, __Usual cbFor, __Usual cbWhile, __Usual nNext, __Usual nRecord, __Usual lRest)
		{
			RDDBase src = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:DBTRANS");
			RDDBase dst = RDDBase.GetArea(nTarget);
			if (src == null || dst == null)
				return false;
			_FIELDNAMES names = new _FIELDNAMES(aStruct, true);
			DBTRANSINFO info = new DBTRANSINFO(names.uiFieldCount);
			info.uiItemCount = names.uiFieldCount;
			info.lpaSource = src;
			info.lpaDest = dst;
			object oCanPut = null;
			info.uiFlags = _CheckTransItems(info, names, src, dst) && dst.Info(Vulcan.RDD.DBInfo.DBI_CANPUTREC, ref oCanPut) && true.Equals(oCanPut) ? DBTRANSINFO.DBTF_PUTREC : 0;
			info.dbsci.itmCobFor = cbFor.IsCodeBlock ? (ICodeblock)(Codeblock)cbFor : null;
			info.dbsci.itmCobWhile = cbWhile.IsCodeBlock ? (ICodeblock)(Codeblock)cbWhile : null;
			info.dbsci.lNext = nNext.IsNumeric ? (int)nNext : 0;
			info.dbsci.itmRecID = nRecord.IsNil ? null : __Usual.ToObject(nRecord);
			info.dbsci.fRest = lRest.IsLogic && (bool)lRest;
			lock (src)
				return src.Trans(info);
		}

		/// <summary>The error raised when a command needs a table and none is open.</summary>
		internal static __Usual NoTableError()
		{
			Error e = new Error(35u);
			e.SubSystem = "DBCMD";
			e.Description = "No table is in use";
			return new __Usual(e);
		}
		#endregion
	}
}
