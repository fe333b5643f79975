using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>Implements most functions from the Vulcan.RTFuncs Vulcan.net runtime library.</summary>
	public sealed partial class Functions
	{
		public static unsafe string SEval(string cString, Codeblock cbBlock, int nStart) {
			if( cString == null ){
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:SEVAL", "cString", 1u);
			}
			if( cbBlock == null ){
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:SEVAL", "cbBlock", 2u);
			}
			string retval = _SEvalHelper(cString, cbBlock, nStart, cString.Length);
			return retval;
		}

		public static unsafe string SEval(string cString, Codeblock cbBlock, __Usual nStart, __Usual nCount) {
			if( cString == null ){
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:SEVAL", "cString", 1u);
			}
			if( cbBlock == null ){
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:SEVAL", "cbBlock", 2u);
			}
			string retval;
			int nStartIndex = 0;
			int nEndIndex = 0;
			// Converts the usual start and count into start and end indexes within cString.Length.
			_xEvalCheckArgs(cString.Length, nStart, nCount, ref nStartIndex, ref nEndIndex);
			retval = _SEvalHelper(cString, cbBlock, nStartIndex, nEndIndex);
			return retval;
		}

		/// <summary>
		/// Unlike the other overloads, this one passes nStart and nCount straight on with no null
		/// checks.
		/// </summary>
		public static unsafe string SEval(string cString, Codeblock cbBlock, int nStart, int nCount) {
			string retval = _SEvalHelper(cString, cbBlock, nStart, nCount);
			return retval;
		}

		/// <summary>Creates a symbol from a string.</summary>
		public static __Symbol SysAddAtom(string s) {
			__Symbol retval = new __Symbol(s);
			return retval;
		}

		/// <summary>Creates a symbol from a psz.</summary>
		public static __Symbol SysAddAtom(__Psz p) {
			__Symbol retval = new __Symbol(Psz2String(p));
			return retval;
		}

		/// <summary>Returns the current error block, creating the default one when none is set.</summary>
		[Obsolete("'ErrorBlock()' is not supported")]
		public static Codeblock ErrorBlock() {
			// The default block is created on the first call and cached in currentErrorBlock.
			if (currentErrorBlock == null)
			{
				currentErrorBlock = new DefErrorBlock();
			}
			Codeblock block = currentErrorBlock;
			return block;
		}

		/// <summary>Sets a new error block and returns the previous one.</summary>
		[Obsolete("'ErrorBlock()' is not supported")]
		public static Codeblock ErrorBlock(Codeblock cbNew) {
			Codeblock retval = ErrorBlock();
			currentErrorBlock = cbNew;
			return retval;
		}

		/// <summary>Evaluates a code block in the current workarea.</summary>
		/// <returns>Returns the result of the RDD's DbEval, or False when there is no RDD.</returns>
		public static bool VODBEval(__Usual uBlock, __Usual uCobFor, __Usual uCobWhile, __Usual nNext, __Usual nRecNo, bool lRest) {
			// check for argument errors
			if (uBlock.IsCodeBlock == false) {
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:VODBEVAL", "uBlock", 1u, new __Array(new __Usual[] { uBlock }));
			}
			if (uCobFor.IsCodeBlock == false && uCobFor.IsNil == false) {
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:VODBEVAL", "uCobFor", 2u, new __Array(new __Usual[] { uCobFor }));
			}
			if (uCobWhile.IsCodeBlock == false && uCobWhile.IsNil == false) {
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:VODBEVAL", "uCobWhile", 3u, new __Array(new __Usual[] { uCobWhile }));
			}
			// This repeats the uCobWhile check above.
			if (uCobWhile.IsCodeBlock == false && uCobWhile.IsNil == false) {
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:VODBEVAL", "uCobWhile", 3u, new __Array(new __Usual[] { uCobWhile }));
			}
			if (nNext.IsNumeric == false && nNext.IsNil == false) {
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:VODBEVAL", "nNext", 4u, new __Array(new __Usual[] { nNext }));
			}
			bool bSupported = false;
			RDDBase oRdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBEVAL");
			if( (object)oRdd != null ){
				DBEVALINFO dbEvalInfo = new DBEVALINFO();
				dbEvalInfo.itmBlock = AsCodeBlock(uBlock);
				dbEvalInfo.dbsci.itmCobFor = AsCodeBlock(uCobFor);
				dbEvalInfo.dbsci.itmCobWhile = AsCodeBlock(uCobWhile);
				// A NIL nNext becomes 0.
				dbEvalInfo.dbsci.lNext = !nNext.IsNil ? (int)nNext : 0;
				dbEvalInfo.dbsci.itmRecID = __Usual.ToObject(nRecNo);
				dbEvalInfo.dbsci.fRest = lRest;
				bSupported = oRdd.DbEval(dbEvalInfo);
			}
			return bSupported;
		}

		/// <summary>Pad an expression with blanks.</summary>
		/// <param name="uValue">The expression to return padded by blanks</param>
		/// <param name="nLength">The required length of the resulting string.</param>
		/// <returns>Returns a formatted string of the required length.</returns>
		public static string Pad(object uValue, int nLength) {
			string retval = PadR(uValue, nLength, (" "));
			return retval;
		}

		/// <summary>Pad an expression with blanks.</summary>
		/// <param name="uValue">The expression to return padded by blanks</param>
		/// <param name="nLength">The required length of the resulting string.</param>
		/// <returns>Returns a formatted string of the required length.</returns>
		public static string Pad(object uValue, uint nLength) {
			string retval = PadR(uValue, (int) nLength, (" "));
			return retval;
		}

		/// <summary>Pad an expression with blanks.</summary>
		/// <param name="uValue">The expression to return padded by blanks</param>
		/// <param name="nLength">The required length of the resulting string.</param>
		/// <returns>Returns a formatted string of the required length.</returns>
		public static string Pad(object uValue, __Usual nLength) {
			string retval = PadR(uValue, (int) nLength, (" "));
			return retval;
		}

		/// <summary>Pad an expression with a fill string.</summary>
		/// <param name="uValue">The expression to return padded</param>
		/// <param name="nLength">The required length of the resulting string.</param>
		/// <param name="cFillStr">The string that will be used as fill.</param>
		/// <returns>Returns a formatted string of the required length.</returns>
		public static string Pad(object uValue, int nLength, string cFillStr) {
			string retval = PadR(uValue, nLength, cFillStr);
			return retval;
		}

		/// <summary>Pad an expression with a fill string.</summary>
		/// <param name="uValue">The expression to return padded</param>
		/// <param name="nLength">The required length of the resulting string.</param>
		/// <param name="cFillStr">The string that will be used as fill.</param>
		/// <returns>Returns a formatted string of the required length.</returns>
		public static string Pad(object uValue, uint nLength, string cFillStr) {
			string retval = PadR(uValue, (int) nLength, cFillStr);
			return retval;
		}

		/// <summary>Pad an expression with a fill string.</summary>
		/// <param name="uValue">The expression to return padded</param>
		/// <param name="nLength">The required length of the resulting string.</param>
		/// <param name="cFillStr">The string that will be used as fill.</param>
		/// <returns>Returns a formatted string of the required length.</returns>
		public static string Pad(object uValue, __Usual nLength, string cFillStr) {
			string retval = PadR(uValue, (int) nLength, cFillStr);
			return retval;
		}

		/// <summary>Return the integer portion of a numeric expression.</summary>
		/// <param name="nValue">Value to return integer from.</param>
		/// <returns>Returns the integer part of nValue</returns>
		/// <remarks>For positive values Floor is used, for negative values Ceil.</remarks>
		public static __Usual Integer(__Usual nValue) {
			__Usual retval;
			if (nValue.IsInteger)
			{
				retval = nValue;
			}
			else if (nValue.IsFloat)
			{
				double dValue = (double) nValue;
				// Truncates toward zero: 2.7 gives 2 and -2.7 gives -2; integer values come back
				// unchanged.
				if (dValue > 0)
				{
					retval = Functions.Floor(nValue);
					return retval;
				}
				else if (dValue < 0)
				{
					retval = Functions.Ceil(nValue);
					return retval;
				}
				else
				{
					retval = (__Usual)0;
				}
			}
			else
			{
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:INTEGER", "nValue", 1u, SR.GetString("ArgNotNumeric"), new __Array(new __Usual[] { nValue }));
			}
			return retval;
		}

		/// <summary>Stretches a bitmap from a BMP file to fit the window</summary>
		/// <param name="hWnd">The Window Handle</param>
		/// <param name="cFileName">Bitmap Filename</param>
		/// <param name="cTitle">Window Title</param>
		/// <returns>Success</returns>
		public static unsafe bool StretchBitmap(void* hWnd, string cFileName, string cTitle) {
			bool retval = ShowBitmapFile(hWnd, cFileName, cTitle, true);
			return retval;
		}

		/// <summary>Determine if the passed type name is a class and/or an inherited class of another type</summary>
		/// <param name="cName">Type name of the class</param>
		/// <param name="cSuperName">Type name of the super class</param>
		/// <returns>
		/// True when both classes are found and cName is cSuperName or derives from it.
		/// </returns>
		public static bool IsClassOf(string cName, string cSuperName) {
			Type vClass = __FindClass(cName);
			Type superClass = __FindClass(cSuperName);
			return (vClass != null) && (superClass != null) && ((vClass == superClass) || vClass.IsSubclassOf(superClass));
		}

		/// <summary>Gets the name of a symbol</summary>
		/// <returns>The name of the symbol as a psz.</returns>
		public static __Psz SysGetAtomName(__Symbol s) {
			__Psz retval;
			retval = s.SysGetAtomName();
			return retval;
		}

		/// <summary>Evaluates the value of a data base field</summary>
		/// <param name="fieldName">Name of the data base field</param>
		[DebuggerStepThrough]
		public static __Usual __FieldGet(string fieldName) {
			__Usual retval;
			uint uiFieldPos = FieldPos(fieldName);
			// FieldPos returns 0 for an unknown name, which raises error 1009 instead of reading a
			// field.
			if (uiFieldPos == 0u)
			{
				throw Error.VODBError(1u, 1009u, new __Array(new __Usual[] { (__Usual)fieldName }));
			}
			__Usual ret = default(__Usual);
			VODBFieldGet(uiFieldPos, ref ret);
			retval = ret;
			return retval;
		}

		/// <summary>Converts a string from the OEM-defined character set to the ANSI character set.</summary>
		/// <param name="pszDest">Destination string</param>
		/// <param name="pszSource">Source string</param>
		/// <param name="dwCount">Count of bytes to transfer</param>
		/// <returns>Always pszDest</returns>
		[SuppressUnmanagedCodeSecurity]
		public static unsafe __Psz Oem2AnsiBuff(__Psz pszDest, __Psz pszSource, uint dwCount) {
			OemToCharBuffA((void*)pszSource, (void*)pszDest, dwCount);
			return pszDest;
		}

		/// <summary>Calculates the square root of a number</summary>
		/// <returns>The square root of n</returns>
		public static double SqRt(double n) {
			double retval = Math.Sqrt(n);
			return retval;
		}

		/// <summary>Return the alias of a workarea as a symbol.</summary>
		/// <param name="nArea">The workarea number; 0 means the current workarea.</param>
		/// <returns>Returns the alias as a symbol.</returns>
		public static __Symbol VODBAliasSym(uint nArea) {
			__Symbol retval;
			string cAlias = "";
			if (nArea == 0)
			{
				nArea = State.CurrentWorkarea;
			}
			if (nArea > RDDBase.MaxWorkareas)
			{
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBALIASSYM", 1031u, "nArea", 1u, new __Array(new __Usual[] { (__Usual)nArea }));
			}
			else if ((object)RDDBase.GetArea(nArea) == null)
			{
				_DbError("QUASATECFUNCS.FUNCTIONS:VODBALIASSYM");
			}
			else
			{
				cAlias = RDDBase.GetAlias(nArea);
			}
			retval = (__Symbol) cAlias;
			return retval;
		}

		/// <summary>Create a new list of field names from a DBStruct array.</summary>
		/// <param name="aStru">A structure array as returned by DBStruct().</param>
		/// <returns>The field names list.</returns>
		public static _FIELDNAMES __allocNames(__Array aStru) {
			_FIELDNAMES retval = new _FIELDNAMES(aStru, false);
			return retval;
		}

		/// <summary>Retrieves a byte at the specified offset from a psz.</summary>
		/// <param name="p">A psz</param>
		/// <param name="dwOffset">The byte offset for the string</param>
		/// <returns>The byte value, or 0 when p is null.</returns>
		public static unsafe uint _NGet(__Psz p, uint dwOffset) {
			uint retval = 0;
			// A null psz returns 0 without reading memory; the offset itself is not range-checked.
			if (p != new __Psz((string)null))
			{
				retval = ((byte*) p)[(int)dwOffset];
			}
			return retval;
		}

		/// <summary>Create a new list of rdd names from an array of driver names.</summary>
		/// <returns>The rdd list.</returns>
		public static _RDDLIST __AllocRddList(__Array aRdds) {
			_RDDLIST retval = new _RDDLIST(aRdds);
			return retval;
		}

		/// <summary>Gets the filepath of the currently executed assembly.</summary>
		/// <returns>The path of the assembly module</returns>
		public static string ModuleName(bool lFull) {
			string retval = ExecName(lFull);
			return retval;
		}

		/// <summary>Implements the DBFLEDIT functionality (see VO docs for details)</summary>
		public static __Array __DBFLEDIT(__Array aStruct, __Array aNames, __Array aMatch) {
			__Array retval;
			FieldNameHolder locals = new FieldNameHolder();
			locals.cName = "";
			// With no names given, the structure array is returned as is.
			if (Empty((__Usual)aNames))
			{
				retval = aStruct;
			}
			else
			{
				__Array aResult;
				Codeblock bSeekNames;
				uint i;
				uint nLenNames;
				uint nPos;
				bool lMatch;
				lMatch = !Empty((__Usual)aMatch);
				aResult = new __Array(new __Usual[0]);
				nLenNames = Len(aNames);
				for (i = 1u; i <= nLenNames; i++)
				{
					// Names are trimmed, any "alias->" prefix is dropped, and they are upper-cased
					// before the lookup.
					AAdd(aResult, (__Usual)GetFieldNameWithoutAlias(AllTrim((string)aNames.__GetElement((int)(i - 1u)))));
				}
				aNames = aResult;
				aResult = new __Array(new __Usual[0]);
				bSeekNames = new FieldNameBlock(locals);
				for (i = 1u; i <= nLenNames; i++)
				{
					locals.cName = (string)aNames.__GetElement((int)(i - 1u));
					nPos = AScan(new __Usual[]
					{
						(__Usual) aStruct,
						(__Usual) bSeekNames
					});
					if (nPos != 0)
					{
						if (lMatch)
						{
							// When match data are supplied, a field is kept only if its type
							// (element 2) equals the type at the same index in aMatch.
							if (aMatch.__GetElement(new int[] { (int)(i - 1u), 1 }) == aStruct.__GetElement(new int[] { (int)(nPos - 1u), 1 }))
							{
								AAdd(aResult, aStruct.__GetElement((int)(nPos - 1u)));
							}
						}
						else
						{
							AAdd(aResult, aStruct.__GetElement((int)(nPos - 1u)));
						}
					}
				}
				retval = aResult;
			}
			return retval;
		}

		/// <summary>Retrieve the high-order word of a word value Win32-style</summary>
		public static ushort HiWord(uint dwValue) {
			ushort retval = (ushort) (dwValue >> 16);
			return retval;
		}

		internal static string GetFieldNameWithoutAlias(string cName) {
			// At returns 0 when there is no ">", so the substring then starts at 1 and the whole
			// name is kept.
			string retval = Trim(Upper(SubStr(new __Usual[]
			{
				(__Usual) cName,
				(__Usual) (Functions.At(">", cName) + 1u)
			})));
			return retval;
		}

		/// <summary>Convert a date to a string with YYYYMMDD format.</summary>
		/// <returns>Returns the eight-character YYYYMMDD format of the date d</returns>
		/// <remarks>This function is useful for building index keys and converting dates to a common character format, regardless of the program's date format.</remarks>
		public static string DToS(__VODate d) {
			string retval;
			string cResult = "";
			// The empty date (0) gives eight blanks, so keys keep a fixed width.
			if (d == new __VODate(0L))
			{
				cResult = ("        ");
			}
			else
			{
				cResult = (d.ToDateTime().ToString("yyyyMMdd"));
			}
			retval = cResult;
			return retval;
		}

		/// <summary>Retrieve or set information about an order.</summary>
		/// <param name="nOrdinal">Ordinal identifying item to return specific order information about. (see DbOrderInfo for details)</param>
		/// <param name="cBagName">Name of the Order Bag containing uOrder.</param>
		/// <param name="uOrder">Order indentifier. Either an order name or number depending on nOrdinal.</param>
		/// <param name="retval">Value set or returned depending on nOrdinal.</param>
		/// <returns>Returns the result of the RDD's OrderInfo, or False when there is no RDD.</returns>
		public static bool VODBOrderInfo(uint nOrdinal, string cBagName, __Usual uOrder, ref __Usual retval) {
			bool bSupported = false;
			RDDBase oRdd = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBORDERINFO");
			if( (object)oRdd != null ){
				DBORDERINFO pInfo = new DBORDERINFO();
				// SET UP DBORDER_INFO STRUCTURE
				// Result as object reference
				pInfo.itmResult = __Usual.ToObject(retval);
				// Order as object reference
				pInfo.itmOrder = __Usual.ToObject(uOrder);
				// BagName set only if passed in the first place
				if (!String.IsNullOrEmpty(cBagName))
				{
					pInfo.sBagName = cBagName;
				}
				// GO!
				lock (oRdd)
				{
					bSupported = oRdd.OrderInfo((DBOrderInfo) nOrdinal, pInfo);
					retval = new __Usual(pInfo.itmResult);
				}
				// For ordinal 24 a numeric result from the RDD is mapped to a different code;
				// values not listed in the switch pass through unchanged.
				if( nOrdinal == 24u ){
					if (IsNumeric(retval))
					{
						switch ((int) retval)
						{
							case 9:
								retval = (__Usual) 1;
								break;
							case 14:
								retval = (__Usual) 3;
								break;
							case 16:
								retval = (__Usual) 2;
								break;
							case 3:
								retval = (__Usual) 8;
								break;
							case 18:
								retval = (__Usual) 7;
								break;
							case 99998:
								retval = (__Usual) 9;
								break;
							case 99999:
								retval = (__Usual) 5;
								break;
						}
					}
				}
			}
			return bSupported;
		}

		/// <summary>convert a DWORD to a 4-byte binary string.</summary>
		/// <returns>A 4-byte binary string.</returns>
		public static string DW2Bin(uint n) {
			string retval = L2Bin((int) n);
			return retval;
		}

		internal static Codeblock __ErrorBlockNoWarning() {
			if (currentErrorBlock == null)
			{
				currentErrorBlock = new DefErrorBlock2();
			}
			Codeblock block = currentErrorBlock;
			return block;
		}

		internal static Codeblock __ErrorBlockNoWarning(Codeblock cbNew) {
			// Reads the old block through ErrorBlock(), which creates the default block if none is
			// set yet.
			Codeblock retval = ErrorBlock();
			currentErrorBlock = cbNew;
			return retval;
		}

		/// <summary>Determine the type of a specified expression.</summary>
		/// <param name="u">Expression.</param>
		/// <returns>Returns a string indicating the type of the value.</returns>
		public static string ValType(__Usual u) {
			string retval = u.ValType;
			return retval;
		}

		public static __Array __TargetFields(string cAlias, __Array aNames, ref _JOINLIST pJoinList) {
			__Array retval;
			NameHolder locals = new NameHolder();
			locals.cName = "";
			__Array aSelect;
			__Array aWork = DBStruct();
			aSelect = new __Array(new __Usual[0]);
			uint nFieldCount, i, nSrcSel;
			__Array adJoinFields = new __Array(new __Usual[0]);
			// With no names given, every field of the current area is selected and its name is
			// recorded for the target lookup below.
			if (Empty((__Usual)aNames))
			{
				aNames = new __Array(new __Usual[0]);
				nFieldCount = Functions.FCount();
				nSrcSel = Functions.VODBGetSelect();
				for (i = 1u; i <= nFieldCount; i++)
				{
					locals.cName = (string)aWork.__GetElement(new int[] { (int)(i - 1u), 0 });
					AAdd(adJoinFields, (__Usual)new __Array(new __Usual[]
					{
						(__Usual) nSrcSel,
						(__Usual) Functions.FieldPos(locals.cName)
					}));
					AAdd(aSelect, aWork.__GetElement((int)(i - 1u)));
					AAdd(aNames, (__Usual)locals.cName);
				}
			}
			else
			{
				nFieldCount = Len(aNames);
				__Array aUpper;
				aUpper = new __Array(new __Usual[0]);
				for (i = 1u; i <= nFieldCount; i++)
				{
					AAdd(aUpper, (__Usual)AllTrim(Upper((string)aNames.__GetElement((int)(i - 1u)))));
				}
				aNames = aUpper;
				nFieldCount = Functions.FCount();
				nSrcSel = Functions.VODBGetSelect();
				for (i = 1u; i <= nFieldCount; i++)
				{
					locals.cName = (string)aWork.__GetElement(new int[] { (int)(i - 1u), 0 });
					if (AScan(new __Usual[]
					{
						(__Usual) aNames,
						(__Usual)(Codeblock) new NameBlock(locals)
					}) != 0)
					{
						AAdd(adJoinFields, (__Usual)new __Array(new __Usual[]
						{
							(__Usual) nSrcSel,
							(__Usual) Functions.FieldPos(locals.cName)
						}));
						AAdd(aSelect, aWork.__GetElement((int)(i - 1u)));
					}
				}
			}
			// From here the target area (cAlias) is selected, and further matches come from its
			// structure.
			nSrcSel = Select(new __Usual[]
			{
				(__Usual) cAlias
			});
			aWork = DBStruct();
			nFieldCount = Len(aNames);
			for (i = 1u; i <= nFieldCount; i++)
			{
				string text = (string)aNames.__GetElement((int)(i - 1u));
				if (InStr("->", text))
				{
					locals.cName = SubStr(new __Usual[]
					{
						aNames.__GetElement((int)(i - 1u)),
						(__Usual) (Functions.At(">", text) + 1u)
					});
				}
				else
				{
					locals.cName = text;
				}
				uint nNamePos;
				// field exists in the target and is not yet selected
				if ((nNamePos = AScan(new __Usual[]
				{
					(__Usual) aWork,
					(__Usual)(Codeblock) new ElementNameBlock(locals)
				})) != 0 && AScan(new __Usual[]
				{
					(__Usual) aSelect,
					(__Usual)(Codeblock) new ArrayNameBlock(locals)
				}) == 0)
				{
					AAdd(adJoinFields, (__Usual)new __Array(new __Usual[]
					{
						(__Usual) nSrcSel,
						(__Usual) Functions.FieldPos(locals.cName)
					}));
					AAdd(aSelect, aWork.__GetElement((int)nNamePos - 1));
				}
				else
				{
					continue;
				}
			}
			nFieldCount = ALen(aSelect);
			pJoinList = new _JOINLIST((int)nFieldCount);
			for (i = 1u; i <= nFieldCount; i++)
			{
				pJoinList.jfldInfo[(int)i - 1].uiSrcSel = (uint)adJoinFields.__GetElement(new int[] { (int)i - 1, 0 });
				// Field positions are stored 0-based, one less than FieldPos returns.
				pJoinList.jfldInfo[(int)i - 1].uiSrcPos = (uint)(adJoinFields.__GetElement(new int[] { (int)i - 1, 1 }) - (__Usual)1);
			}
			retval = aSelect;
			return retval;
		}

		/// <summary>Create a unique alias.</summary>
		/// <returns>Returns an alias based on the file name that is not in use by any open workarea.</returns>
		public static string __UniqueAlias(string cDbfName) {
			string retval;
			string cAlias = "";
			cAlias = Upper(Path.GetFileNameWithoutExtension(cDbfName));
			uint nDigit = 1u;
			uint nSelect = Select(new __Usual[]
			{
				(__Usual) cAlias
			});
			while (true)
			{
				// Select returns 0 when no work area uses the alias; until then a counter digit is
				// appended and tried.
				if (nSelect == 0)
				{
					break;
				}
				if (Len(cAlias) < 9)
				{
					// Each try appends the new digit to the alias from the previous try, so digits
					// pile up, e.g. ABC, ABC1, ABC12.
					cAlias += AllTrim(Str(new __Usual[]
					{
						(__Usual) (int) nDigit
					}));
				}
				else
				{
					// Aliases of 9 or more characters are cut to 8 characters before the digit is
					// added.
					cAlias = SubStr(new __Usual[]
					{
						(__Usual) cAlias,
						(__Usual) 1,
						(__Usual) 8
					}) + AllTrim(Str(new __Usual[]
					{
						(__Usual) (int) nDigit
					}));
				}
				nDigit++;
				nSelect = Select(new __Usual[]
				{
					(__Usual) cAlias
				});
			}
			retval = cAlias;
			return retval;
		}

		/// <summary>Determines if a usual holds an instance of a specified class.</summary>
		public static bool IsInstanceOfUsual(__Usual o, string cName) {
			bool retval = IsInstanceOf(__Usual.ToObject(o), cName);
			return retval;
		}

		/// <summary>Create a new list of field names from a DBStruct array.</summary>
		/// <param name="aStru">A structure array as returned by DBStruct().</param>
		/// <returns>The field names list.</returns>
		public static _FIELDNAMES _allocFieldNames(__Array aStru) {
			_FIELDNAMES retval = new _FIELDNAMES(aStru, true);
			return retval;
		}

		/// <summary>Return the year of a date as a number.</summary>
		/// <param name="d">Date expression to return the year from.</param>
		/// <returns>Returns the year of d.</returns>
		public static uint Year(__VODate d) {
			uint retval = (uint) d.Year;
			return retval;
		}

		/// <summary>Releases a field names list; nothing needs to be done.</summary>
		/// <param name="fldNames">A list of field names.</param>
		public static void _freeFieldNames(_FIELDNAMES fldNames) {
		}

		/// <summary>Creates a structure-extended table that describes the fields of the current table.</summary>
		/// <param name="cFile">The Path and/or Name of the new table to be created.</param>
		/// <returns>The result of the last append, or False when an error occurred.</returns>
		public static bool DBCopyXStruct(string cFile) {
			bool retval;
			uint nWA = 0;
			bool lAppended = false;
			// Installs a temporary error block and keeps the old one so it can be put back at the
			// end of the method, whether or not an error occurred.
			__Usual uErrorBlock = (__Usual)__ErrorBlockNoWarning((Codeblock) new BreakBlock1());
			try
			{
				Vulcan.Internal.CompilerServices.EnterBeginSequence();
				try
				{
					if (!Used())
					{
						object oError = __Usual.ToObject(NoTableError());
						if (!(oError is Exception))
						{
							oError = new VulcanWrappedException(oError);
						}
						throw (Exception)oError;
					}
					__Array aStruct = DBStruct();
					uint i, nFieldCount = Len(aStruct);
					// Remembers the work area selected before _DBCreate, so it can be restored
					// after the new table has been filled.
					VODBSelect(0u, ref nWA);
					_DBCreate(new __Usual[]
					{
						(__Usual) cFile
					});
					for (i = 1u; i <= nFieldCount; i++)
					{
						// Character fields longer than 255 store the length split in two: the high
						// byte goes into the decimals column and the low byte into the length
						// column, e.g. 300 becomes dec 1, len 44.
						if (aStruct.__GetElement(new int[] { (int)(i - 1u), 1 }) == (__Usual)"C" && aStruct.__GetElement(new int[] { (int)(i - 1u), 2 }) > (__Usual)255)
						{
							aStruct.__SetElement((__Usual) (short) (aStruct.__GetElement(new int[] { (int)(i - 1u), 2 }) / (__Usual) 256), new int[] { (int)(i - 1u), 3 });
							aStruct.__SetElement(aStruct.__GetElement(new int[] { (int)(i - 1u), 2 }) % (__Usual) 256, new int[] { (int)(i - 1u), 2 });
						}
						lAppended = DBAppend();
						__FieldSet("field_name", aStruct.__GetElement(new int[] { (int)(i - 1u), 0 }));
						__FieldSet("field_type", aStruct.__GetElement(new int[] { (int)(i - 1u), 1 }));
						__FieldSet("field_len", aStruct.__GetElement(new int[] { (int)(i - 1u), 2 }));
						__FieldSet("field_dec", aStruct.__GetElement(new int[] { (int)(i - 1u), 3 }));
					}
					// Set the database to state before opening
					if (VODBGetSelect() != nWA)
					{
						DBCloseArea();
						VODBSetSelect((int) nWA);
					}
				}
				finally
				{
					Vulcan.Internal.CompilerServices.ExitBeginSequence();
				}
			}
			catch (Exception ex)
			{
				// Unwraps non-Exception throws and VulcanWrappedException, and wraps plain
				// exceptions as Error, so the error block always receives an Error tagged with
				// this function name.
				object oCaught = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
				if (oCaught is VulcanWrappedException)
				{
					oCaught = ((VulcanWrappedException)oCaught).value;
				}
				else if (!(oCaught is Error) && oCaught is Exception)
				{
					oCaught = Error._WrapRawException((Exception)oCaught);
				}
				__Usual uError = new __Usual(oCaught);
				((Error)__Usual.ToObject(uError)).FuncSym = new __Symbol("DBCOPYXSTRUCT");
				Eval(uErrorBlock, new __Usual[] { uError });
				lAppended = false;
			}
			// The caller's error block is restored on both the success path and the error path.
			__ErrorBlockNoWarning((Codeblock)uErrorBlock);
			retval = lAppended;
			return retval;
		}

		/// <summary>Extract the fractional part of a numeric expression.</summary>
		/// <param name="n">The value to find fractional part for</param>
		/// <returns>Returns the fractional part of n.</returns>
		public static __VOFloat Frac(__VOFloat n) {
			__VOFloat retval = (__VOFloat) ((__Usual) n - Integer((__Usual) n));
			return retval;
		}

		/// <summary>Implementation of IsMethod() for a __Usual value</summary>
		public static bool IsMethodUsual(__Usual u, string cName) {
			bool f = UsualType(u) == 6u && IsMethod(__Usual.ToObject(u), cName);
			return f;
		}

		/// <summary>Determine if the characters in a memo at a given position form a line break.</summary>
		/// <remarks>We only support plain CRLF's, not lonesome CR or LF codes.</remarks>
		internal static bool IsMemoLineBreak(string cMemo, int nPos, ref int nCrLf) {
			nCrLf = 0;
			bool lSkipChar;
			// Looks one character ahead, so a lone CR or a CR as the last character is never taken
			// as a break; nCrLf stays 0 then.
			if (nPos + 1 < cMemo.Length && cMemo[nPos + 1] == '\n')
			{
				switch ((int) cMemo[nPos])
				{
					case '\r':
						nCrLf = 0xD0A;
						break;
					case 141:
						nCrLf = 0x8D0A;
						break;
				}
			}
			lSkipChar = nCrLf != 0;
			return lSkipChar;
		}

		/// <summary>Compute the next tab position.</summary>
		internal static int NextTabPosition(int nPos, int nTabSize) {
			// Rounds up to the next multiple of nTabSize; a position already on a stop still
			// advances a full tab, e.g. 8 with size 4 gives 12.
			int nTabPos = nPos + nTabSize - nPos % nTabSize;
			return nTabPos;
		}

		/// <summary>Peek ahead into memo to ascertain exact character length of a line of text.</summary>
		internal static int MemoLineLength(string cMemo, int nStart, int nLineLen, int nTabSize, bool lWrap) {
			int retval;
			int ch;
			int i;
			int nLength;
			int nLastWord = 0;
			int nCol = 0;
			int nCrLf = 0;
			nLength = cMemo.Length;
			i = nStart;
			bool lFind = true;
			// The loop runs one column past nLineLen so that overflow can be detected below and
			// the line cut back.
			while (lFind && i < nLength && nCol <= nLineLen)
			{
				ch = cMemo[i];
				if (ch == '\t')
				{
					nLastWord = i;
					nCol = Functions.NextTabPosition(nCol, nTabSize);
				}
				else if (ch == ' ')
				{
					nLastWord = i;
					nCol++;
				}
				else if (IsMemoLineBreak(cMemo, i, ref nCrLf))
				{
					// A CR+LF pair always ends the line; the 141+LF pair (0x8D0A) ends it only
					// when wrapping is off, otherwise it is read over as a soft break.
					if (nCrLf == 0xD0A)
					{
						lFind = false;
					}
					else if (lWrap == false)
					{
						lFind = false;
					}
					// Steps past the second character of the pair; together with the i++ below the
					// whole pair is consumed and counted in the line length.
					i++;
				}
				else
				{
					nCol++;
				}
				i++;
			}
			// On overflow with wrapping, the line ends just after the last blank or tab; with no
			// earlier break, or without wrapping, the character that overflowed is dropped.
			if (nCol > nLineLen)
			{
				if (lWrap)
				{
					// nLastWord 0 also covers a blank at index 0, which is treated as no break
					// found.
					if (nLastWord > 0)
					{
						i = nLastWord + 1;
					}
					else
					{
						i--;
					}
				}
				else
				{
					i--;
				}
			}
			retval = i - nStart;
			return retval;
		}

		/// <summary>Retreives the array with the names of the object's instance variables.</summary>
		/// <param name="o">The object of which you want to retrieve the instance variables.</param>
		/// <returns>The __Array with the instance variable names.</returns>
		public static __Array IVarList(object o) {
			__Array retval = _IVarList(o.GetType());
			return retval;
		}

		/// <summary>Extract the desired line from memo.</summary>
		/// <param name="dOffset">Offset into memo of next line to be retrieved. dOffset will be updated.</param>
		/// <returns>The line padded to nLineLen characters, or null when lJustCheck is set.</returns>
		internal static string MemoLineExtract(string cMemo, uint nLineNum, int nLineLen, int nTabSize, bool lWrap, bool lJustCheck, ref uint dOffset) {
			string cLine;
			StringBuilder pLineBuff = null;
			int nCount, cch, nPosIn, nPosOut = 0, nCr = 0;
			if (!lJustCheck)
			{
				pLineBuff = new StringBuilder(nLineLen);
			}
			// Line number 0, or a width outside 1..254, yields nothing but padding (or null when
			// lJustCheck is set).
			if (nLineNum != 0 && nLineLen > 0 && nLineLen <= 254)
			{
				// A tab is never wider than the line, so one tab cannot jump past the end of the
				// output.
				if (nTabSize > nLineLen)
				{
					nTabSize = nLineLen;
				}
				nPosIn = (int) dOffset;
				// Line numbers are 1-based; after the decrement nLineNum is the count of whole
				// lines to skip before the wanted one.
				nLineNum--;
				// nCount starts at 1 so the skip loop runs; a later 0 means the memo ran out
				// before the requested line, and then nothing is copied and the result is all
				// blanks.
				nCount = 1;
				while (nLineNum != 0 && nCount != 0)
				{
					nCount = Functions.MemoLineLength(cMemo, nPosIn, nLineLen, nTabSize, lWrap);
					nPosIn += nCount;
					dOffset += (uint) nCount;
					nLineNum--;
				}
				if (nLineNum == 0 && nCount != 0)
				{
					nCount = Functions.MemoLineLength(cMemo, nPosIn, nLineLen, nTabSize, lWrap);
					// transfer the characters to the output line buffer
					int i = 0;
					nPosOut = 0;
					// Both limits are needed: nCount counts input characters including CRLF pairs,
					// while nPosOut counts output columns, which tabs can push ahead of the input.
					while (i < nCount && nPosOut < nLineLen)
					{
						// A line break takes two input characters but no output column, so i moves
						// by 2 and nPosOut stays unchanged.
						if (IsMemoLineBreak(cMemo, i + nPosIn, ref nCr))
						{
							// skip over carriage-return-linefeed
							i += 2;
						}
						else
						{
							cch = cMemo[i + nPosIn];
							switch (cch)
							{
								case '\t':
								{
									int nTabPos;
									// Tabs expand to spaces up to the next stop; with nTabSize 4,
									// a tab at column 6 adds 2 spaces and moves to column 8.
									nTabPos = Functions.NextTabPosition(nPosOut, nTabSize);
									if (!lJustCheck)
									{
										pLineBuff.Append(' ', nTabPos - nPosOut);
									}
									nPosOut = nTabPos;
									i++;
									break;
								}
								default:
								{
									if (!lJustCheck)
									{
										pLineBuff.Append((char) cch);
									}
									i++;
									nPosOut++;
									break;
								}
							}
						}
					}
				}
			}
			if (lJustCheck)
			{
				cLine = null;
			}
			else
			{
				// Shorter lines are right-padded with blanks, so the caller always gets at least
				// nLineLen characters.
				if (pLineBuff.Length < nLineLen)
				{
					pLineBuff.Append(' ', nLineLen - pLineBuff.Length);
				}
				cLine = pLineBuff.ToString();
			}
			return cLine;
		}

		internal static void ResetConsoleColor(object o, EventArgs args) {
			Console.ResetColor();
		}

		/// <summary>Return a line of text stored in a memo field.</summary>
		/// <param name="cMemo">The memo to search into</param>
		/// <param name="nLineNum">Desired line number, 1 when NIL</param>
		/// <returns>The trimmed line.</returns>
		public static string MLine(__Usual cMemo, __Usual nLineNum) {
			string retval;
			uint nIndex = 0;
			retval = MLine(cMemo, nLineNum, nIndex);
			return retval;
		}

		/// <summary>Return a line of text stored in a memo field.</summary>
		/// <param name="cMemo">The memo to search into</param>
		/// <param name="nLineNum">Desired line number, 1 when NIL</param>
		/// <param name="nIndex">Offset into the memo to start from.</param>
		/// <returns>The trimmed line, or an empty string when nIndex is past the end of the memo.</returns>
		public static string MLine(__Usual cMemo, __Usual nLineNum, uint nIndex) {
			string retval;
			string cText = "";
			string cResult = "";
			uint nLine;
			if (cMemo.IsString)
			{
				cText = (string)cMemo;
			}
			else
			{
				throw Error.DataTypeError("MLine", "cMemo", 1u, new __Array(new __Usual[] { cMemo }));
			}
			// A NIL line number means line 1; any other non-numeric value raises a data type
			// error.
			if (nLineNum == __Usual._NIL)
			{
				nLine = 1;
			}
			else if (nLineNum.IsNumeric)
			{
				nLine = (uint) nLineNum;
			}
			else
			{
				throw Error.DataTypeError("MLine", "nLineNum", 2u, new __Array(new __Usual[] { nLineNum }));
			}
			// An offset at or past the end of the text returns an empty string without scanning.
			if (nIndex < (uint) cText.Length)
			{
				// Lines are extracted at 79 (0x4F) columns with tab size 4 and word wrap, then
				// trimmed.
				cResult = Trim(Functions.MemoLineExtract(cText, nLine, 0x4F, 4, true, false, ref nIndex));
			}
			else
			{
				cResult = ("");
			}
			retval = cResult;
			return retval;
		}

		/// <summary>Return a line of text stored in a memo field.</summary>
		/// <param name="cMemo">The memo to search into</param>
		/// <param name="nLineNum">Desired line number, 1 when NIL</param>
		/// <param name="nIndex">Offset into the memo to start from; set to the length of the returned line.</param>
		/// <returns>The trimmed line, or an empty string when nIndex is past the end of the memo.</returns>
		public static string MLine(__Usual cMemo, __Usual nLineNum, ref uint nIndex) {
			string retval;
			string cText = "";
			string cResult = "";
			uint nLine;
			if (cMemo.IsString)
			{
				cText = (string)cMemo;
			}
			else
			{
				throw Error.DataTypeError("MLine", "cMemo", 1u, new __Array(new __Usual[] { cMemo }));
			}
			if (nLineNum == __Usual._NIL)
			{
				nLine = 1;
			}
			else if (nLineNum.IsNumeric)
			{
				nLine = (uint) nLineNum;
			}
			else
			{
				throw Error.DataTypeError("MLine", "nLineNum", 2u, new __Array(new __Usual[] { nLineNum }));
			}
			if (nIndex < (uint) cText.Length)
			{
				cResult = Trim(Functions.MemoLineExtract(cText, nLine, 0x4F, 4, true, false, ref nIndex));
			}
			else
			{
				cResult = ("");
			}
			// After the call nIndex holds the length of the trimmed result, not an offset into the
			// memo.
			nIndex = (uint) cResult.Length;
			retval = cResult;
			return retval;
		}

		/// <summary>Retrieves the specified line from a memo.</summary>
		/// <param name="cMemo">A memo field or a character expression.</param>
		/// <param name="nLineNum">The line to retrieve.</param>
		/// <param name="nIndex">Reset to 0, then set to the offset of the retrieved line.</param>
		/// <returns>The line padded to 79 characters.</returns>
		public static string MLine3(string cMemo, uint nLineNum, ref uint nIndex) {
			// The offset is always reset, so the search starts at the beginning of the memo and
			// the caller's value is ignored.
			nIndex = 0;
			string retval = Functions.MemoLineExtract(cMemo, nLineNum, 0x4F, 4, true, false, ref nIndex);
			return retval;
		}
	}
}
