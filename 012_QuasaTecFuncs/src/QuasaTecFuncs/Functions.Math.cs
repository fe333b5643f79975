/*
 * Collects static helpers of the Functions class for an xBase-style runtime: numeric helpers
 * (absolute values, rounding up, modulo, trigonometry, byte and word packing and swapping), string
 * helpers (padding, reverse search, number parsing, memo line-break translation), lookups in
 * two-column arrays, and thin wrappers over work-area, order and error functions of the database
 * layer. Most members take or return __Usual values and pass them on to other Functions members
 * such as OrdCreate, VODBOrderInfo, Str3 or DefError. Members marked with ClipperCallingConvention
 * take a params array and copy its leading items into named locals, so parameters the caller
 * leaves out keep their default value. Val and FormatFixed each build a shared object on first use
 * (_ValRegex and usNumberFormat) and reuse it on later calls.
 */
namespace QuasaTecFuncs
{
	using global::System;
	using global::System.Diagnostics;
	using global::System.Globalization;
	using global::System.Text;
	using global::System.Text.RegularExpressions;
	using global::Vulcan;
	using global::Vulcan.Runtime;

	public sealed partial class Functions
	{
		/// <summary>
		/// Scans the table row by row and returns column 2 of the first row whose column 1 matches
		/// uValue, or the default __Usual when no row matches. Without soft seek a row matches when
		/// its key inexactly equals uValue. With soft seek it matches when its key is greater than
		/// or equal to uValue, so a table sorted by key yields the next-higher entry. Example: rows
		/// {1,"a"},{5,"b"}, uValue 3, soft seek: 1 &gt;= 3 fails and 5 &gt;= 3 holds, so "b" is
		/// returned.
		/// </summary>
		public static __Usual ATranslate(__Array aLookupTable, __Usual uValue, System.Boolean lSoftSeek)
		{
			__Usual uRetValue = default(__Usual);
			__Usual sResult;
			Int32 nPos;
			Int32 nElements;
			if (!IsArray(aLookupTable))
			{
				throw new Error(1u, "aLookupTable", QuasaTecFuncs.SR.GetString("ATranslate1"));
			}
			// Only the first element is checked for being an array; later rows are read as
			// two-column rows without a check.
			if (!IsArray(aLookupTable.__GetElement(0)))
			{
				throw new Error(1u, "aLookupTable", QuasaTecFuncs.SR.GetString("ATranslate1"));
			}
			nElements = aLookupTable.Count;
			if (!lSoftSeek)
			{
				nPos = 1;
				while (true)
				{
					if (!(nPos <= nElements))
					{
						break;
					}
					// nPos counts from 1, while __GetElement takes zero-based indexes, hence nPos
					// - 1 for the row and 0 or 1 for the column.
					if (__Usual.__InexactEquals(aLookupTable.__GetElement(new Int32[] { nPos - 1, 0 }), uValue))
					{
						uRetValue = aLookupTable.__GetElement(new Int32[] { nPos - 1, 1 });
						break;
					}
					nPos++;
				}
			}
			else
			{
				nPos = 1;
				while (true)
				{
					if (!(nPos <= nElements))
					{
						break;
					}
					if (aLookupTable.__GetElement(new Int32[] { nPos - 1, 0 }) >= uValue)
					{
						uRetValue = aLookupTable.__GetElement(new Int32[] { nPos - 1, 1 });
						break;
					}
					nPos++;
				}
			}
			sResult = uRetValue;
			return sResult;
		}
		public static UInt32 Len(__Array a)
		{
			UInt32 iLength;
			iLength = (UInt32)(a.Count);
			return iLength;
		}
		/// <summary>
		/// Arrays give their element count and strings their character count; every other type
		/// raises a data type error rather than returning 0.
		/// </summary>
		public static UInt32 Len(__Usual uValue)
		{
			UInt32 iLength;
			if (uValue.IsArray)
			{
				iLength = (UInt32)((__Array)uValue).Count;
			}
			else if (uValue.IsString)
			{
				iLength = (UInt32)((String)uValue).Length;
			}
			else
			{
				throw Error.DataTypeError("QUASATECFUNCS.FUNCTIONS:LEN", nameof(uValue), 1u, new __Array(new __Usual[] { uValue }));
			}
			return iLength;
		}
		/// <summary>
		/// A null string gives 0 here instead of throwing.
		/// </summary>
		public static UInt32 Len(String s)
		{
			UInt32 sResult;
			UInt32 nLen = 0;
			if (!String.IsNullOrEmpty(s))
			{
				nLen = (UInt32)s.Length;
			}
			sResult = nLen;
			return sResult;
		}
		public static System.String _AsString(__Usual u)
		{
			System.String sz;
			sz = AsString(u);
			return sz;
		}
		public static System.Boolean Between(__Usual Value, __Usual Min, __Usual Max)
		{
			// Both ends are inclusive and the __Usual comparison operators do the work, so
			// Between(5, 1, 5) is true.
			System.Boolean lResult = (Value >= Min && Value <= Max);
			return lResult;
		}
		/// <summary>
		/// Returns the 1-based position of the last ordinal (case-sensitive) occurrence of cSearch
		/// in cTarget. LastIndexOf gives -1 when nothing is found, so the +1 turns that into 0.
		/// Example: "b" in "abcb" has index 3, so 4 is returned. An empty or null cSearch returns 0
		/// without touching cTarget.
		/// </summary>
		public static UInt32 RAt(System.String cSearch, System.String cTarget)
		{
			UInt32 nPos = 0;
			if (!String.IsNullOrEmpty(cSearch))
			{
				nPos = (UInt32)((cTarget.LastIndexOf(cSearch, StringComparison.Ordinal)) + 1);
			}
			return nPos;
		}
		public static System.String __Str3(__VOFloat nNumber, UInt32 nLength, UInt32 nDecimals)
		{
			System.String sResult;
			System.Boolean lChangeSep;
			UInt32 nOldSep = 0;
			lChangeSep = false;
			sResult = "";
			// The decimal separator is switched to a period only around the Str3 call and then set
			// back, so the text always uses a period whatever the global setting is.
			if ((SetDecimalSep() != '.'))
			{
				lChangeSep = true;
				nOldSep = SetDecimalSep('.');
			}
			sResult = Str3(nNumber, nLength, nDecimals);
			if (lChangeSep)
			{
				SetDecimalSep(nOldSep);
			}
			return sResult;
		}
		public static UInt32 RAtLine2(System.String cSearch, System.String cTarget)
		{
			UInt32 nPos;
			nPos = RAtLine(cSearch, cTarget);
			return nPos;
		}
		/// <summary>
		/// A numeric uOrder is replaced with the value VODBOrderInfo returns for info code 5 before
		/// the call to OrdDestroy. A non-numeric order is passed on unchanged, together with the
		/// order bag.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "uOrder", "cOrdBag" })]
		public static System.Boolean DBDeleteOrder(params __Usual[] args)
		{
			System.Boolean lResult;
			__Usual uOrder = default(__Usual), cOrdBag = default(__Usual);
			if (args != null && args.Length > 0)
			{
				uOrder = args[0];
				if (args.Length > 1)
				{
					cOrdBag = args[1];
				}
			}
			__Usual nOrder;
			System.Boolean lRetCode = true;
			if (IsNumeric(uOrder))
			{
				nOrder = __Usual._NIL;
				lRetCode = VODBOrderInfo(5u, "", uOrder, ref nOrder);
				uOrder = nOrder;
			}
			lResult = OrdDestroy(uOrder, cOrdBag);
			return lResult;
		}
		public static System.String ErrString(UInt32 uiMsg)
		{
			System.String cRetValue;
			System.String cMessage;
			cMessage = "";
			// Message numbers above 59 map to the unknown-message key. Example: 12 builds the key
			// "RT_MSG_ERR_12", which is then looked up in the string resources.
			if ((Int32)uiMsg > 59)
			{
				cMessage = "RT_MSG_ERR_UNKNOWN";
			}
			else
			{
				cMessage = "RT_MSG_ERR_" + uiMsg.ToString();
			}
			cRetValue = QuasaTecFuncs.SR.GetString(cMessage);
			return cRetValue;
		}
		public static __Usual _GetStringDXAX(VOStringResources resid)
		{
			__Usual uRetVal;
			// The resource id is cast to its UInt32 value and resolved through __CavoStr.
			uRetVal = __CavoStr((UInt32)resid);
			return uRetVal;
		}
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "sAlias" })]
		public static UInt32 DBSymSelect(params __Usual[] args)
		{
			UInt32 nOldWorkArea;
			__Usual alias = default(__Usual);
			if (args != null && args.Length > 0)
			{
				alias = args[0];
			}
			// With no alias argument the alias falls back to Alias0Sym() before it is converted to
			// a symbol and selected.
			Default(ref alias, Alias0Sym());
			nOldWorkArea = VODBSymSelect((__Symbol)alias);
			return nOldWorkArea;
		}
		public static __VOFloat FClone(__VOFloat f)
		{
			__VOFloat n;
			n = f;
			return n;
		}
		public static Int32 AbsLong(Int32 n)
		{
			Int32 nAbs;
			nAbs = Math.Abs(n);
			return nAbs;
		}
		/// <summary>
		/// This overload and the ones below only convert the length to Int32 and supply a default
		/// fill string of one space, so they all go through the four-argument PadR.
		/// </summary>
		public static System.String PadR(System.Object uValue, System.Int32 nLength)
		{
			System.String sResult;
			sResult = PadR(uValue, nLength, " ");
			return sResult;
		}
		public static System.String PadR(System.Object uValue, UInt32 nLength)
		{
			System.String sResult;
			sResult = PadR(uValue, (Int32)nLength, " ");
			return sResult;
		}
		public static System.String PadR(System.Object uValue, __Usual nLength)
		{
			System.String sResult;
			sResult = PadR(uValue, (Int32)nLength, " ");
			return sResult;
		}
		/// <summary>
		/// Formats the value as text and then either pads it on the right to nLength or cuts it
		/// down to nLength. A __VOFloat is formatted with FloatDefaultStr at State.Digits and its
		/// leading blanks are trimmed; any other object uses ToString(). Example: PadR("abc", 5,
		/// "*-") gives "abc**", and PadR("abcdef", 3) gives "abc".
		/// </summary>
		public static System.String PadR(System.Object uValue, System.Int32 nLength, System.String cFillStr)
		{
			System.String sz;
			System.String cResult;
			// Only the first character of cFillStr is used as the pad character; a null or empty
			// fill string becomes a space.
			if (String.IsNullOrEmpty(cFillStr))
			{
				cFillStr = " ";
			}
			cResult = "";
			if (uValue.GetType() == typeof(__VOFloat))
			{
				cResult = FloatDefaultStr((__VOFloat)uValue, State.Digits).TrimStart(trimBlanks);
			}
			else
			{
				cResult = uValue.ToString();
			}
			sz = (cResult.Length <= nLength) ? cResult.PadRight(nLength, cFillStr[0]) : cResult.Remove(nLength);
			return sz;
		}
		public static System.String PadR(System.Object uValue, UInt32 nLength, System.String cFillStr)
		{
			System.String sResult;
			sResult = PadR(uValue, (Int32)nLength, cFillStr);
			return sResult;
		}
		public static System.String PadR(System.Object uValue, __Usual nLength, System.String cFillStr)
		{
			System.String sResult;
			sResult = PadR(uValue, (Int32)nLength, cFillStr);
			return sResult;
		}
		public static __VOFloat FloatFormat(__VOFloat f, Int32 iLen, Int32 iDec)
		{
			// A negative iDec keeps the float's current number of decimals.
			if (iDec < 0)
			{
				iDec = f.Decimals;
			}
			if (iLen < 0)
			{
				// A negative iLen is replaced by the length of the trimmed text of the value at
				// the new decimals. That text uses the float's own digits, or State.Digits when
				// those are negative.
				iLen = (NTrim(new __VOFloat(f.Value, (f.Digits >= 0) ? f.Digits : State.Digits, iDec))).Length;
			}
			else if (iDec != 0 && iLen != 0 && iLen < (iDec + 2))
			{
				iLen = iDec + 2;
			}
			f.Decimals = iDec;
			f.Digits = iLen;
			return f;
		}
		public static __Usual Abs(__Usual u)
		{
			// Only INT64, INT and FLOAT values are accepted, and each keeps its numeric kind; any
			// other type raises an argument error. Math.Abs throws OverflowException for the
			// minimum Int32 or Int64 value.
			switch (u.UsualType)
			{
				case Vulcan.UsualType.INT64:
				{
					return Math.Abs((Int64)u);
				}
				case Vulcan.UsualType.INT:
				{
					return Math.Abs((Int32)u);
				}
				case Vulcan.UsualType.FLOAT:
				{
					return AbsFloat((__VOFloat)u);
				}
				default:
				{
					throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:ABS", nameof(u), 1u, QuasaTecFuncs.SR.GetString("ArgNotNumeric"), new __Array(new __Usual[] { u }));
				}
			}
		}
		public static System.Boolean DBCloseArea()
		{
			System.Boolean lResult;
			lResult = VODBCloseArea();
			return lResult;
		}
		public static Int32 AbsInt(Int32 n)
		{
			Int32 nAbs;
			nAbs = Math.Abs(n);
			return nAbs;
		}
		public static Single AbsReal4(Single n)
		{
			Single nAbs;
			nAbs = Math.Abs(n);
			return nAbs;
		}
		[Obsolete("'IsOldSpace()' is not supported and always returns FALSE")]
		public static System.Boolean IsOldSpace(__Usual u)
		{
			return false;
		}
		public static __Usual DoError(System.String nSymFunc)
		{
			__Usual uRet;
			uRet = DoError(nSymFunc, __Usual._NIL);
			return uRet;
		}
		public static __Usual DoError(System.String nSymFunc, __Usual nTries)
		{
			__Usual uRetVal;
			Error oError;
			// The error object is built from the database layer's pending error information. Its
			// function symbol is stored in upper case, and Tries is set only when a value is
			// supplied. The result of the default error handler is returned to the caller.
			oError = ErrorBuild(_VODBErrInfoPtr());
			oError.FuncSym = (__Symbol)nSymFunc.ToUpperInvariant();
			if (!IsNil(nTries))
			{
				oError.Tries = (UInt32)nTries;
			}
			uRetVal = DefError(oError);
			return uRetVal;
		}
		public static System.Double AbsReal8(System.Double n)
		{
			System.Double nAbs;
			nAbs = Math.Abs(n);
			return nAbs;
		}
		public static System.Int16 AbsShort(System.Int16 n)
		{
			System.Int16 nAbs;
			nAbs = Math.Abs(n);
			return nAbs;
		}
		public static __Usual _GetCmdLine()
		{
			__Usual uRetVal;
			uRetVal = Environment.CommandLine;
			return uRetVal;
		}
		public static System.Double ACot(System.Double n)
		{
			System.Double nACot;
			// 2 * ATan(1) equals pi/2, so the result is pi/2 - atan(n). Example: n = 1 gives pi/4.
			nACot = (2 * ATan(1)) - ATan(n);
			return nACot;
		}
		public static System.Double ATan(System.Double n)
		{
			System.Double nRet;
			nRet = Math.Atan(n);
			return nRet;
		}
		public static __Usual Ceil(__Usual nValue)
		{
			__Usual uRetVal;
			System.Double lpdbTemp;
			// Integers are returned unchanged. A float is rounded up and returned as an Int32 when
			// the result fits, otherwise as a double. Example: 2.1 becomes the integer 3, while
			// 3e10 stays a double. Any non-numeric value raises an argument error.
			if (nValue.IsInteger)
			{
				uRetVal = nValue;
			}
			else if (nValue.IsFloat)
			{
				lpdbTemp = (System.Double)nValue;
				lpdbTemp = Math.Ceiling(lpdbTemp);
				if ((lpdbTemp <= Int32.MaxValue && lpdbTemp >= Int32.MinValue))
				{
					uRetVal = Convert.ToInt32(lpdbTemp);
				}
				else
				{
					uRetVal = lpdbTemp;
				}
			}
			else
			{
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:CEIL", nameof(nValue), 1u, QuasaTecFuncs.SR.GetString("ArgNotNumeric"), new __Array(new __Usual[] { nValue }));
			}
			return uRetVal;
		}
		[Obsolete("'IsOldSpaceFloat()' is not supported and always returns FALSE")]
		public static System.Boolean IsOldSpaceFloat(__VOFloat f)
		{
			return false;
		}
		public static System.Double Cot(System.Double n)
		{
			System.Double nRet;
			// This is plain double division, so n = 0 gives 1/0, which is positive infinity, and
			// no error is raised.
			nRet = Math.Cos(n) / Math.Sin(n);
			return nRet;
		}
		/// <summary>
		/// Copies columns of the current DBStruct() into the caller's arrays: names from column 1,
		/// types from 2, lengths from 3 and decimals from 4. Only arguments whose UsualType is code
		/// 5 are filled. The row count is the number of fields, cut down to the length of the
		/// shortest array that was passed, and that count is returned. It is 0 when the structure
		/// is empty. Example: 6 fields with a 4-element aNames copies 4 names and returns 4.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "aNames", "aTypes", "aLens", "aDecs" })]
		public static UInt32 AFields(params __Usual[] args)
		{
			UInt32 nAssigned;
			__Usual aNames = default(__Usual), aTypes = default(__Usual), aLens = default(__Usual), aDecs = default(__Usual);
			if (args != null && args.Length > 0)
			{
				aNames = args[0];
				if (args.Length > 1)
				{
					aTypes = args[1];
					if (args.Length > 2)
					{
						aLens = args[2];
						if (args.Length > 3)
						{
							aDecs = args[3];
						}
					}
				}
			}
			System.Boolean lNames = false;
			System.Boolean lTypes = false;
			System.Boolean lLens = false;
			System.Boolean lDecs = false;
			__Array aDbStruct;
			aDbStruct = DBStruct();
			if (Empty(aDbStruct))
			{
				nAssigned = 0;
			}
			else
			{
				UInt32 nAssigns;
				UInt32 nRow;
				nAssigns = ALen(aDbStruct);
				if (UsualType(aNames) == 5u)
				{
					nAssigns = (UInt32)Min((__Usual)nAssigns, (__Usual)Len(aNames));
					lNames = true;
				}
				if (UsualType(aTypes) == 5u)
				{
					nAssigns = (UInt32)Min((__Usual)nAssigns, (__Usual)Len(aTypes));
					lTypes = true;
				}
				if (UsualType(aLens) == 5u)
				{
					nAssigns = (UInt32)Min((__Usual)nAssigns, (__Usual)Len(aLens));
					lLens = true;
				}
				if (UsualType(aDecs) == 5u)
				{
					nAssigns = (UInt32)Min((__Usual)nAssigns, (__Usual)Len(aDecs));
					lDecs = true;
				}

				// Element n of each target array receives row n of the structure; zero-based
				// indexes again need the -1.
				nRow = 1;
				while (nRow <= nAssigns)
				{

					if (lNames)
					{
						((__Array)aNames).__SetElement(aDbStruct.__GetElement(new Int32[] { (Int32)nRow - 1, 0 }), (Int32)nRow - 1);
					}
					if (lTypes)
					{
						((__Array)aTypes).__SetElement(aDbStruct.__GetElement(new Int32[] { (Int32)nRow - 1, 1 }), (Int32)nRow - 1);
					}
					if (lLens)
					{
						((__Array)aLens).__SetElement(aDbStruct.__GetElement(new Int32[] { (Int32)nRow - 1, 2 }), (Int32)nRow - 1);
					}
					if (lDecs)
					{
						((__Array)aDecs).__SetElement(aDbStruct.__GetElement(new Int32[] { (Int32)nRow - 1, 3 }), (Int32)nRow - 1);
					}
					nRow++;
				}
				nAssigned = nAssigns;
			}
			return nAssigned;
		}
		public static System.Double Exp(System.Double n)
		{
			System.Double nRet;
			nRet = Math.Exp(n);
			return nRet;
		}
		/// <summary>
		/// Computed by recursion in doubles, one call level per step; 0 and 1 both give 1. Example:
		/// Fact(5) = 5*4*3*2*1 = 120.
		/// </summary>
		public static System.Double Fact(UInt32 n)
		{
			System.Double nRet;
			if (n > 1)
			{
				nRet = n * Fact(n - 1);
			}
			else
			{
				nRet = 1;
			}
			return nRet;
		}
		public static UInt32 IVarGetInfo(System.Object o, System.String cName)
		{
			UInt32 retValue;
			retValue = _IVarGetInfo(o, cName, true);
			return retValue;
		}
		/// <summary>
		/// Returns the upper 8 bits; example: 0x1234 gives 0x12, and LoByte below gives 0x34.
		/// </summary>
		public static System.Byte HiByte(System.UInt16 wValue)
		{
			System.Byte nRetVal;
			nRetVal = (System.Byte)(wValue >> 8);
			return nRetVal;
		}
		public static System.IntPtr _getPrevInst()
		{
			System.IntPtr ptrRet;
			ptrRet = System.IntPtr.Zero;
			return ptrRet;
		}
		public static System.Byte LoByte(System.UInt16 wValue)
		{
			System.Byte nRetVal;
			nRetVal = (System.Byte)(wValue & 0xFF);
			return nRetVal;
		}
		/// <summary>
		/// Copies the whole content of an already open handle into a newly created file and then
		/// puts the source handle back at the position it had before the copy. If cFile has no
		/// period in it, the last four characters of cFullPath are appended. Example: "BACKUP" with
		/// "C:\DATA\CUST.DBF" becomes "BACKUP.DBF". When the file cannot be created, a DBCMD error
		/// carrying the OS error code and file name is thrown.
		/// </summary>
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "hfFrom", "cFile", "cFullPath" })]
		public static unsafe System.Boolean DBFileCopy(params __Usual[] args)
		{
			System.Boolean lResult;
			__Usual hfFrom = default(__Usual), cFile = default(__Usual), cFullPath = default(__Usual);
			if (args != null && args.Length > 0)
			{
				hfFrom = args[0];
				if (args.Length > 1)
				{
					cFile = args[1];
					if (args.Length > 2)
					{
						cFullPath = args[2];
					}
				}
			}
			if (At(".", (System.String)cFile) == 0)
			{
				cFile += Right((System.String)cFullPath, 4u);
			}
			void* hfTo;
			hfTo = FCreate((System.String)cFile);
			if (hfTo == (void*)F_ERROR)
			{
				Error oError = new Error(1u);
				oError.SubSystem = "DBCMD";
				oError.GenCode = 21u;
				oError.OsCode = DOSError();
				oError.FuncSym = new __Symbol("DBCOPY");
				oError.FileName = FPathName();
				oError.Throw(new __Usual[0]);
				lResult = false;
			}
			else
			{
				UInt32 nOldPos;
				UInt32 nBytesRead;
				void* zPtr;
				// The first seek stores the current position, which is restored at the end; the
				// second seek moves to offset 0 so that the copy starts at the beginning.
				nOldPos = (UInt32)FSeek3((void*)hfFrom, 0, 1u);
				FSeek3((void*)hfFrom, 0, 0u);
				nBytesRead = 32768u;
				zPtr = MemAlloc(nBytesRead);
				// Reads 32768-byte blocks until a read comes back short. That last short block,
				// even an empty one, is still written before the loop ends.
				while (nBytesRead == 32768u)
				{
					nBytesRead = FRead3((void*)hfFrom, zPtr, 32768u);
					FWrite3(hfTo, zPtr, nBytesRead);
				}
				MemFree(zPtr);
				FClose(hfTo);
				lResult = true;
				FSeek3((void*)hfFrom, (Int32)nOldPos, 0u);
			}
			return lResult;
		}
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "uOrder", "cName", "cExpr", "cobExpr", "lUnique" })]
		public static System.Boolean DBCreateOrder(params __Usual[] args)
		{
			System.Boolean lResult;
			__Usual uOrder = default(__Usual), cName = default(__Usual), cExpr = default(__Usual), cobExpr = default(__Usual), lUnique = default(__Usual);
			if (args != null && args.Length > 0)
			{
				uOrder = args[0];
				if (args.Length > 1)
				{
					cName = args[1];
					if (args.Length > 2)
					{
						cExpr = args[2];
						if (args.Length > 3)
						{
							cobExpr = args[3];
							if (args.Length > 4)
							{
								lUnique = args[4];
							}
						}
					}
				}
			}
			// The order name comes first in OrdCreate's argument list, so the two leading
			// arguments are swapped here.
			lResult = OrdCreate(cName, uOrder, cExpr, cobExpr, lUnique);
			return lResult;
		}
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "xOrder", "cOrdBag", "xVal" })]
		public static System.Boolean OrdKeyDel(params __Usual[] args)
		{
			System.Boolean lResult;
			__Usual xOrder = default(__Usual), cOrdBag = default(__Usual), xVal = default(__Usual);
			if (args != null && args.Length > 0)
			{
				xOrder = args[0];
				if (args.Length > 1)
				{
					cOrdBag = args[1];
					if (args.Length > 2)
					{
						xVal = args[2];
					}
				}
			}
			// The operation is delegated to DBOrderInfo with info code 37, the order bag and the
			// order, and its result is cast to a Boolean.
			lResult = (System.Boolean)DBOrderInfo(37, cOrdBag, xOrder, __Usual._NIL);
			return lResult;
		}
		public static System.UInt32 LoDWord(System.UInt64 ldwValue)
		{
			System.UInt32 nRetVal;
			nRetVal = (System.UInt32)(ldwValue & 0xFFFFFFFF);
			return nRetVal;
		}
		[Obsolete("'IsDynPtr()' is not supported", true)]
		public static unsafe System.Boolean IsDynPtr(void* ptrVar)
		{
			return false;
		}
		public static System.Double Log(System.Double n)
		{
			System.Double nRet;
			nRet = Math.Log(n);
			return nRet;
		}
		public static System.Double Log10(System.Double n)
		{
			System.Double nRet;
			nRet = Math.Log10(n);
			return nRet;
		}
		/// <summary>
		/// Example: wLow 0x5678 and wHigh 0x1234 give 0x12345678.
		/// </summary>
		public static System.UInt32 MakeDWord(System.UInt16 wLow, System.UInt16 wHigh)
		{
			System.UInt32 nRetVal;
			nRetVal = (System.UInt32)((wHigh << 16) | wLow);
			return nRetVal;
		}
		/// <summary>
		/// CharToOemBuffA converts dwCount characters from pszSource into pszDest, and pszDest is
		/// returned so that calls can be chained.
		/// </summary>
		[System.Security.SuppressUnmanagedCodeSecurity]
		public static unsafe __Psz Ansi2OemBuff(__Psz pszDest, __Psz pszSource, System.UInt32 dwCount)
		{
			__Psz ptrRetVal;
			ptrRetVal = pszDest;
			CharToOemBuffA((void*)pszSource, (void*)ptrRetVal, dwCount);
			return ptrRetVal;
		}
		public static void cls()
		{
			Console.Clear();
		}
		public static UInt32 AtCLine2(System.String cSearch, System.String cTarget)
		{
			UInt32 nRet;
			nRet = AtCLine(cSearch, cTarget);
			return nRet;
		}
		public static System.Int32 MakeLong(System.UInt16 wLow, System.UInt16 wHigh)
		{
			System.Int32 iRetVal;
			// The result is signed, so a wHigh of 0x8000 or more gives a negative number; example:
			// wHigh 0x8000, wLow 0 gives Int32.MinValue.
			iRetVal = (wHigh << 16) | wLow;
			return iRetVal;
		}
		/// <summary>
		/// Only the first character is tested; a null or empty string counts as not upper case.
		/// </summary>
		public static System.Boolean IsUpper(System.String c)
		{
			System.Boolean lUpper;
			lUpper = false;
			if (!String.IsNullOrEmpty(c))
			{
				lUpper = Char.IsUpper(c, 0);
			}
			return lUpper;
		}
		public static System.Boolean IsUpper(__Psz c)
		{
			System.Boolean lUpper;
			lUpper = false;
			if (c != new __Psz((System.String)null))
			{
				lUpper = Char.IsUpper((Char)c[0u]);
			}
			return lUpper;
		}
		public static System.UInt16 MakeWord(System.Byte bLow, System.Byte bHigh)
		{
			System.UInt16 nRetVal;
			// Example: bLow 0x34 and bHigh 0x12 give 0x1234.
			nRetVal = (System.UInt16)((bHigh << 8) | bLow);
			return nRetVal;
		}
		public static __Usual Mod(__Usual n, __Usual nBase)
		{
			__Usual uRetVal;
			__Usual nTemp;
			// A base of zero returns n unchanged instead of dividing by zero.
			if (nBase == 0)
			{
				uRetVal = n;
			}
			else
			{
				nTemp = n % nBase;
				// When the remainder and the base differ in sign, adding the base moves the result
				// onto the base's side. If % keeps the dividend's sign as in C#, Mod(-7, 3) gives
				// -1, -1*3 < 0, so 2 is returned.
				uRetVal = (nTemp * nBase >= 0) ? nTemp : nTemp + nBase;
			}
			return uRetVal;
		}
		public static System.Double Pow(System.Double nBase, System.Double nExponent)
		{
			System.Double nRet;
			nRet = Math.Pow(nBase, nExponent);
			return nRet;
		}
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "cTarget", "cReplaceHardCR", "cReplaceSoftCR" })]
		public static System.String MemoTran(params __Usual[] args)
		{
			System.String sResult;
			__Usual cTarget = default(__Usual), cReplaceHardCR = default(__Usual), cReplaceSoftCR = default(__Usual);
			if (args != null && args.Length > 0)
			{
				cTarget = args[0];
				if (args.Length > 1)
				{
					cReplaceHardCR = args[1];
					if (args.Length > 2)
					{
						cReplaceSoftCR = args[2];
					}
				}
			}
			// Missing replacements default to ";" for hard returns and " " for soft returns. The
			// target must then be a string and both replacements must be strings, or an argument
			// error is raised.
			if (cReplaceHardCR == __Usual._NIL)
			{
				cReplaceHardCR = ";";
			}
			if (cReplaceSoftCR == __Usual._NIL)
			{
				cReplaceSoftCR = " ";
			}
			if (!(cTarget != __Usual._NIL && cTarget.IsString))
			{
				throw Error.ArgumentError(nameof(MemoTran), nameof(cTarget), 1u, new __Array(new __Usual[] { cTarget }));
			}
			if (!cReplaceHardCR.IsString)
			{
				throw Error.ArgumentError(nameof(MemoTran), nameof(cReplaceHardCR), 1u, new __Array(new __Usual[] { cReplaceHardCR }));
			}
			if (!cReplaceSoftCR.IsString)
			{
				throw Error.ArgumentError(nameof(MemoTran), nameof(cReplaceSoftCR), 1u, new __Array(new __Usual[] { cReplaceSoftCR }));
			}
			// CRLF pairs are replaced first, then Chr(141) followed by LF; example: "a\r\nb"
			// becomes "a;b".
			sResult = ((System.String)cTarget).Replace("\r\n", (System.String)cReplaceHardCR).Replace(Chr(141u) + "\n", (System.String)cReplaceSoftCR);
			return sResult;
		}
		public static System.Double Sin(System.Double n)
		{
			System.Double nRet;
			nRet = Math.Sin(n);
			return nRet;
		}
		[DebuggerStepThrough]
		public static void __popWorkarea()
		{
			State.PopCurrentWorkarea();
		}
		/// <summary>
		/// Parses a number from the start of str and ignores any trailing text. Empty input gives
		/// 0, and "+INF" or "-INF" in any case give the matching infinity. Otherwise the regex
		/// decides: an integer becomes an Int32, a number with a decimal separator becomes a float
		/// that keeps its decimal count, hex and binary literals become UInt32, and text that
		/// doesn't match gives 0. Example: "12.50abc" gives 12.5 with 2 decimals.
		/// </summary>
		public static __Usual Val(System.String str)
		{
			__Usual vRetVal = default(__Usual);
			__Usual vLit;
			Match mtch;
			System.String sDigSep;
			System.String sPattern;
			Boolean bSuccess = false;
			if (String.IsNullOrEmpty(str))
			{
				vLit = 0;
			}
			else if (String.Compare(str, "+INF", StringComparison.OrdinalIgnoreCase) == 0)
			{
				vLit = Double.PositiveInfinity;
			}
			else if (String.Compare(str, "-INF", StringComparison.OrdinalIgnoreCase) == 0)
			{
				vLit = Double.NegativeInfinity;
			}
			else
			{
				// The pattern is built once and cached, so it keeps the decimal separator that was
				// set at that moment. When that separator is not a period, the character class
				// accepts both the separator and a period.
				if (_ValRegex == null)
				{
					sDigSep = "";
					sPattern = "";
					sDigSep = ((Char)SetDecimalSep()).ToString();
					if (sDigSep != ".")
					{
						sDigSep = String.Format("[{0}{1}]", Regex.Escape(sDigSep), Regex.Escape("."));
					}
					else
					{
						sDigSep = Regex.Escape(".");
					}
					// 0x-Hex, 0b-Binary, decimal floating pointnumbers and signed integer
					sPattern = @"^\s*(?:(?<hex>0x[0-9a-f]{1,8})|(0b(?<bin>[01]{1,32}))|(?<dec>[-+]?(?:\d+" + sDigSep + @"\d*|" + sDigSep + @"\d+)(?:e[-+]?\d+)?)|((?<int>[-+]?[0-9]+)(?:e[-+]?\d)?))";
					_ValRegex = new Regex(sPattern, RegexOptions.IgnoreCase | RegexOptions.Compiled);
				}
				mtch = _ValRegex.Match(str);
				if (mtch.Success)
				{
					if (mtch.Groups["int"].Success)
					{
						// signed integer (Int32, Int64)
						str = mtch.Groups["int"].Value;
						try
						{
							vRetVal = Convert.ToInt32(str);
							bSuccess = true;
						}
						catch (OverflowException)
						{
							// Only strings longer than 15 characters try Int64. Shorter ones that
							// overflow Int32 become a float with 0 decimals; example: "3000000000"
							// (10 characters) gives a float.
							if (str.Length > 15)
							{
								try
								{
									vRetVal = Convert.ToInt64(str);
									bSuccess = true;
								}
								catch
								{
								}
							}
							if (!bSuccess)
							{
								vRetVal = new __VOFloat(Double.Parse(str), 0);
							}
						}
					}
					else if (mtch.Groups["dec"].Success)
					{
						var nSep = SetDecimalSep();
						// The whole match is used, leading white space included. A period is
						// rewritten to the current separator so that the decimal count below finds
						// it.
						str = mtch.Groups[0].Value;
						if (nSep != '.' && str.IndexOf('.') > -1)
						{
							str = str.Replace('.', (Char)nSep);
						}
						// The decimals are counted as the characters after the separator. Example:
						// "12.50" has length 5 and the separator at index 2, so there are 2
						// decimals. An exponent is counted too, so "1.5e3" gives 3. If the
						// separator is not found, SetDecimal() is used instead.
						var nDecimals = str.Length - str.IndexOf((Char)nSep) - 1;
						if (nDecimals < 0 || nDecimals >= str.Length)
						{
							nDecimals = (Int32)SetDecimal();
						}
						vRetVal = new __VOFloat(Double.Parse(str), nDecimals);
					}
					else if (mtch.Groups["hex"].Success)
					{
						// The hex group keeps the "0x" prefix, which Convert.ToUInt32 with base 16
						// accepts. At most 8 hex digits are matched, so the value fits a UInt32.
						str = mtch.Groups["hex"].Value;
						vRetVal = Convert.ToUInt32(str, 16);
					}
					else if (mtch.Groups["bin"].Success)
					{
						str = mtch.Groups["bin"].Value;
						// At most 32 binary digits are matched, so the value always fits a UInt32.
						vRetVal = Convert.ToUInt32(str, 2);
					}
				}
				else
				{
					vRetVal = 0;
				}
				vLit = vRetVal;
			}
			return vLit;
		}
		public static System.Byte SwapByte(System.Byte b)
		{
			System.Byte nRetVal;
			// Swaps the two nibbles; the cast drops the bits shifted above 8. Example: 0x12 gives
			// 0x21.
			nRetVal = (System.Byte)((b << 4) | (b >> 4));
			return nRetVal;
		}
		public static System.Int16 SwapShort(System.Int16 s)
		{
			System.Int16 nRetVal;
			// Swaps the two bytes; the unsigned cast keeps the shifted-out sign bits from filling
			// the low byte. Example: 0x1234 gives 0x3412.
			nRetVal = (System.Int16)((s << 8) | ((System.UInt16)s >> 8));
			return nRetVal;
		}
		public static System.Int32 SwapInt(System.Int32 i)
		{
			System.Int32 nRetVal;
			// Swaps the 16-bit halves; example: 0x12345678 gives 0x56781234. SwapDWord below does
			// the same for unsigned values.
			nRetVal = (i << 16) | (System.Int32)((System.UInt32)i >> 16);
			return nRetVal;
		}
		public static System.UInt32 SwapDWord(System.UInt32 d)
		{
			System.UInt32 nRetVal;
			nRetVal = (d << 16) | (d >> 16);
			return nRetVal;
		}
		/// <summary>
		/// Builds a DBCMD argument error with default, retry and substitute all disabled and
		/// returns it wrapped in a __Usual. Nothing is thrown here, so raising or handling the
		/// error is left to the caller.
		/// </summary>
		internal static __Usual DBCmdArgError(System.UInt32 dwArgType, System.UInt32 dwArgNum)
		{
			__Usual uRetVal;
			Error oError;
			oError = ErrorBuild(_VODBErrInfoPtr());
			oError.SubSystem = "DBCMD";
			oError.GenCode = 1u;
			oError.Severity = 2u;
			oError.CanDefault = false;
			oError.CanRetry = false;
			oError.CanSubstitute = false;
			oError.ArgType = dwArgType;
			oError.ArgNum = dwArgNum;
			uRetVal = new __Usual((System.Object)oError);
			return uRetVal;
		}
		/// <summary>
		/// Formats xd with exactly nDec decimals, using the cached en-US number format so the
		/// decimal point is always a period. Example: 3.14159 with nDec 2 gives "3.14", and with
		/// nDec 0 gives "3".
		/// </summary>
		internal static __Usual FormatFixed(System.Double xd, UInt32 nSize, UInt32 nDec)
		{
			System.String udRetVal = "";
			if (Functions.usNumberFormat == null)
			{
				Functions.usNumberFormat = CultureInfo.GetCultureInfo("en-us").NumberFormat;
			}
			if (nDec != 0)
			{
				var cStr = new System.Text.StringBuilder("0.");
				cStr.Append('0', (Int32)nDec);
				udRetVal = xd.ToString(cStr.ToString(), Functions.usNumberFormat);
			}
			else
			{
				udRetVal = xd.ToString("0", Functions.usNumberFormat);
			}
			return (__Usual)udRetVal;
		}
		[Vulcan.Internal.ClipperCallingConvention(new string[] { "cDriver" })]
		public static System.String DBSetDriver(params __Usual[] args)
		{
			System.String sRetVal;
			__Usual cDriver = default(__Usual);
			if (args != null && args.Length > 0)
			{
				cDriver = args[0];
			}
			// The driver argument, which stays at its default value when none is passed, goes
			// straight to RDDSetDefault, and its string result is returned.
			sRetVal = RDDSetDefault(cDriver);
			return sRetVal;
		}
		/// <summary>
		/// Returns the 1-based position of the first byte at or below 13 within the first dwCount
		/// bytes, or 0 if there is none. Example: 'a', 'b', 10 with dwCount 3 returns 3. A null
		/// buffer raises a null-argument error.
		/// </summary>
		[CLSCompliant(false)]
		public static UInt32 MemAtSpecial(__Psz ptrBuff, UInt32 dwCount)
		{
			UInt32 nCount = 0;
			UInt32 ptrCount;
			if (ptrBuff == new __Psz((System.String)null))
			{
				throw Error.NullArgumentError("MemAtSpecial", nameof(ptrBuff), 1u);
			}
			ptrCount = 0;
			while (ptrCount < dwCount)
			{
				if (ptrBuff[ptrCount] <= 13)
				{
					nCount = ptrCount + 1;
					break;
				}
				ptrCount++;
			}
			return nCount;
		}
		public static __Array MethodList(System.Object o)
		{
			__Array aMethodList;
			// The list is taken from the runtime type of o, not from a declared type.
			aMethodList = _MethodList(o.GetType());
			return aMethodList;
		}
		[CLSCompliant(false)]
		public static unsafe void* MemCAlloc(UInt32 wCount, UInt32 wElSize)
		{
			void* zPtr;
			// The element count and size are multiplied as UInt32 values before MemAlloc is
			// called.
			zPtr = MemAlloc(wCount * wElSize);
			return zPtr;
		}
		public static unsafe System.String FGets(void* pHandle)
		{
			System.String cStr;
			cStr = FReadLine(pHandle);
			return cStr;
		}
		public static unsafe System.String FGets(void* pHandle, UInt32 dwCount)
		{
			System.String cStr;
			cStr = FReadLine(pHandle, dwCount);
			return cStr;
		}
		public static UInt32 MBAt2(System.String cSearch, System.String cTarget)
		{
			UInt32 nRet;
			nRet = At2(cSearch, cTarget);
			return nRet;
		}
		[Obsolete("'_GetCmdShow()' is not supported and always returns SW_SHOWNORMAL")]
		public static UInt32 _GetCmdShow()
		{
			return 1u;
		}
		/// <summary>
		/// Compares u with each argument in turn and stops at the first match. exact selects == and
		/// otherwise inexact equality is used. An empty argument list returns false.
		/// </summary>
		internal static System.Boolean IsInList(__Usual u, __Usual[] args, System.Boolean exact)
		{
			System.Boolean lFound = false;
			UInt32 nPos;
			UInt32 nCnt;
			nCnt = (UInt32)args.Length;
			nPos = 1;
			while (nPos <= nCnt)
			{
				if (exact ? u == args[(Int32)nPos - 1] : __Usual.__InexactEquals(u, args[(Int32)nPos - 1]))
				{
					lFound = true;
					break;
				}
				nPos++;
			}
			return lFound;
		}
		/// <summary>
		/// Reads the low byte of each of the first four characters and builds an Int32 from them in
		/// machine byte order; on little-endian hardware the first character is the least
		/// significant byte. A string shorter than 4 characters returns 0.
		/// </summary>
		public static System.Int32 Bin2L(System.String c)
		{
			System.Int32 nRetVal;
			System.Byte[] bTemp;
			nRetVal = 0;
			if (c.Length >= 4)
			{
				bTemp = new System.Byte[4];
				bTemp[0] = (System.Byte)(c[0] & 0xFF);
				bTemp[1] = (System.Byte)(c[1] & 0xFF);
				bTemp[2] = (System.Byte)(c[2] & 0xFF);
				bTemp[3] = (System.Byte)(c[3] & 0xFF);
				nRetVal = BitConverter.ToInt32(bTemp, 0);
			}
			return nRetVal;
		}
		public static void QOut()
		{
			// Each QOut overload writes a line break first and then, where values are given,
			// prints them through QQOut on the new line.
			Console.WriteLine();
		}
		public static void QOut(__Usual o)
		{
			Console.WriteLine();
			QQOut(o);
		}
		public static void QOut(params __Usual[] o)
		{
			Console.WriteLine();
			QQOut(o);
		}
	}
}
