/*
 * Provides assorted runtime helper functions on the partial Functions class, many of them thin
 * wrappers that pass straight through to other runtime calls or read and write the shared State
 * settings. Some routines do real work themselves: they parse flags out of picture strings, pack
 * bytes into printable six-bit characters, read a whole file through low-level file-handle calls,
 * map a character to its ANSI or DOS code-page code, and walk a string with a code block. Workarea
 * functions get the current RDD and return false when it is null; most of them also lock that RDD
 * object while it acts. Two functions emulate function-level static variables, each with a
 * Monitor-guarded flag whose State goes from 0 to 2 while initializing and then to 1, so the value
 * is set up once on the first call.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Vulcan;
using Vulcan.Runtime;
using Vulcan.RDD;
using Vulcan.Internal;
using QuasaTec;

namespace QuasaTecFuncs
{
    public sealed partial class Functions
    {
		internal static string ParsePictureFunc (string cPicture, ref TransformFunc nPicFunc) {
			char cPiccol;
			int nLength;
			int i;
			string cPic = "";
			 cPic = "";
			
			nLength = cPicture.Length;
			// Resetting here means flags the caller passed in never carry over into the result.
			nPicFunc = 0;
			
			if ((nLength > 1) && (cPicture[0] == 64) ) 
			{
				
				for (i = 1; i <= nLength - 1; i += 1) 
				{
					cPiccol = cPicture[i];
					
					if (char.IsWhiteSpace(cPiccol)) 
					{
						// When the whitespace is the last character, as in "@Z ", no template
						// follows and cPic stays "".
						if (i + 1 < nLength) 
						{
							cPic = cPicture.Substring(i + 1);
						}
						break;
					}
					else 
					{
						if (cPiccol == 'B' || cPiccol == 'b') 
						{
							nPicFunc |= TransformFunc.Left;
						}
						if (cPiccol == 'C' || cPiccol == 'c') 
						{
							nPicFunc |= TransformFunc.Credit;
						}
						if (cPiccol == 'D' || cPiccol == 'd') 
						{
							nPicFunc |= TransformFunc.Date;
						}
						if (cPiccol == 'E' || cPiccol == 'e') 
						{
							nPicFunc |= TransformFunc.British;
						}
						if (cPiccol == 'R' || cPiccol == 'r') 
						{
							nPicFunc |= TransformFunc.NonTemplate;
						}
						if (cPiccol == 'X' || cPiccol == 'x') 
						{
							nPicFunc |= TransformFunc.Debit;
						}
						if (cPiccol == 'Z' || cPiccol == 'z') 
						{
							nPicFunc |= TransformFunc.ZeroBlank;
						}
						if (cPiccol == '(') {
							nPicFunc |= TransformFunc.ParenLeft;
						}
						if (cPiccol == ')') {
							nPicFunc |= TransformFunc.ParenRight;
						}
						if (cPiccol == '!') {
							nPicFunc |= TransformFunc.Upper;
						}
						if (cPiccol == 'y' || cPiccol == 'Y') {
							nPicFunc |= TransformFunc.YesNo;
						}
					}
				}
			}
			else 
			{
				cPic = cPicture;
			}
			return cPic;
		}
		public static double Tan(double n) {
			return  System.Math.Tan(n);
		}
        public static string FTime(){
            return FF.FTime();
        }

        public static __VODate FDate()
        {
            return FF.FDate();
        }

		public static long FSize64()
		{
			return FF.FSize();
		}

        /// <summary>
        /// NIL is replaced by 0 in the caller's variable, numeric values are left untouched, and
        /// any other type raises a data type error that reports the offending value.
        /// </summary>
        public static void EnforceNumeric(ref __Usual refu) {
            if (refu == __Usual._NIL) {
                refu = 0;
            } else if (! refu.IsNumeric) {
                throw Error.DataTypeError( "EnforceNumeric", nameof(refu), 1, new __Array(new __Usual[] { refu }));
            }
        }
		
		/**
		 * @see http://www.xbaseworkbench.com/function_help/CVLR10ns1u3.htm
		 * @param oBlock Value to test
		 * @return True if it is a code block; True if it is an object that can be evaluated; false otherwise
		 */
		public static bool __CanEval(__Usual oBlock) {
			// A value counts as evaluable if it is a code block, or an object for which IsMethod
			// finds an "EVAL" method.
			if(IsCodeBlock(oBlock)) {
				return true;
			}
			if(IsObject(oBlock)) {
				if(IsMethod(__Usual.ToObject(oBlock), "EVAL")) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes one header character, (nLength &amp; 0x3F) + 0x20, and then four characters for
		/// each group of three bytes, each holding six bits plus 0x20. Bytes past nLength in the
		/// last group count as zero, so aChars needs room for 1 + 4 * ceil(nLength / 3) characters.
		/// The return value is the number of characters written. Example: nLength 1 with byte 0x41
		/// writes 0x21, then 0x30, 0x30, 0x20, 0x20, and returns 5. A length of 64 wraps the header
		/// back to 0x20.
		/// </summary>
		internal static int EncodeBytes (byte[] aBytes, char[] aChars, int nLength) {
			int nEncLength = 1;
			uint nBits = unchecked((uint)((nLength & 0x3F) + 0x20));
			aChars[nEncLength - 1] = (char)nBits;
			
			// j counts bytes from 1, so aBytes[j - 1] is the first byte of the current group.
			for (int  j = 1; j <= nLength; j += 3) {
				int nByte1 = (j + 0 > nLength) ? 0 : aBytes[j - 1];
				int nByte2 = (j + 1 > nLength) ? 0 : aBytes[j + 1 - 1];
				int nByte3 = (j + 2 > nLength) ? 0 : aBytes[j + 2 - 1];
				nBits = unchecked((uint)nByte1) >> 2;
				nEncLength += 1;
				aChars[nEncLength - 1] = (char)((nBits & 0x3F) + 0x20);
				// The low two bits of the first byte become the high bits of the second six-bit
				// value, and the top four bits of the second byte fill its low bits.
				nBits = unchecked((uint)nByte1) << 4 & 0x30;
				uint nBitsTmp = unchecked((uint)nByte2) >> 4 & 0xF;
				nEncLength += 1;
				aChars[nEncLength - 1] = (char)(((nBits | nBitsTmp) & 0x3F) + 0x20);
				nBits = unchecked((uint)nByte2) << 2 & 0x3C;
				nBitsTmp = unchecked((uint)nByte3) >> 6 & 0x3;
				nEncLength += 1;
				aChars[nEncLength - 1] = (char)(((nBits | nBitsTmp) & 0x3F) + 0x20);
				nBits = unchecked((uint)nByte3) & 0x3F;
				nEncLength += 1;
				aChars[nEncLength - 1] = (char)((nBits & 0x3F) + 0x20);
			}
			return nEncLength;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/MemByte/*" />
		[CLSCompliant(false)]
		public static unsafe byte* MemByte(void* ptrBuff, byte b, uint dwCount) {
			return (byte*)MemChr(ptrBuff, b, dwCount);
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/AtLine2/*" />
		public static uint AtLine2( string cSearch, string cTarget) {
		    return AtLine(cSearch, cTarget);
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/MemoRead/*" />
		public static unsafe string MemoRead(string cFile)
		{
			string text = "";
			IntPtr stream = IntPtr.Zero;
			void* ptr = null;
			try
			{
				stream = (IntPtr) FOpen(cFile, 64U);
				if (stream.ToInt32() != -1)
				{
					FSeek(stream.ToPointer(), 0, 2U);
					uint num = (uint)FTell(stream.ToPointer());
					FSeek(stream.ToPointer(), 0, 0U);
					ptr = MemAlloc(num);
					FRead3(stream.ToPointer(), ptr, num);
					text = Mem2String(ptr,num);
				}
			}
			finally
			{
				// The finally block releases the handle and the buffer even if a read or
				// conversion throws.
				if (stream != IntPtr.Zero)
				{
					FClose(stream.ToPointer());
				}
				if (ptr != null)
				{
					MemFree(ptr);
				}
			}
			return text;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/MLCount1/*" />
		public static uint MLCount1( string cMemo) {
			uint nMemoLine = 1;
			int index = cMemo.Length - 1;
			for(int z=0; z<=index; z++) {
				if(cMemo[z] == '\r') {
					nMemoLine++;
				}
			}
			return nMemoLine;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/GetIp/*" />
		public static unsafe void* GetNatDllHandle()
		{
			// Returns the instance handle of the module that defines the runtime's Error type,
			// through Marshal.GetHINSTANCE.
			var modOurRuntime = typeof(Error).Module;
			return (void*)Marshal.GetHINSTANCE(modOurRuntime);
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/DiskName/*" />
		public static string DiskName() {
		    return CurDrive();
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/Repli/*" />
		public static string Repli(string c,uint n) {
		    return Replicate(c,n);
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/Asc/*" />
		public static uint Asc(string cString) {
			if (cString == null) {
				throw Error.NullArgumentError( "QUASATECFUNCS.FUNCTIONS:ASC", nameof(cString), 1);
			}
			var result = 0U;
			if (cString.Length > 0) {
				var c = cString[0];
				result = Convert.ToUInt32(c);
				if (result >= 128U) {
					// State.Ansi selects the encoding: the system default ANSI code page, or the
					// configured DOS code page.
					Encoding enc;
					if (State.Ansi) {
						enc = Encoding.Default;
					} else {
						enc = Encoding.GetEncoding((int) State.DosCodePage);
					}
					char [] arrChars = new char [] { c };
					if (enc.IsSingleByte) {
						var bytes = new byte[1];
						enc.GetBytes(arrChars, 0, 1, bytes, 0);
						result = bytes[0];
					} else {
						var bytes = new byte[2];
						if (enc.GetBytes(arrChars, 0, 1, bytes, 0) == 1) {
							result = bytes[0];
						} else {
							// BitConverter reads in machine order, so on little-endian machines
							// the bytes are swapped first to keep bytes[0] as the high byte.
							if (BitConverter.IsLittleEndian) {
								var t = bytes[0];
								bytes[0] = bytes[1];
								bytes[1] = t;
							}
							result = BitConverter.ToUInt16(bytes, 0);
						}
					}
				}
			}
			return result;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/ErrorDialog/*" />
		public static System.Windows.Forms.DialogResult ErrorDialog( Exception e) {
			// Shows the error dialog modally and returns whichever button closed it.
			var dialog = new Vulcan.ErrorDialog(e);
			return dialog.ShowDialog();
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/ErrorDialog/*" />
		public static System.Windows.Forms.DialogResult ErrorDialog(string txt) {
			Vulcan.ErrorDialog dialog = new Vulcan.ErrorDialog(txt);
			return dialog.ShowDialog();
		}
				
		/// <include file="QuasaTecFuncs.xml" path="doc/SetExclusive/*" />
		public static bool SetExclusive() {
			return State.Exclusive;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SetAnsi/*" />
		public static bool SetAnsi() {
			return State.Ansi;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SetAnsi/*" />
		public static bool SetAnsi( bool d ) {
			// Follows the usual setter pattern: store the new value and return the one it
			// replaced.
			bool oldValue = State.Ansi;
			State.Ansi=d;
			return oldValue;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SetExclusive2/*" />
		public static bool SetExclusive(bool value) {
			 // The old value is held as a __Usual before the overwrite and cast back to bool on
			 // return.
			 __Usual result = State.Exclusive;
			State.Exclusive = value;
			return (bool) result;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SetDict/*" />
		public static bool _SetDict() {
			return  dictSetting;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SetDict2/*" />
		public static bool _SetDict(bool lNewValue) {
			// Returns the previous dictSetting after replacing it with lNewValue.
			bool result = dictSetting;
			dictSetting = lNewValue;
			return result;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/IsArray/*" />
		public static bool IsArray( __Usual u) {
			return u.IsArray;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/ArrayDeprotect/*" />
		public static __Array ArrayDeprotect(__Array a) {
			// Unlocks the array in place and returns the same instance, so the caller's reference
			// becomes writable too.
			a.Lock(false);
			return a;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/EmptyUsual/*" />
		public static __Usual EmptyUsual(uint type) {
			if (type == 5U)
				return (__Array) null;
			else if (type == 11U || type == 13U || type == 14U
			         ||type == 1U || type == 12U || type == 1U ||type == 22U)
				return new __Usual(0);
			else if (type == 3U  || type == 15U || type == 16U)
				return new __Usual(new __VOFloat(0.0,0,0));
			else if (type == 7U)
				return new __Usual("");
			else if (type == 2U)
				return new __Usual(new __VODate(0));
			else if (type == 8U)
				return new __Usual(false);
			else if (type == 6U)
				return new __Usual((__Symbol)null, true);
			else if (type == 17U)
				return __Usual.Psz2Usual(new __Psz((string)null));
			else if (type == 18U)
				return new __Usual(new IntPtr(0));
			else if (type == 10U)
				return new __Usual(new __Symbol((string)null));
			else if (type == 19U)
				return new __Usual(__Usual._NIL);
			else if (type == 0U)
				return new __Usual(__Usual._NIL);
			else if (type == 9U)
				return new __Usual((object)null);
			
			throw Error.ArgumentError( "QUASATECFUNCS.FUNCTIONS:EMPTYUSUAL", nameof(type), 1, SR.GetString("InvalidArgValue"), new __Array(new __Usual[] { type }));
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/DBCopyStruct/*" />
		public static bool DBCopyStruct(string cFile, __Array aFields) {
			// Passes the current workarea's structure and aFields through __DBFLEDIT, then creates
			// cFile from the resulting structure.
			return DBCreate(cFile, __DBFLEDIT(DBStruct(), aFields, null));
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/DBGoBottom/*" />
		public static bool DBGoBottom() {
            // When the move fails, DoError is called and its result, cast to bool, becomes the
            // return value.
            bool r=VODBGoBottom();
            if (!r) {
                r=(bool) DoError("DBGOBOTTOM");
            }
            return r;
        }
		 
		/// <include file="QuasaTecFuncs.xml" path="doc/VODBGoBottom/*" />
		public static bool VODBGoBottom() {
			bool r=false;
			RDDBase rdd= CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBGOBOTTOM");
			
			if (rdd!=null) {
				// The lock makes threads that share this RDD object take turns moving the record
				// pointer.
				lock(rdd) {
					r=rdd.GoBottom();
				}
			}
			return r;
		}
		 
		/// <include file="QuasaTecFuncs.xml" path="doc/VODBBof/*" />
		public static bool VODBBof() {
			bool bBof = false;
			RDDBase rdd= CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBBOF");
			
			if (rdd!=null) {
				// Bof writes its answer into bBof, which stays false when there is no workarea.
				rdd.Bof(ref bBof);
			}
			return bBof;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/VODBPack/*" />
		public static bool VODBPack() {
			bool r=false;
			RDDBase rdd= CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBPACK");
			
			if (rdd!=null) {
				lock(rdd) {
					r=rdd.Pack();
				}
			}
			return r;
		}
		
		/// <summary>
		/// Creates an instance through the type's public parameterless constructor, but only for
		/// types that derive from RDDBase. For any other type, including RDDBase itself, it returns
		/// null.
		/// </summary>
		internal static RDDBase CreateRdd(Type rddType) {
			RDDBase rdd = null;
			if (rddType.IsSubclassOf(typeof(RDDBase))) {
				rdd = (RDDBase) rddType.InvokeMember(null, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, null, new object[0]);
			}
			return rdd;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/VODBDelete/*" />
		public static bool VODBDelete() {
			bool r=false;
			RDDBase rdd= CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBDELETE");
			
			if (rdd!=null) {
				lock(rdd) {
					r=rdd.DeleteRecord();
				}
			}
			return r;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/VODBLocate/*" />
		public static bool VODBLocate(__Usual uCobFor, __Usual uCobWhile, int nNext, __Usual uRecId, bool lRest) {
			bool r=false;
			RDDBase rdd= CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBLOCATE");
			DBSCOPEINFO sinfo;
			IntPtr pResults = IntPtr.Zero;
			
			if (rdd!=null) {
				// The scope is built from the arguments. A record ID is set only when one is
				// supplied, and the for and while values must convert to Codeblock.
				sinfo = new DBSCOPEINFO();
				sinfo.itmCobFor=(Vulcan.Codeblock)uCobFor;
				sinfo.itmCobWhile=(Vulcan.Codeblock)uCobWhile;
				sinfo.fRest=lRest;
				sinfo.lNext=nNext;
				if (!IsNil(uRecId)) {
					sinfo.itmRecID=__Usual.ToObject(uRecId);
				}
				// SetScope and SkipScope run under one lock, so the scope that was just set is the
				// one used to skip forward one match.
				lock(rdd) {
					rdd.SetScope(sinfo, ref pResults);
					r=rdd.SkipScope(pResults, 1);
				}
			}
			return r;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/DBRUnlock/*" />
		[ClipperCallingConvention(new string[] { "uRecID" })]
		public static bool DBRUnlock(params __Usual[] a) {
			__Usual uRecId = default(__Usual);
			if (a != null) {
				switch (a.Length) {
					case 0:
						break;
					default:
						uRecId=a[0];
						break;
				}
			}
			var r = VODBUnlock(uRecId);
			if (!r) {
				r = (bool) DoError("DBRUNLOCK");
			}
			return r;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/FFlush/*" />
		public static unsafe void FFlush(void* pHandle) {
			FCommit(pHandle);
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/IsSpace/*" />
		public static bool IsSpace(string c) {
			var res=false;
			if (!string.IsNullOrEmpty(c)) {
				res = char.IsWhiteSpace(c, 0);
			}
			return res;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/IsSpace2/*" />
		public static bool IsSpace(__Psz c) {
			var res=false;
			// A null psz gives false. Otherwise the first byte is widened to a char and tested.
			if (c != new __Psz((string)null)) {
				res = char.IsWhiteSpace((char)c[0]);
			}
			return res;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/Occurs/*" />
		public static uint Occurs(string cSearch, string cTarget) {
			// Counts from offset 0 of cTarget.
			return Occurs3(cSearch, cTarget, 0);
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/ConDate/*" />
		public static __VODate ConDate(uint nYear, uint nMonth, uint nDay) {
			// Only two-digit years are adjusted. A year at or above EpochYear goes into the
			// century before EpochCent, and a smaller year goes into EpochCent's century. For
			// example, with EpochYear 50 and EpochCent 2000, year 70 gives 70 - 100 + 2000 = 1970
			// and year 20 gives 2020. Years of 100 or more pass through unchanged.
			if (nYear < 100U) {
				if (nYear >= State.EpochYear) {
					nYear -= 100U;
				}
				nYear += unchecked(State.EpochCent);
			}
			return new __VODate((int)nYear, (int)nMonth, (int)nDay);
		}

				/// <summary>
				/// nStart is 1-based, zero throws, and a negative value counts back from the end
				/// (-1 is the last character). The block is called with each character and its
				/// position, and the original string is always returned. A count of 0 calls the
				/// block for no character.
				/// </summary>
				internal static string _SEvalHelper(string cString, Codeblock cbBlock, int nStart, int nCount) {
			string result;
			var length= cString.Length;
			var cResuilt="";
			if (nStart == 0) {
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:_SEVALHELPER", nameof(nStart), 3, SR.GetString("ArgCannotBeZero"), new __Array(new __Usual[] { nStart }));
			}
			if (nCount != 0) {
				if (nStart < 0) {
					nStart= length+1+nStart;
				}
				if (nCount > 0) {
					
					int num;
					// A positive count walks forward and stops at the string length. For "abc"
					// with start 2 and count 5, endIndex = min(6, 3) = 3, so positions 2 and 3 are
					// visited.
					var endIndex = Math.Min(nStart+(nCount-1), length);
					for (num=nStart; num<=endIndex; ++num) {
						Eval(cbBlock, new __Usual[] { new __Usual((object)cString[num-1]), num });
						cResuilt += cString[num-1].ToString();
 					}
					result = cString;
					return result;
				}
				{
					int num;
					// A negative count walks backward and stops at position 1. For "abc" with
					// start -1 (which becomes 3) and count -2, beginIndex = max(1, 2) = 2, so
					// positions 3 and 2 are visited.
					var beginIndex = Math.Max(1, nStart + nCount + 1);
					for (num=nStart; num >= beginIndex; --num) {
						Eval(cbBlock, new __Usual[] { new __Usual((object)cString[num-1]), num });
						cResuilt += cString [num-1].ToString();
					}

					result = cString;
					return result;
				}
			}
			result = cString;
			return result;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SEval/*" />
		public static string SEval(string cString, Codeblock cbBlock) {
			if (cString==null) {
				throw Error.NullArgumentError( "QUASATECFUNCS.FUNCTIONS:SEVAL", nameof(cString), 1);
			}
			if (cbBlock==null) {
				throw Error.NullArgumentError( "QUASATECFUNCS.FUNCTIONS:SEVAL", nameof(cbBlock), 2);
			}
			// Walks the whole string forward from position 1. An empty string gives a count of 0,
			// so the block is never called.
			string result = _SEvalHelper(cString, cbBlock, 1, cString.Length);
			return result;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/__CavoStr/*" />
		public static string __CavoStr(uint resid) {
			string result="";
			string name="";
			// Enum.GetName returns null for ids not defined in VOStringResources, and such ids
			// produce an explanatory message instead of a lookup.
			name = Enum.GetName(typeof(VOStringResources), (VOStringResources)resid);
			if (string.IsNullOrEmpty(name)) {
				result = ": attempted to load unknown string resource id " + resid.ToString();
				return result;
			}
			// The string is looked up in SR first, then in SR_VOSDK. If both are empty, a message
			// naming the resource is returned.
			result = SR.GetString(name);
			if (string.IsNullOrEmpty(result)) {
				result = SR_VOSDK.GetString(name);
			}
			if (string.IsNullOrEmpty(result)) {
				result = ": canot load string resource '"+name+ "'";
			}
			return result;
		}

		public static string Logic2Bin(bool l) {
			// Returns a one-character string whose code is 1 for true and 0 for false.
			return l ? "\u0001" : "\0";
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/SetMaxRegisteredAxitMethods/*" />
		[Obsolete("'SetMaxRegisteredAxitMethods()' is not supported and has no effect", false)]
		public static uint SetMaxRegisteredAxitMethods(uint dwCount) {
			// Does nothing and always returns 0, whatever the argument.
			return 0;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/_NPut/*" />
		public static unsafe void _NPut(__Psz p, uint dwOffset, byte b) {
			// Writes the byte at dwOffset from the start of the buffer, and only when the pointer
			// is not null.
			if (p!=new __Psz((string)null)) {
				((byte*)p)[dwOffset] = b;
			}
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/At3/*" />
		public static uint At3(string cSearch, string cTarget, uint nOffset) {
			// nOffset is a 0-based starting index and the result is a 1-based position, with 0
			// meaning not found. For example, At3("b", "abcb", 2) searches from index 2, finds
			// index 3 and returns 4. An empty search string, or an offset at or past the end,
			// returns 0.
			uint result=0U;
			if (!string.IsNullOrEmpty(cSearch) && nOffset < unchecked((uint)cTarget.Length)) {
				result = (uint)(cTarget.IndexOf(cSearch, unchecked((int)nOffset), StringComparison.Ordinal) + 1);
			}
			return result;
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/StrInt/*" />
		public static __Psz StrInt(int nNumber, uint nLength, uint nDecimals) {
			// Formats the integer as a float with Str3 and returns the text as a scratch psz.
			return StringToScratchPsz(Str3((__VOFloat)nNumber, nLength, nDecimals));
		}
		
		/// <include file="QuasaTecFuncs.xml" path="doc/Floor/*" />
		public static __Usual Floor(__Usual nValue) {
			__Usual res;
			if (nValue.IsInteger) {
				res = nValue;
			} else if (nValue.IsFloat) {
				double floor = (double)nValue;
				floor = Math.Floor(floor);
				if (floor <= 2147483647.0 && floor >= -2147483648.0) {
					res = Convert.ToInt32(floor);
				} else {
					res = floor;
				}
			} else {
				throw Error.ArgumentError( "QUASATECFUNCS.FUNCTIONS:FLOOR", nameof(nValue), 1, SR.GetString("ArgNotNumeric"), new __Array(new __Usual[] { nValue }));
			}
			return res;
		}

		[ClipperCallingConvention(new string[] { "nFieldPos", "cFileName", "nMode" })]
		public static bool BLOBExport(params __Usual[] a) {
			__Usual uFile = default(__Usual);
			__Usual uName = default(__Usual);
			__Usual uMode = default(__Usual);
			if (a != null) {
				switch (a.Length) {
					case 0:
						break;
					case 1:
						uFile=a[0];
						break;
					case 2:
						uFile=a[0];
						uName=a[1];
						break;
					default:
						uFile=a[0];
						uName=a[1];
						uMode=a[2];
						break;
				}
			}
			// The mode goes to DBInfo before the export call.
			DBInfo(219, uMode);
			var r = VODBFileGet(unchecked((uint)uFile), (string) uName);
			if (!r) {
				DoError( "BLOBEXPORT");
			}
			return r;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/Oem2OAnsiA/*" />
		[Obsolete("'Oem2OAnsiA()' is not supported, use Oem2Ansi() or Oem2AnsiBuff() instead", true)]
		public static string Oem2OAnsiA(string c) {
			// Returns its input unchanged. Because the Obsolete attribute's error flag is true,
			// compiled calls to it are rejected.
			return c;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/OrdFor/*" />
		[ClipperCallingConvention(new string[] { "uOrder", "cOrdBag", "cFor" })]
		public static __Usual OrdFor(params __Usual[] a) {
			__Usual uOrder = default(__Usual);
			__Usual cOrdBag = default(__Usual);
			__Usual cFor = default(__Usual);
			if (a != null) {
				switch (a.Length) {
					case 0:
						break;
					case 1:
						uOrder=a[0];
						break;
					case 2:
						uOrder=a[0];
						cOrdBag=a[1];
						break;
					default:
						uOrder=a[0];
						cOrdBag=a[1];
						cFor=a[2];
						break;
				}
			}
			// A missing order bag becomes "", and a non-string cFor becomes NIL before the
			// DBOrderInfo call.
			if (IsNil(cOrdBag)) {
				cOrdBag = "";
			}
			if (!IsString(cFor)) {
				cFor = __Usual._NIL;
			}
			__Usual r;
			r = DBOrderInfo(1, cOrdBag, uOrder, cFor);
			return r;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/String2Psz/*" />
		public static __Psz String2Psz(string s) {
			return new __Psz(s);
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/SetIntl/*" />
		public static bool _SetIntl() {
			// Always returns true, and the overload below ignores its argument.
			return true;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/SetIntl2/*" />
		public static bool _SetIntl(bool lNewSetting) {
			return true;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/OleDateTimeAsDate/*" />
		[ClipperCallingConvention(new string[] { "lSet" })]
		public static bool OleDateTimeAsDate(params __Usual[] a) {
			__Usual lSet = default(__Usual);
			if (a != null) {
				switch (a.Length) {
					case 0:
						break;
					default:
						lSet=a[0];
						break;
				}
			}
			// The Monitor serializes first-call initialization. State 0 means not yet set up, 2
			// means initialization is under way, and 1 means done. Seeing 2 means initialization
			// was re-entered, which throws. The finally block marks the flag done even if the body
			// throws.
			Monitor.Enter(lAsDateInitFlag);
			try {
				if (lAsDateInitFlag.State == 0) {
					lAsDateInitFlag.State = 2;
					_StaticLocal_QuasaTecFuncs_Functions_OleDateTimeAsDate_5_12_lAsDate = false;
				} else if (lAsDateInitFlag.State == 2) {
					throw new StaticLocalInitException();
				}
			} finally {
				lAsDateInitFlag.State = 1;
				Monitor.Exit(lAsDateInitFlag);
			}
			// A logical argument replaces the stored setting. The value returned is the setting
			// after any change, not the one before it.
			if (IsLogic(lSet)) {
				_StaticLocal_QuasaTecFuncs_Functions_OleDateTimeAsDate_5_12_lAsDate = (bool) lSet;
			}
			bool res;
			res = _StaticLocal_QuasaTecFuncs_Functions_OleDateTimeAsDate_5_12_lAsDate;
			return res;
		}

		/// <include file="QuasaTecFuncs.xml" path="doc/SetLiteral/*" />
		[ClipperCallingConvention(new string[] { "nOrdinal", "cNew", "lSetDefault" })]
		public static __Usual SetLiteral(params __Usual[] a) {
			__Usual cNew = default(__Usual);
			__Usual nOrdinal = default(__Usual);
			__Usual lSetDefault = default(__Usual);
			if (a != null) {
				switch (a.Length) {
					case 0:
						break;
					case 1:
						nOrdinal=a[0];
						break;
					case 2:
						nOrdinal=a[0];
						cNew=a[1];
						break;
					default:
						nOrdinal=a[0];
						cNew=a[1];
						lSetDefault=a[2];
						break;
				}
			}
			string cNewStr = "";
			// aLiteral and lInit each have their own once-only flag. On the first call the array
			// starts empty and lInit is false, which triggers the table fill below.
			Monitor.Enter(aLiteralInitFlag);
			try {
				if (aLiteralInitFlag.State == 0) {
					aLiteralInitFlag.State = 2;
					_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral = new __Array(new __Usual[0]);
				} else if (aLiteralInitFlag.State == 2) {
					throw new StaticLocalInitException();
				}
			} finally {
				aLiteralInitFlag.State = 1;
				Monitor.Exit(aLiteralInitFlag);
			}
			Monitor.Enter(lInitInitFlag);
			try {
				if (lInitInitFlag.State == 0) {
					lInitInitFlag.State = 2;
					_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1111_9_lInit = false;
				} else if (lInitInitFlag.State == 2) {
					throw new StaticLocalInitException();
				}
			} finally {
				lInitInitFlag.State = 1;
				Monitor.Exit(lInitInitFlag);
			}
			if (!_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1111_9_lInit) {
				// Builds a 10-element table and fills the first eight slots with the short and
				// long forms of true, false, yes and no from the string resources.
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral = ArrayNew(new __Usual[] { 10 });
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_SHORT_TRUE), 0);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_SHORT_FALSE), 1);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_LONG_TRUE), 2);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_LONG_FALSE), 3);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_SHORT_YES), 4);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_SHORT_NO), 5);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_LONG_YES), 6);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(_GetStringDXAX(VOStringResources.RT_MSG_LONG_NO), 7);
				_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1111_9_lInit = true;
			}
			if (!IsNumeric(nOrdinal)) {
				cNewStr = "";
			} else {
				if (!IsLogic(lSetDefault)) {
					lSetDefault = false;
				}
				int n;
				// The ordinal is turned into a 1-based slot by subtracting RT_MSG_LITERAL, so
				// RT_MSG_LITERAL + 1 selects slot 1 (the short true text). Ordinals outside slots
				// 1 to 10, and non-numeric ordinals, return "".
				n = (int)(nOrdinal - new __Usual((object)VOStringResources.RT_MSG_LITERAL));
				if (n >=1 && n<=10) {
					// The slot's text is captured before any change, so the call returns the value
					// being replaced.
					cNewStr = (string) _StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__GetElement(n-1);
					// A NIL cNew clears the slot only when lSetDefault is true. Any other cNew
					// always replaces the slot.
					if (IsNil(cNew)) {
						if ((bool) lSetDefault) {
							_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(cNew, n-1);
						}
					} else {
						_StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral.__SetElement(cNew, n-1);
					}
				} else {
					cNewStr = "";
				}
			}
			return cNewStr;
		}
	}
}
