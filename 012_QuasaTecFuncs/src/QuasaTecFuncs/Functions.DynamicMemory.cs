/*
 * Provides legacy runtime functions on the partial Functions class. Most members are obsolete
 * stubs that return fixed defaults. The working members cover substrings, number formatting, field
 * writes by name, workarea selection, table creation, file search and directory changes. Several
 * of them share runtime state: the current workarea and a workarea stack, the shared scratch byte
 * buffer, and Runtime.State.FPathName, which FindFileInPath fills in. Table creation passes
 * through three VODBCreate overloads, from an RDD name list to an RDD name to a System.Type.
 * FieldPutAlias switches the current workarea and restores it whatever the outcome.
 */
#pragma warning disable 169

using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows;
using Drawing = System.Drawing;
using IO = System.IO;
using Windows = System.Windows;

using Vulcan;
using Vulcan.Runtime;
using Runtime = Vulcan.Runtime;
using RDD = Vulcan.RDD;
using Internal = Vulcan.Internal;


namespace QuasaTecFuncs {
	public sealed partial class Functions {

		/// <summary>
		/// An Obsolete attribute whose second argument is true turns every call site into a compile
		/// error, so bodies like this one only return a default (NIL here) and never run from
		/// compiled callers.
		/// </summary>
		[System.Obsolete("'_GetFirstParam()' is not supported", true)]
		unsafe public static Vulcan.__Usual _GetFirstParam(ref void* pptrStart, void* ptrFirst, uint dwTypeFirst, uint dwType) {
			Vulcan.__Usual RetVal = Vulcan.__Usual._NIL;
			return RetVal;
		}

		[System.Obsolete("'_RegisterExit()' is not supported.  Use an event handler added to the AppDomain.CurrentDomain:ProcessExit event instead", true)]
		unsafe public static bool _RegisterExit(void* ptrFunc) {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'_VOFreeLibrary()' is not supported. Assemblies cannot be unloaded.", true)]
		unsafe public static bool _VOFreeLibrary(void* hModule) {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'_VOLoadLibrary()' is not supported, use VulcanLoadLibrary() instead.", true)]
		unsafe public static void* _VOLoadLibrary(string libPath) {
			void* RetVal = null;
			return RetVal;
		}

		/// <summary>
		/// Takes a 1-based start, with 0 treated as 1 and a negative start counted from the end.
		/// For example, "abcdef" with nStart -2 becomes 6-2+1 = 5; a negative nLength becomes 6, is
		/// clamped to min(6-5+1, 6) = 2, and the result is "ef". A start beyond the string, or one
		/// still below 1 after adjustment, yields "".
		/// </summary>
		internal static string __SubStr(string c, int nStart, int nLength) {
			string RetVal;
			string cDest="";
			if (nStart == 0)
				nStart = 1;	// Compatibility
			if (nStart < 0)
				nStart = c.Length + nStart + 1;
			// A negative length means "to the end"; the clamp below then keeps Substring inside
			// the string.
			if (nLength < 0)
				nLength = c.Length;
			if (nStart <= c.Length && nStart > 0) {
				nLength = Math.Min(c.Length - nStart + 1, nLength);
				cDest = c.Substring(nStart -1,nLength);
			}
			RetVal = cDest;
			return RetVal;
		}

		[System.Obsolete("'Buffer()' is not supported, use MemAlloc() and MemFree() instead", true)]
		public static string Buffer(uint n) {
			string RetVal = null;
			return RetVal;
		}

		/// <summary>
		/// Without the true flag, Obsolete only produces a warning, so existing calls still compile
		/// and simply do nothing.
		/// </summary>
		[System.Obsolete("'Collect()' is not supported and has no effect")]
		public static void Collect() {
			return;
		}

		/// <summary>
		/// nLength 0 falls back to the runtime Digits setting, and nDecimals UInt32.MaxValue means
		/// use the number's own decimals. If the width cannot hold the decimals plus a point and
		/// one digit, the result is all asterisks. For example, nLength 4 with nDecimals 3 gives 4
		/// &lt; 5, so "****". An nLength of UInt32.MaxValue skips this check.
		/// </summary>
		public static string Str3(__VOFloat nNumber, uint nLength, uint nDecimals) {
			string RetVal;

			if (nLength == 0)
				nLength = (uint)Runtime.State.Digits;
			if (nDecimals == UInt32.MaxValue)
				nDecimals = (uint)nNumber.Decimals;
			if (nDecimals > 0 && nLength != UInt32.MaxValue && nLength < nDecimals + 2)
				RetVal = new String('*', (int)nLength);
			else
				RetVal = Str2(nNumber, nLength, nDecimals);
			return RetVal;
		}

		[System.Obsolete("'CollectCount()' is not supported", true)]
		public static uint CollectCount() {
			uint RetVal = 0;
			return RetVal;
		}

		[System.Obsolete("'CreateVOThread()' is not supported. Use System.Threading.Thread to create threads", true)]
		unsafe public static void* CreateVOThread(void* pSecAttr, uint nStackSize, void* pFunc, void* pParam, uint dwFlags, uint* pdwID) {
			void* RetVal = null;
			return RetVal;
		}

		[System.Obsolete("'DynCheckError()' is not supported and always returns 0")]
		public static uint DynCheckError() {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// Resolves the field in the current workarea; position 0 means no such field and raises DB
		/// error 1009 instead of writing.
		/// </summary>
		public static Vulcan.__Usual FieldPutSym(__Symbol symField, __Usual uValue) {
			Vulcan.__Usual RetVal;
			uint wPos = FieldPosSym(symField);
			if (wPos == 0)
				throw Vulcan.Error.VODBError(1u, 1009u, new Vulcan.__Array(symField));
			RetVal = FieldPut(wPos, uValue);
			return RetVal;
		}

		/// <summary>
		/// Counts carriage returns plus one, so only '\r' ends a line: "a\r\nb" gives 2, "a\r" also
		/// gives 2, and "a\nb" gives 1. A null or empty string gives 0.
		/// </summary>
		public static uint MemLines(string c) {
			uint RetVal;
			int len;
			int i;
			uint l=0;
			if (!String.IsNullOrEmpty(c)){
				len = c.Length;
				l = 1;
				for (i=0; i < len; i++){
					if (c[i] == '\r')
						l += 1;
				}
			}
			RetVal = l;
			return RetVal;
		}

		[System.Obsolete("'DynInfoMax()' is not supported", true)]
		public static uint DynInfoMax() {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// The current area is saved first so that the finally block can restore it after success,
		/// an error raised here, or an exception thrown by FieldPut.
		/// </summary>
		public static Vulcan.__Usual FieldPutAlias(__Symbol symAlias, __Symbol symField, __Usual uValue) {
			Vulcan.__Usual RetVal;
			uint wArea;
			uint wPos;
			wArea = VODBGetSelect();
			Vulcan.__Usual RetVal0;
			try {
				// Select returns 0 for an alias that is not open, which is reported as DB error
				// 1010 before any area switch.
				wPos = Select((string)symAlias);
				if (wPos == 0)
					throw Vulcan.Error.VODBError(1u, 1010u, new Vulcan.__Array(symAlias));
				VODBSetSelect((int)wPos);
				wPos = FieldPosSym(symField);
				if (wPos == 0) {
					VODBSetSelect((int)wArea);
					throw Vulcan.Error.VODBError(1u, 1009u, new Vulcan.__Array(symField));
				}
				RetVal0 = FieldPut(wPos, uValue);
			}
			finally {
				VODBSetSelect((int)wArea);
			}
			
			RetVal = RetVal0;
			return RetVal;
		}

		[System.Obsolete("'DynInfoSize()' is not supported", true)]
		public static uint DynInfoSize() {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// Each listed RDD that is registered is loaded, but sRDD is reassigned on every pass, so
		/// only the last list entry decides the driver. If that entry is not registered, or the
		/// list is empty, the result is false and no table is created.
		/// </summary>
		public static bool VODBCreate(string cName, __Array aStru, _RDDLIST rddList, bool lNew, string cAlias, string cDelim, bool lKeep, bool lJustOpen) {
			uint i;
			RegisteredRDD sRDD = null;
			bool RetVal0 = false;
			bool RetVal;
			for (i= 1 ; i <= ((uint)rddList.atomRddName.Length) ; i++) {
				sRDD = RegisteredRDD.Find((__Symbol)rddList.atomRddName[(int)i-1]);
				if (sRDD != null)
					sRDD.Load();
			}
			if (sRDD != null)
				RetVal0 = VODBCreate(cName, aStru, sRDD.RddType, lNew, cAlias, cDelim, lKeep, lJustOpen);
			RetVal = RetVal0;
			return RetVal;
		}

		/// <summary>
		/// Maps an RDD name to its driver type; an unknown name reports error 1015 on argument 3
		/// and returns false without calling the type overload.
		/// </summary>
		public static bool VODBCreate(string cName, __Array aStru, string rddName, bool lNew, string cAlias, string cDelim, bool lKeep, bool lJustOpen) {
			bool RetVal;
			System.Type rddType = RDDFindType(rddName);
			bool lSuccess=false;
			if (rddType == null) // error
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 1015u, "rddName", 3u, new Vulcan.__Array(rddName));
			else
				lSuccess = VODBCreate(cName, aStru, rddType, lNew, cAlias, cDelim, lKeep, lJustOpen);
			RetVal = lSuccess;
			return RetVal;
		}

		/// <summary>
		/// The core create routine. It validates the name and structure, optionally selects a new
		/// area, resolves and checks the alias, binds a new driver instance to the current
		/// workarea, then creates (or opens) the file. wArea is filled by VODBSelect when lNew is
		/// set, and it is used at the end to make that area current again.
		/// </summary>
		public static bool VODBCreate(string cName, __Array aStru, System.Type rddType, bool lNew, string cAlias, string cDelim, bool lKeep, bool lJustOpen) {
			bool RetVal;
			uint wArea=0;
			bool lSuccess=false;
			if (String.IsNullOrEmpty(cName))
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 1005u, "cName", 1u, new Vulcan.__Array(cName));
			else if (aStru == null)
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 1005u, "aStru", 2u);
			else{
				// Assignment inside the condition: lSuccess takes VODBSelect's result only when
				// lNew is set; otherwise the branch sets it to true directly.
				if (lNew && !(lSuccess = VODBSelect(0, ref wArea)))
					_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 20u, 1032u);
				else
					lSuccess = true;
			}
			uint wCurrentWA;
			wCurrentWA = Runtime.State.CurrentWorkarea;
			// When no new area is requested, whatever table occupies the current workarea is
			// closed so the new one can take its place.
			if (!lNew)
				RDD.RDDBase.CloseArea(wCurrentWA);
			// An empty alias is derived from the file name; the result, given or derived, must
			// then pass IsAlias or error 1011 is reported.
			if (lSuccess && String.IsNullOrEmpty(cAlias) && !(lSuccess = AliasFromFileName(cName, ref cAlias)))
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 1010u, "cAlias", 5u, new Vulcan.__Array(cAlias));
			if (lSuccess && !(lSuccess = IsAlias(cAlias)))
				_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 1011u, "cAlias", 5u, new Vulcan.__Array(cAlias));
			if (lSuccess) {
				RDD.RDDBase rdd = CreateRdd(rddType);
				if (rdd == null) { // error
					_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBCREATE", 1030u, "rddType", 3u, new Vulcan.__Array((__Usual)(object)rddType));
					lSuccess = false;
				}
				else {		// create db
					// The alias is stored in upper case, and SetArea attaches the fresh driver to
					// the current workarea under that alias.
					cAlias = cAlias.ToUpperInvariant();
					lSuccess = RDD.RDDBase.SetArea(Runtime.State.CurrentWorkarea, cAlias, rdd);
					// The delimiter is handed to the driver through Info before the fields and
					// file are set up, so creation or opening already uses it.
					if (!String.IsNullOrEmpty(cDelim)) {
						Object RddDataObject = cDelim;
						rdd.Info(RDD.DBInfo.DBI_SETDELIMITER, ref RddDataObject);
					}
					if (lSuccess) {
						// The array structure is converted by _A2DStruct into the driver's field
						// definitions before the file is created or opened.
						lSuccess = rdd.CreateFields(_A2DStruct(aStru));
						RDD.DBOPENINFO dboi = new RDD.DBOPENINFO();

						// For "C:\data\cust.dbf", sName becomes "C:\data\cust" and sExt ".dbf".
						// For "cust." GetExtension returns "", so the explicit "." is stored to
						// mark an intentionally empty extension.
						dboi.sName = IO.Path.ChangeExtension(cName, null);
						dboi.sExt = IO.Path.GetExtension(cName);
						if (__StringEquals(Right(cName, 1), "."))
							dboi.sExt = ".";

						// The table is opened exclusive and writable, and it is bound to the same
						// workarea the driver was attached to.
						dboi.fShared = false;
						dboi.fReadOnly = false;
						dboi.sAlias = cAlias;
						dboi.uiArea = Runtime.State.CurrentWorkarea;

						// lJustOpen opens an existing file through the prepared driver instead of
						// creating a new one.
						if (lJustOpen)
							lSuccess = rdd.Open(dboi);
						else
							lSuccess = rdd.Create(dboi);
					}
				}
			
				// Unless the caller asks to keep it, the new table is closed at once and the area
				// saved by VODBSelect becomes current again.
				if (lSuccess && !lKeep) { 
					lSuccess = RDD.RDDBase.CloseArea(Runtime.State.CurrentWorkarea);
					if (wArea != 0)
						Runtime.State.CurrentWorkarea = wArea;
				}
			}

			RetVal = lSuccess;
			return RetVal;
		}

		/// <summary>
		/// A NIL record id is replaced by the current record number. uValue is both input (passed
		/// when not NIL) and output (always overwritten from the driver's value). nOrdinal is cast
		/// directly to the DBRecordInfo enum. The result is false when no workarea is current.
		/// </summary>
		public static bool VODBRecordInfo(uint nOrdinal, __Usual uRecID, ref __Usual uValue) {
			bool RetVal;
			bool lSuccess = false;
			object oRecno = null;
			object oValue = null;

			RDD.RDDBase rddx;
			rddx = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBRECORDINFO");
			if (rddx != null) {
				if (IsNil(uRecID)) {
					rddx.Recno(ref oRecno);
					uRecID = new __Usual(oRecno);
				}
				if (!IsNil(uValue))
					oValue = __Usual.ToObject(uValue);
				lSuccess = rddx.RecInfo(__Usual.ToObject(uRecID), (RDD.DBRecordInfo)nOrdinal, ref oValue);
				uValue = new __Usual(oValue);
			}
			RetVal = lSuccess;
			return RetVal;
		}

		[System.Obsolete("'DynInfoUsed()' is not supported", true)]
		public static uint DynInfoUsed() {
			uint RetVal = 0;
			return RetVal;
		}

		[System.Obsolete("'DynLock()' is not supported and has no effect")]
		public static void DynLock() {
			return;
		}

		[System.Obsolete("DynToOldSpace() is not supported", true)]
		public static Vulcan.__Usual DynToOldSpace(__Usual u) {
			Vulcan.__Usual RetVal = Vulcan.__Usual._NIL;
			return RetVal;
		}

		[System.Obsolete("DynToOldSpaceFloat() is not supported (FLOAT is not a reference type in Vulcan.NET)", true)]
		public static __VOFloat DynToOldSpaceFloat(__VOFloat f) {
			__VOFloat RetVal = new __VOFloat(0.0, 0, 0);
			return RetVal;
		}

		/// <summary>
		/// Returns the count of UTF-16 code units, not bytes, so multi-byte text is not counted as
		/// it would be in an ANSI encoding.
		/// </summary>
		public static uint MBLen(string s) {
			uint RetVal = (uint)s.Length;
			return RetVal;
		}

		[System.Obsolete("DynToOldSpaceObject() is not supported", true)]
		public static object DynToOldSpaceObject(object o) {
			object RetVal = null;
			return RetVal;
		}

		/// <summary>
		/// Returns 0 on success and -1 if CreateDirectory throws for any reason. CreateDirectory
		/// also creates missing parent folders and succeeds if the folder already exists.
		/// </summary>
		public static int DirMake(string c) {
			int RetVal;
			int ret=0;
			try {
//BEGIN SEQUENCE
				Vulcan.Internal.CompilerServices.EnterBeginSequence();try{
					IO.Directory.CreateDirectory(c);
				}
				finally{Vulcan.Internal.CompilerServices.ExitBeginSequence();}
			} catch  {
				ret = -1;
			}
			RetVal = ret;
			return RetVal;
		}

		[System.Obsolete("DynToOldSpaceString() is not supported (System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi() may be a possible alternative)", true)]
		public static string DynToOldSpaceString(string s) {
			string RetVal = null;
			return RetVal;
		}

		/// <summary>
		/// The drive argument is ignored; the result always describes the process's current
		/// directory.
		/// </summary>
		public static string CurDir(string cDisk) {
			string RetVal = CurDir();
			return RetVal;
		}

		/// <summary>
		/// No drive and no leading separator are returned, so at a root directory the result is "".
		/// </summary>
		public static string CurDir() {
			string RetVal;
			string dir="";

			dir = IO.Directory.GetCurrentDirectory();
			// Removes the root with its drive, e.g. "C:\xxx" to "xxx" and "/home/xxx" to "home/xxx".
			dir = dir.Substring(IO.Path.GetPathRoot(dir).Length);
			RetVal = dir;
			return RetVal;
		}

		[System.Obsolete("'DynUnlock()' is not supported and has no effect")]
		public static void DynUnLock() {
			return;
		}

		[Internal.ClipperCallingConvention(new string[]{"w"})]
		[System.Obsolete("ErrorCount() is not supported", true)]
		public static uint ErrorCount(params __Usual[] args) {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// If the last character matches the volume or directory separator, "*.*" is appended so
		/// the spec matches every file there. For example, "C:\data\" becomes "C:\data\*.*".
		/// </summary>
		public static string GetFMask(string cFileSpec) {
			if (InStr(Right(cFileSpec,1u),System.IO.Path.VolumeSeparatorChar.ToString()+System.IO.Path.DirectorySeparatorChar.ToString()))
				cFileSpec += "*.*";
			string RetVal = cFileSpec;
			return RetVal;
		}

		[System.Obsolete("ErrorGen() is not supported", true)]
		public static void ErrorGen() {
			return;
		}

		[System.Obsolete("'ExitVOThread()' is not supported. Use System.Threading.Thread to manipulate threads", true)]
		public static void ExitVOThread(int nExitCode) {
			return;
		}

		/// <summary>
		/// Copies the string into the shared scratch buffer as 8-bit characters, keeping only the
		/// low byte of each char, so U+00E9 becomes 0xE9 and chars above 0xFF lose their high byte.
		/// The size (n+1, which includes the terminator) is set before the pointer is read. The
		/// returned pointer refers to that shared buffer rather than to a fresh allocation.
		/// </summary>
		unsafe internal static __Psz StringToScratchPsz(string s) {
			__Psz RetVal;
			byte* cp;
			int cCount;
			int n = s.Length;
			State.ScratchDataSize = n + 1;
			cp = State.ScratchData;
			for (cCount=0; cCount <= n - 1; cCount += 1){
				cp[cCount] = (byte)((uint)s[cCount] & 0xFFu);
			}
			cp[n] = 0;	// NULL terminate string ...

			RetVal = new __Psz((IntPtr)cp);
			return RetVal;
		}

		[System.Obsolete("F2Bin() is not supported, use Real82Bin() instead", true)]
		public static string F2Bin(__VOFloat n) {
			string RetVal = "";
			return RetVal;
		}

		[System.Obsolete("'FxOpen()' is not currently supported", true)]
		unsafe public static void* FxOpen(string cFile, uint dwMode, string cPath) {
			void* RetVal;
			RetVal = (Int32*)-1;
			return RetVal;
		}

		/// <summary>
		/// Searches for a file and records the chosen path in Runtime.State.FPathName even on
		/// failure, in which case it holds the first candidate that was tried. A name without
		/// wildcards is tested as given, then under the default directory, then in each search
		/// path. A name with '*' or '?' is resolved through _FindEntries, taking the first match.
		/// </summary>
		internal static bool FindFileInPath(string cFileSpec) {
			bool RetVal;
			string cFNameFull="";
			Runtime.State.FPathName = "";
			bool lSuccess;
			if ((cFileSpec.IndexOfAny(new char[] { '*', '?' }) == -1)) {
				lSuccess = IO.File.Exists(cFileSpec);
				// Rooted names are never retried elsewhere; a relative name that does not exist as
				// given goes on to the default directory and the search paths.
				if (!lSuccess && !IO.Path.IsPathRooted(cFileSpec))	{
					if (!String.IsNullOrEmpty(State.Default)) {
						cFNameFull = IO.Path.Combine(State.Default, cFileSpec);
						Runtime.State.FPathName = cFNameFull;
						lSuccess = IO.File.Exists(cFNameFull);
						if (lSuccess)
							Runtime.State.FPathName = IO.Path.GetFullPath(cFNameFull);
					}
					if (!lSuccess) {
						string[] pathArray = State.PathArray;
						int j = pathArray.Length;
						// With no configured search paths, the PATH environment variable is used
						// instead, with quotes removed and empty entries dropped.
						if (j == 0) {
							cFNameFull = Environment.GetEnvironmentVariable("PATH");
							if (cFNameFull != null) {
								cFNameFull = cFNameFull.Replace("\"", "");
								pathArray = cFNameFull.Split(new char[] { IO.Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);
								j = pathArray.Length;
							}
						}

						// FPathName is still empty only when no default directory was tried, so it
						// gets the first path-list candidate as a fallback report value.
						if (j > 0 && Runtime.State.FPathName == "")
							Runtime.State.FPathName = IO.Path.Combine(pathArray[0], cFileSpec);
						// The loop runs from 1 to j and indexes i-1, so it visits every path entry
						// in order and stops at the first one that contains the file.
						for (int i=1; i <= j; i += 1){
							cFNameFull = IO.Path.Combine(pathArray[i-1], cFileSpec);
							lSuccess = IO.File.Exists(cFNameFull);
							if (lSuccess) {
								Runtime.State.FPathName = IO.Path.GetFullPath(cFNameFull);
								break;
							}
						}
					}
				}
				else
					Runtime.State.FPathName = IO.Path.GetFullPath(cFileSpec);
				
			}
			else {
				// A rooted wildcard spec is searched only in its own directory, and the first
				// entry found is reported.
				if (IO.Path.IsPathRooted(cFileSpec)) {
					string[] fNames = _FindEntries(IO.Path.GetDirectoryName(cFileSpec),IO.Path.GetFileName(cFileSpec), false);
					lSuccess = fNames.Length > 0;
					if (lSuccess)
						Runtime.State.FPathName = fNames[0];
					else
						Runtime.State.FPathName = cFileSpec;
				}
				else {
					// A relative wildcard spec is tried in the current directory, then in the
					// default directory, then in each search path, stopping at the first directory
					// with a match.
					cFNameFull = IO.Path.Combine(Environment.CurrentDirectory, cFileSpec);
					string[] fNames = _FindEntries(IO.Path.GetDirectoryName(cFNameFull),IO.Path.GetFileName(cFNameFull), false);
					lSuccess = fNames.Length > 0;
					if (lSuccess)
						Runtime.State.FPathName = fNames[0];
					else
						Runtime.State.FPathName = cFNameFull;
					if (!lSuccess && !String.IsNullOrEmpty(State.Default)) {
						cFNameFull = IO.Path.Combine(State.Default, cFileSpec);
						fNames = _FindEntries(IO.Path.GetDirectoryName(cFNameFull),IO.Path.GetFileName(cFNameFull), false);
						lSuccess = fNames.Length > 0;
 						if (lSuccess)
							Runtime.State.FPathName = fNames[0];
					}
					if (!lSuccess) {
						string[] pathArray = State.PathArray;
						int j = pathArray.Length;

						if (j == 0) {
							cFNameFull = Environment.GetEnvironmentVariable("PATH");

							if (cFNameFull != null) {
								cFNameFull = cFNameFull.Replace("\"", "");
								pathArray = cFNameFull.Split(new char[] { IO.Path.PathSeparator }, StringSplitOptions.RemoveEmptyEntries);
								j = pathArray.Length;
							}
						}
						if (j > 0 && Runtime.State.FPathName == "")
							Runtime.State.FPathName = IO.Path.Combine(pathArray[0], cFileSpec);
						for (int i=1; i <= j; i += 1){
							cFNameFull = IO.Path.Combine(pathArray[i-1], cFileSpec);
							fNames = _FindEntries(IO.Path.GetDirectoryName(cFNameFull),IO.Path.GetFileName(cFNameFull), false);
							lSuccess = fNames.Length > 0;
							if (lSuccess) {
								Runtime.State.FPathName = fNames[0];
								break;
							}
						}
					}
				}
			}
			
			RetVal = lSuccess;
			return RetVal;
		}

		[System.Obsolete("'IsOldSpaceArray()' is not supported and always returns FALSE")]
		public static bool IsOldSpaceArray(__Array a) {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'IsOldSpaceObject()' is not supported and always returns FALSE")]
		public static bool IsOldSpaceObject(object o) {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'IsOldSpaceString()' is not supported and always returns FALSE")]
		public static bool IsOldSpaceString(string c) {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'MAssign()' is not supported", true)]
		public static __Usual MAssign(string cExp, __Usual xValue) {
			__Usual RetVal;
			RetVal = __Usual._NIL;
			return RetVal;
		}

		[System.Obsolete("'MCShort()' is not supported", true)]
		public static bool MCShort() {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'MCShort()' is not supported", true)]
		public static bool MCShort(bool l) {
			bool RetVal = false;
			return RetVal;
		}

		/// <summary>
		/// File.Move throws if the source is missing or the target exists. On success the file
		/// error is reset to 0; on failure _SetFError records an error derived from the exception
		/// and false is returned.
		/// </summary>
		public static bool FRename(string cSource, string cTarget) {
			bool RetVal;
			bool success=false;
			try {
				IO.File.Move(cSource, cTarget);
				FError(0);
				success = true;
			} catch (Exception ex) {
				_SetFError(ex);
			}
			RetVal = success;
			return RetVal;
		}

		/// <summary>
		/// The group argument is ignored, and the body would allocate through MemAlloc, but the
		/// true flag keeps callers from compiling.
		/// </summary>
		[System.Obsolete("'MemGrpAlloc()' is not supported, returning MemAlloc in stead", true)]
		unsafe public static void* MemGrpAlloc(uint nGroup, uint nSize) {
			void* RetVal = MemAlloc(nSize);
			return RetVal;
		}

		[System.Obsolete("'MemGrpCAlloc()' is not supported, returning MemCAlloc in stead", true)]
		unsafe public static void* MemGrpCAlloc(uint nGroup, uint wCount, uint wElSize) {
			void* RetVal = MemCAlloc(wCount, wElSize);
			return RetVal;
		}

		[System.Obsolete("'MemGrpClose()' is not supported", true)]
		public static uint MemGrpClose(uint dwGroup) {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// NIL returns the current area number. A value with type code 10 is treated as a symbol
		/// alias. A value with type code 7 is a string: a single letter A–J maps to areas 1–10 ("c"
		/// → 'C' = 67 → 3), a single digit selects that number, and "0" selects 0; any other string
		/// is used as an alias. All other values are cast to an int area number.
		/// </summary>
		[Internal.ClipperCallingConvention(new string[]{"xValue"})]
		internal static uint SelectWorkArea(params __Usual[] args) {
			uint RetVal;
			__Usual xValue = default(__Usual);
			if (args != null && args.Length > 0)
				xValue = args[0];
			if (IsNil(xValue))
				RetVal = VODBGetSelect();
			else {
				uint wArea;
				uint eValType = UsualType(xValue);
				if (eValType == 10u)
					wArea = VODBSymSelect((__Symbol)xValue);
				else if (eValType == 7u) {
					wArea = 0;   // Area 1 = A or a, not 0 or "0"
					// Val runs first, so a one-character digit string keeps its number, while a
					// letter overrides it when it falls in A–J; 'K' and later letters stay 0 and
					// fall through to alias lookup.
					if (((string)xValue).Length == 1) {
						wArea = (uint)Val((string)xValue);
						uint wLetter = Asc(Upper((string)xValue));
						if ((wLetter >= (Byte)'A') && (wLetter < (Byte)'K'))
							wArea = wLetter - 64u;
					}
					if (wArea != 0 || (__Usual) "0" == xValue)
						wArea = VODBSetSelect((int)wArea);
					else 
						wArea = VODBSymSelect((__Symbol)((string)xValue));
				}
				else					
					wArea = VODBSetSelect((Int32)xValue);
				RetVal = wArea;
			}
			return RetVal;
		}

		[System.Obsolete("'MemGrpOpen()' is not supported", true)]
		public static uint MemGrpOpen() {
			uint RetVal = 0;
			return RetVal;
		}

		[System.Obsolete("'MemVarBlock()' is not supported", true)]
		public static object MemVarBlock(string cVar) {
			object RetVal = null;
			return RetVal;
		}

		[System.Obsolete("'MemVarBlockSym()' is not supported", true)]
		public static object MemVarBlockSym(__Symbol cVar) {
			object RetVal = null;
			return RetVal;
		}

		[System.Obsolete("'MemVarGet()' is not supported", true)]
		public static __Usual MemVarGet(string cVar) {
			__Usual RetVal = __Usual._NIL;
			return RetVal;
		}

		[System.Obsolete("'MemVarPut()' is not supported", true)]
		public static __Usual MemVarPut(string cVar, __Usual uValue) {
			__Usual RetVal = __Usual._NIL;
			return RetVal;
		}

		[System.Obsolete("'MemWalk()' is not supported and always returns TRUE")]
		public static bool MemWalk() {
			bool RetVal = true;
			return RetVal;
		}

		[System.Obsolete("'OldSpaceFreeArray()' is not supported and has no effect")]
		public static void OldSpaceFreeArray(__Array a) {
			return;
		}

		[System.Obsolete("'RegisterAxit()' is not supported and has no effect.  Destructor method are registered automatically by the CLR.")]
		public static void RegisterAxit(object o) {
			return;
		}

		[System.Obsolete("'RegisterKid()' is not supported. Use System.Runtime.InteropServices.GCHandle instead.", true)]
		public static void RegisterKid(object o, int count, bool isPoly) {
			return;
		}

		[System.Obsolete("'SBToDB()' is not supported", true)]
		public static string SBToDB(string s) {
			string RetVal = s;
			return RetVal;
		}

		/// <summary>
		/// Both arguments are optional. A missing bag becomes "", and if VODBOrderInfo fails for
		/// ordinal 2 the key is returned as "" rather than NIL.
		/// </summary>
		[Internal.ClipperCallingConvention(new string[]{"uOrder","cOrdBag"})]
		public static string OrdKey(params __Usual[] args) {
			string RetVal;
			__Usual uOrder = default(__Usual);
			__Usual cOrdBag = default(__Usual);
			if (args != null && args.Length > 0) {
				uOrder = args[0];
				if (args.Length > 1)
					cOrdBag = args[1];
			}
			if (IsNil(cOrdBag))
				cOrdBag = (__Usual) "";
			__Usual uResult = default(__Usual);
			if (!VODBOrderInfo(2u, (string)cOrdBag, uOrder, ref uResult))
				uResult = (__Usual) "";
			RetVal = (string) uResult;
			return RetVal;
		}

		[Internal.ClipperCallingConvention(new string[]{})]
		[System.Obsolete("'SetDefaultDir()' is not supported", true)]
		public static void SetDefaultDir(params __Usual[] args)  {
			return;
		}

		/// <summary>
		/// Converts each element of the array, read through 0-based indexes, into a plain object in
		/// the same order; an empty array gives an empty object array.
		/// </summary>
		internal static object[] ArrayToObjects(__Array aValues) {
			object[] RetVal;
			object[] aReturns = new object[aValues.Length];
			for (int i=1; i <= aValues.Length; i += 1){
				aReturns[i-1] = __Usual.ToObject(aValues.__GetElement(i-1));
			}
			RetVal = aReturns;
			return RetVal;
		}

		[System.Obsolete("'GetDefaultDir()' is not supported", true)]
		[Internal.ClipperCallingConvention(new string[]{})]
		public static string GetDefaultDir(params __Usual[] args) {
			string RetVal = "";
			return RetVal;
		}

		/// <summary>
		/// The explicit false flag makes this a warning only, so callers compile and always receive
		/// 0.
		/// </summary>
		[System.Obsolete("'SetKidStackSpace()' is not supported and has no effect", false)]
		public static uint SetKidStackSpace(uint dwBytes) {
			uint RetVal = 0;
			return RetVal;
		}

		[System.Obsolete("'SetMaxDynSpace()' is not supported and has no effect", false)]
		public static uint SetMaxDynSpace(uint dwBytes) {
			uint RetVal = 0;
			return RetVal;
		}

		[System.Obsolete("'SetMaxRegisteredKids()' is not supported and has no effect", false)]
		public static uint SetMaxRegisteredKids(uint dwCount) {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// Looks up an existing symbol via __Symbol.Find without constructing a new one.
		/// </summary>
		public static __Symbol SysFindAtom(string s) {
			__Symbol RetVal = __Symbol.Find(s);
			return RetVal;
		}

		/// <summary>
		/// Converts the pointer string with Psz2String and then performs the same lookup as the
		/// string overload.
		/// </summary>
		public static __Symbol SysFindAtom(__Psz p) {
			__Symbol RetVal = __Symbol.Find(Psz2String(p));
			return RetVal;
		}

		[System.Diagnostics.DebuggerStepThroughAttribute()]
		public static void __pushWorkarea(__Usual alias) {
			uint wArea = Select(alias);
			if (wArea != 0)
				State.PushCurrentWorkarea(wArea);
			else
				throw Vulcan.Error.VODBError(1u, 1010u, new Vulcan.__Array(alias));
		}

		public static uint GetDOSError() {
			uint RetVal = gDOSErrorCode;
			return RetVal;
		}

		[System.Obsolete("'SetMaxThreadDynSize()' is not supported and has no effect", false)]
		public static uint SetMaxThreadDynSize(uint dwBytes) {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// Changes the process-wide current directory, which affects CurDir and relative paths in
		/// every thread. It returns -1 if the directory cannot be set.
		/// </summary>
		public static int DirChange(string c) {
			int RetVal;
			int ret = 0;
			try {
//BEGIN SEQUENCE
				Vulcan.Internal.CompilerServices.EnterBeginSequence();try{
					IO.Directory.SetCurrentDirectory(c);
				}
				finally{Vulcan.Internal.CompilerServices.ExitBeginSequence();}
			} catch  {
				ret = -1;
			}
			RetVal = ret;
			return RetVal;
		}

		[System.Obsolete("'SetMaxThreadDynSpace()' is not supported and has no effect", false)]
		public static uint SetMaxThreadDynSpace(uint dwBytes) {
			uint RetVal = 0;
			return RetVal;
		}

		/// <summary>
		/// With no current workarea, the error is reported by CurrentWorkareaOrError and the result
		/// stays false.
		/// </summary>
		public static bool VODBDeleted() {
			bool RetVal;
			bool deleted = false;
			
			RDD.RDDBase rddx;
			rddx = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBDELETED");
			if (rddx != null)
				rddx.Deleted(ref deleted);
			RetVal = deleted;
			return RetVal;
		}

		/// <summary>
		/// Delegates to EveryOtherChar with the flag set to true.
		/// </summary>
		public static string CharEven(string c) {
			string RetVal = EveryOtherChar(c,true);
			return RetVal;
		}

		[System.Obsolete("'SetWipeDynSpace()' is not supported and has no effect", false)]
		public static bool SetWipeDynSpace(bool iWipe) {
			bool RetVal = false;
			return RetVal;
		}

		[System.Obsolete("'StrEvaluate()' is not supported", true)]
		public static string StrEvaluate(string s) {
			string RetVal = s;
			return RetVal;
		}

		/// <summary>
		/// Builds a symbol through the two-argument constructor with true, unlike SysFindAtom,
		/// which only searches existing symbols.
		/// </summary>
		public static __Symbol SysAddAtomUpperA(string s) {
			__Symbol RetVal = new __Symbol(s, true);
			return RetVal;
		}

		public static __Symbol SysAddAtomUpperA(__Psz p) {
			__Symbol RetVal = new __Symbol(Psz2String(p), true);
			return RetVal;
		}

		[System.Obsolete("'ToHira()' is not supported", true)]
		public static string ToHira(string s) {
			string RetVal = s;
			return RetVal;
		}

		[System.Obsolete("'ToKata()' is not supported", true)]
		public static string ToKata(string s) {
			string RetVal = s;
			return RetVal;
		}
	}
}
