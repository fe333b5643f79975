/*
 * Exposes runtime settings, date and time formatting, work-area and reflection helpers as static
 * functions on a partial class. Most setters follow one pattern: read the current value from
 * Vulcan.Runtime.State, store the new one and return the old, so a caller can restore it later.
 * Date and time output depends on shared state (date format, century flag, AM/PM suffixes, epoch)
 * that the setters here change. The work-area functions resolve the current area first and lock it
 * around each data call. A few functions are kept only as obsolete stubs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Vulcan;
using Vulcan.RDD;
using System.IO;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Reflection.Emit;
using Vulcan.Runtime;
using QuasaTec;
using System.Drawing;
using Vulcan.Internal;
using Microsoft.Win32;
using System.Security;
#pragma warning disable 649


namespace QuasaTecFuncs
{
	public unsafe sealed partial class Functions
	{

		#region  unsupported and obsolete functions
		/// <summary>
		/// Marked obsolete with the error flag, so any call fails to compile; the body returns NIL
		/// whatever arguments it gets.
		/// </summary>
		[Obsolete("'SendClass()' is not supported", true)]
		[ClipperCallingConvention("o", "symMethod", "symClassName")]
		public static __Usual SendClass(params __Usual[] a) 
		{
			__Usual ret = __Usual._NIL;
			if (a != null && a.Length > 0)
			{
				__Usual o = a[0];
				if (a.Length > 1)
				{
					__Usual m = a[1];
					if (a.Length > 2)
					{
						__Usual ccn = a[2];		
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Compile-time error if called; the body hands back its argument unchanged.
		/// </summary>
		[Obsolete("'ToToJNum()' is not supported", true)]
		public static string ToJNum(string s) 
		{
			string ret = s;
			return ret;
		}

		/// <summary>
		/// Compile-time error if called; the body returns 0 without touching pDump.
		/// </summary>
		[Obsolete("'CreateGCDump()' is not supported", true)]
		public static uint CreateGCDump(void* pDump, uint nValType) 
		{
			uint ret = (uint) 0;
			return ret;
		}

		/// <summary>
		/// Obsolete only as a warning, so calls still compile and run, and the empty body does
		/// nothing.
		/// </summary>
		[Obsolete("'CollectForced()' is not supported and has no effect")]
		public static void CollectForced() 
		{
		}

		/// <summary>
		/// Compile-time error if called; the message names the functions to use instead.
		/// </summary>
		[Obsolete("'Ansi2OemA()' is not supported, use Ansi2Oem() or Ansi2OemBuff() instead", true)]
		public static string Ansi2OemA(string c) 
		{
			string ret = c;
			return ret;
		}
		#endregion

		#region ansi-unicode-related functions

		/// <summary>
		/// Passes straight through to FGets with the same handle and count.
		/// </summary>
		public static string FGets2(void* pHandle, uint dwCount) 
		{
			string ret = FGets(pHandle, dwCount);
			return ret;
		}

		/// <summary>
		/// Writes the whole string to a newly created file. A handle of -1 means FCreate failed,
		/// and the result stays false. The result is true only when FWrite reports exactly
		/// cContent.Length units written. The handle is closed only if it was opened.
		/// </summary>
		public static bool MemoWrit(string cFile, string cContent)
		{
			bool ret = false;
			var h = (IntPtr) FCreate(cFile);
			if (h.ToInt32() != -1)
			{
				if (FWrite((void* )h, cContent) == cContent.Length)
				{
					ret = true;
				}
				FClose((void* )h);
			}
			return ret;

		}

		/// <summary>
		/// Returns the input string unchanged; .NET strings are already Unicode, so no conversion
		/// happens here.
		/// </summary>
		public static string Wide2Multi(string cStr) 
		{
			string ret = cStr;
			return ret;
		}
		#endregion

		#region system, file and memory related functions
        /// <summary>
        /// Turns a NotSupportedException from the path search into false; any other exception still
        /// reaches the caller.
        /// </summary>
        public static bool File(string cFileSpec)
		{
			bool ret;
			try
			{
				ret = FindFileInPath(cFileSpec);
			}
			catch (NotSupportedException )
			{
				ret = false;
			}
			return ret;
		}

		/// <summary>
		/// Both high-order words passed to UnlockFile are 0, so offset and length are limited to 32
		/// bits. Failure sets the network-error flag and records the OS error through __SetFError.
		/// Success clears both.
		/// </summary>
		[SuppressUnmanagedCodeSecurity]
		public static bool FFUnlock(void* pHandle, int lOffset, uint dwLength)
		{
			bool ret = UnlockFile((IntPtr) pHandle, (uint) lOffset, 0, dwLength, 0);
			if (!ret)
			{
				NetErr(true);
				__SetFError();
			}
			else
			{
				NetErr(false);
				FError((uint) 0);
			}
			return ret;
		}

		/// <summary>
		/// Returns 0 when p belongs to a block allocated by this runtime and 65535 otherwise. The
		/// header located by IsMemAllocBlock is freed, not p itself, and its size is taken off the
		/// running memAllocatedBytes total first. Any exception also yields 65535.
		/// </summary>
		[CLSCompliant(false)]
		public static ushort MemFree(void* p)
		{
			ushort ret;
			MemBlockStart* m = null;
			try
			{
				ret = ((ushort) 65535);
				if (IsMemAllocBlock(p, ref m))
				{
					memAllocatedBytes -= m->dwSize;
					Marshal.FreeHGlobal((IntPtr) m);
					ret = ((ushort) 0);
				}
			}
			catch 
			{
				ret = ((ushort) 65535);
			}
			return ret;
		}

		/// <summary>
		/// True when the OS reports Hebrew and Arabic language support enabled.
		/// </summary>
		[Vulcan.Internal.CFUnavailable]
		public static bool IsBiDi()
		{
			return SystemInformation.MidEastEnabled;
		}		

		#endregion

		#region  data and time sensitive functions
		/// <summary>
		/// Dispatches on the runtime type of the argument. NIL formats midnight (0:00:00), floats
		/// and integers go to the typed overloads, and every other type yields an empty string.
		/// </summary>
		public static string TString(__Usual nSeconds)
		{
			string result;
			if (nSeconds.IsNil)
			{
				result = _TimeString(0, 0, 0, SetAMPM(), GetAMExt(), GetPMExt());
			}
			else if (nSeconds.IsFloat)
			{
				result = TString((__VOFloat) nSeconds);
			}
			else if (nSeconds.IsInteger)
			{
				result = TString((uint) nSeconds);
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Rounds half to even before formatting, so 2.5 seconds becomes 2 and 3.5 becomes 4.
		/// </summary>
		public static string TString(__VOFloat nSeconds)
		{
			uint seconds;
			seconds = (uint) Math.Round((double) nSeconds, MidpointRounding.ToEven);
			return TString(seconds);
		}

		public static string TString(int nSeconds)
		{
			return TString((uint) nSeconds);
		}

		/// <summary>
		/// Wraps the count into a single day, then splits it. For example, 90061 becomes 3661 after
		/// % 86400, giving 1 hour; 61 seconds remain, giving 1 minute and 1 second.
		/// </summary>
		public static string TString(uint seconds)
		{
			seconds = seconds % 86400;
			uint hours = seconds / 3600;
			seconds %= 3600;
			uint minutes = seconds / 60;
			seconds = seconds % 60;
			return _TimeString((int) hours, (int) minutes, (int) seconds, SetAMPM(), GetAMExt(), GetPMExt());
		}		

		/// <summary>
		/// Sets the international mode to "WINDOWS" and discards the previous value.
		/// </summary>
		public static void InitSettings()
		{
			SetInternational("WINDOWS");
		}

		/// <summary>
		/// Switches to work area wa, writes the named field there and always switches back in the
		/// finally block. An unknown field name (position 0) raises a database error after
		/// restoring the original area.
		/// </summary>
		public static Vulcan.__Usual FieldPutArea(uint wa, Vulcan.__Symbol symField, Vulcan.__Usual uValue)
		{
			uint oldwa = VODBGetSelect();
			Vulcan.__Usual uResult;
			try
			{
				VODBSetSelect((int) wa);
				uint position = FieldPosSym(symField);
				if (position == 0)
				{
					VODBSetSelect((int) oldwa);
					throw Error.VODBError((uint) 1, (uint) 1009, new Vulcan.__Array(symField));
				}
				uResult =  FieldPut(position,uValue);
			}
			finally
			{
				VODBSetSelect((int) oldwa);
			}
			return uResult;
		}

		public static string GetAMExt()
		{
			return Vulcan.Runtime.State.AMExt;
		}

		public static string GetPMExt()
		{
			return Vulcan.Runtime.State.PMExt;
		}

		/// <summary>
		/// A null suffix is stored as an empty string; the previous suffix is returned.
		/// </summary>
		public static string SetPMExt(string c)
		{
			string read = Vulcan.Runtime.State.PMExt;
			if (c == null)
			{
				c = "";
			}
			Vulcan.Runtime.State.PMExt = c;
			return read;
		}

		public static string GetDateFormat()
		{
			return Vulcan.Runtime.State.DateFormat;
		}

		/// <summary>
		/// Below 7800 the value is also split into a two-digit year and the following century. For
		/// example, 1910 gives EpochYear 10 and EpochCent (19 + 1) * 100 = 2000. Larger values
		/// leave both unchanged.
		/// </summary>
		public static uint SetEpoch(uint uiEpoch)
		{
			uint read = Vulcan.Runtime.State.Epoch;
			Vulcan.Runtime.State.Epoch = uiEpoch;
			if (uiEpoch < 7800)
			{
				Vulcan.Runtime.State.EpochYear = uiEpoch % 100;
				Vulcan.Runtime.State.EpochCent = (uiEpoch / 100 + 1) * 100;
			}
			return read;
		}

		public static uint SetEpoch()
		{
			return Vulcan.Runtime.State.Epoch;
		}

		public static bool SetAMPM()
		{
			return Vulcan.Runtime.State.AmPm;
		}

		public static bool SetAMPM(bool l)
		{
			bool read = Vulcan.Runtime.State.AmPm;
			Vulcan.Runtime.State.AmPm = l;
			return read;
		}

		public static bool SetCentury()
		{
			return Vulcan.Runtime.State.Century;
		}

		/// <summary>
		/// Changes state only when the flag actually flips. The date format is then rewritten, for
		/// example "MM/DD/YY" to "MM/DD/YYYY" and back, and passed through SetDateFormat. The
		/// previous flag is returned.
		/// </summary>
		public static bool SetCentury(bool lDisplayCentury)
		{
			bool read;
			read = Vulcan.Runtime.State.Century;
			if (lDisplayCentury != read)
			{
				Vulcan.Runtime.State.Century = lDisplayCentury;
				string s = Vulcan.Runtime.State.DateFormat;
				if (lDisplayCentury)
				{
					s = s.Replace("YY", "YYYY");
				}
				else
				{
					s = s.Replace("YYYY", "YY");
				}
				SetDateFormat(s);
			}
			return read;
		}

		/// <summary>
		/// Accepts a format only if "MM", "DD" and "YY" all occur somewhere in it after
		/// upper-casing. For example, "dd.mm.yyyy" is stored as "DD.MM.YYYY", while "DD/MM" is
		/// rejected. A null, empty or rejected format leaves the stored format unchanged and
		/// returns false.
		/// </summary>
		public static bool SetDateFormat(string newFormat)
		{
			bool result = false;
			if (!string.IsNullOrEmpty(newFormat))
			{
				newFormat = newFormat.ToUpperInvariant();
				int mm = newFormat.IndexOf("MM", StringComparison.Ordinal);
				int dd = newFormat.IndexOf("DD", StringComparison.Ordinal);
				int yy = newFormat.IndexOf("YY", StringComparison.Ordinal);
				if (mm > -1 && dd > -1 && yy > -1)
				{
					result = true;
					Vulcan.Runtime.State.DateFormat = newFormat;
				}
			}
			return result;
		}

		public static uint SetTimeSep(uint n)
		{
			uint read = Vulcan.Runtime.State.TimeSep;
			Vulcan.Runtime.State.TimeSep = n;
			return read;
		}

		public static uint GetTimeSep()
		{
			return Vulcan.Runtime.State.TimeSep;
		}
		#endregion

		#region quasi-system defaults miscellaneous

		/// <summary>
		/// Reads the old value through the SetCPU() getter before overwriting it.
		/// </summary>
		public static uint SetCPU(uint nNewSetting)
		{
			uint read = SetCPU();
			Vulcan.Runtime.State.CPU = nNewSetting;
			return read;
		}

		public static uint LockTries()
		{
			return Vulcan.Runtime.State.LockRetries;
		}

		public static uint LockTries(uint value)
		{
			uint read = Vulcan.Runtime.State.LockRetries;
			Vulcan.Runtime.State.LockRetries = value;
			return read;
		}

		public static bool SetFixed()
		{
			return Vulcan.Runtime.State.Fixed;
		}

		public static bool SetFixed(bool l)
		{
			bool read = Vulcan.Runtime.State.Fixed;
			Vulcan.Runtime.State.Fixed = l;
			return read;
		}

		public static uint SetDecimal()
		{
			return Vulcan.Runtime.State.Decimals;
		}

		public static uint SetDecimal(uint n)
		{
			uint read = Vulcan.Runtime.State.Decimals;
			Vulcan.Runtime.State.Decimals = n;
			return read;
		}

		public static bool SetDeleted()
		{
			return Vulcan.Runtime.State.Deleted;
		}

		public static bool SetDeleted(bool d)
		{
				bool read = Vulcan.Runtime.State.Deleted;
				Vulcan.Runtime.State.Deleted = d;
				return read;
		}

		public static int SetDigit()
		{
			return Vulcan.Runtime.State.Digits;
		}

		/// <summary>
		/// Only the upper bound is enforced: 40 is stored as 30, while the old value is returned as
		/// it was.
		/// </summary>
		public static int SetDigit(int n)
		{
			int read = Vulcan.Runtime.State.Digits;
			Vulcan.Runtime.State.Digits = Math.Min(n, 30);
			return read;
		}

		public static bool SetDigitFixed()
		{
			return Vulcan.Runtime.State.DigitFixed;
		}

		public static bool SetDigitFixed(bool l)
		{
			bool read = Vulcan.Runtime.State.DigitFixed;
			Vulcan.Runtime.State.DigitFixed = l;
			return read;
		}

		/// <summary>
		/// gDOSErrorCode is a static field shared by both DOSError overloads rather than part of
		/// the runtime state object.
		/// </summary>
		public static uint DOSError(uint nNewDosCode)
		{
			uint read = gDOSErrorCode;
			gDOSErrorCode = nNewDosCode;
			return read;
		}

		public static uint DOSError()
		{
			return gDOSErrorCode;
		}

		public static Vulcan.__VOFloat SetFloatDelta()
		{
			return (Vulcan.__VOFloat) Vulcan.Runtime.State.FloatDelta;
		}

		/// <summary>
		/// Stored as a double in the runtime state and converted back to the float type on read.
		/// </summary>
		public static Vulcan.__VOFloat SetFloatDelta(Vulcan.__VOFloat n)
		{
			Vulcan.__VOFloat read = (Vulcan.__VOFloat) Vulcan.Runtime.State.FloatDelta;
			Vulcan.Runtime.State.FloatDelta = (double) n;
			return read;
		}

		public static bool SetExact()
		{
			return Vulcan.Runtime.State.Exact;
		}

		public static bool SetExact(bool l)
		{
			bool read = Vulcan.Runtime.State.Exact;
			Vulcan.Runtime.State.Exact = l;
			return read;
		}

		public static bool SetHPLock()
		{
			return Vulcan.Runtime.State.HPLocking;
		}

		public static bool SetHPLock(bool value)
		{
			bool read = Vulcan.Runtime.State.HPLocking;
			Vulcan.Runtime.State.HPLocking = value;
			return read;
		}

		public static bool SetScience()
		{
			return Vulcan.Runtime.State.Science;
		}

		public static bool SetScience(bool l)
		{
			bool read = Vulcan.Runtime.State.Science;
			Vulcan.Runtime.State.Science = l;
			return read;
		}

		public static bool SetSoftSeek()
		{
			return Vulcan.Runtime.State.SoftSeek;
		}

		/// <summary>
		/// The old value passes through a usual before being cast back to bool.
		/// </summary>
		public static bool SetSoftSeek(bool value)
		{
			__Usual read = Vulcan.Runtime.State.SoftSeek;
			Vulcan.Runtime.State.SoftSeek = value;
			return (bool) read;
		}

		public static bool SetUnique()
		{
			return Vulcan.Runtime.State.Unique;
		}

		public static bool SetUnique(bool value)
		{
			__Usual read = Vulcan.Runtime.State.Unique;
			Vulcan.Runtime.State.Unique = value;
			return (bool) read;
		}

		public static uint SetDecimalSep()
		{
			return Vulcan.Runtime.State.DecimalSep;
		}

		/// <summary>
		/// Clearing _ValRegex discards any value built for the previous decimal separator.
		/// </summary>
		public static uint SetDecimalSep(uint sep)
		{
			uint read = Vulcan.Runtime.State.DecimalSep;
			Vulcan.Runtime.State.DecimalSep = sep;
			_ValRegex = null;
			return read;
		}

		public static uint SetThousandSep()
		{
			return Vulcan.Runtime.State.ThousandSep;
		}

		/// <summary>
		/// Clears _ValRegex for the same reason as SetDecimalSep, since the thousands separator
		/// also changed.
		/// </summary>
		public static uint SetThousandSep(uint sep)
		{			
			uint read = Vulcan.Runtime.State.ThousandSep;
			Vulcan.Runtime.State.ThousandSep = sep;
			_ValRegex = null;	
			return read;
		}

		public static uint SetRddCodePage()
		{
			return Vulcan.Runtime.State.RddCodePage;
		}

		public static uint SetRddCodePage(uint d)
		{
			uint result = Vulcan.Runtime.State.RddCodePage;
			Vulcan.Runtime.State.RddCodePage = d;
			return result;
		}

		#endregion

		#region VFP 7.0 functions
		public static Vulcan.__Symbol String2Symbol(string s)
		{
			return new Vulcan.__Symbol(s, true);
		}

		/// <summary>
		/// Adds u once per requested element; a size of 0 adds nothing.
		/// </summary>
		public static Vulcan.__Array AReplicate(Vulcan.__Usual u, uint nSize)
		{
			Vulcan.__Array ary = new Vulcan.__Array((int) nSize);
			for (uint i = 1; i <= nSize; i++)
			{
				ary.Add(u);
			}
			return ary;
		}
		#endregion

		#region VO 2.7 functions
		public static void SetPath(string cPath)
		{
			Vulcan.Runtime.State.Path = cPath;
		}

		/// <summary>
		/// Appends the platform separator unless the path already ends with either separator, so
		/// "C:\data" is stored as "C:\data\". A null argument throws on EndsWith.
		/// </summary>
		public static void SetDefault(string cPathSpec)
		{
			if (!cPathSpec.EndsWith(Path.DirectorySeparatorChar.ToString()) && !cPathSpec.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
			{
				cPathSpec += Path.DirectorySeparatorChar;
			}
			Vulcan.Runtime.State.Default = cPathSpec;
		}

		public static string GetCurPath()
		{
			return Vulcan.Runtime.State.Path;
		}

		/// <summary>
		/// Shows the entity name and line number; pressing Cancel ends the application through
		/// _Quit.
		/// </summary>
		public static void __pause(string entity, int line)
		{
			if (MessageBox.Show(string.Format("{0}, Line {1}", entity, line), "pause()", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
			{
				_Quit();
			}
		}

		/// <summary>
		/// Keeps the low 16 bits, so 0x12345678 gives 0x5678.
		/// </summary>
		public static ushort LoWord(uint dwValue)
		{
			return (ushort) (dwValue & 65535);
		}

		/// <summary>
		/// Shifts out the low 32 bits, so 0x0000000100000002 gives 1.
		/// </summary>
		public static uint HiDWord(ulong ldwValue)
		{
			return (uint) (ldwValue >> 32);
		}

		public static string SetInternational()
		{
			return Vulcan.Runtime.State.International;
		}

		public static string SetInternational(string c)
		{
			string cFormat = Vulcan.Runtime.State.International;
			Vulcan.Runtime.State.International = c;
			return cFormat;
		}
		#endregion

		#region /VE OOP functions
        /// <summary>
        /// Returns null when no class of that name is found, unlike OOPTreeOfType, which returns an
        /// empty array for a null type.
        /// </summary>
        public static Vulcan.__Array OOPTreeClass(string c)
		{
			Type t = __FindClass(c);
			Vulcan.__Array ret;
			if (t != null)
			{
				ret = OOPTreeOfType(t);
			}
			else
			{
				ret = null;
			}
			return ret;
		}

		/// <summary>
		/// Both arguments are checked first, and the error names each argument and its 1-based
		/// position before the lookup in _IVarGet.
		/// </summary>
		public static Vulcan.__Usual IVarGetSelf(object oObject, string sInstanceVar)
		{
			if (oObject == null)
			{
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:IVARGETSELF", "oObject", 1);
			}
			if (string.IsNullOrEmpty(sInstanceVar))
			{
				throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:IVARGETSELF", "sInstanceVar", 2);
			}
			return _IVarGet(oObject, sInstanceVar, true);
		}

		/// <summary>
		/// A null object throws on GetType.
		/// </summary>
		public static Vulcan.__Array ClassTree(object o)
		{
			return _ClassTree(o.GetType());
		}

		/// <summary>
		/// Walks from t up the BaseType chain, then emits entries from the root type down to t.
		/// Each entry is {full name symbol, instance vars, methods}. Fields count only if public,
		/// properties count at any visibility, and methods exclude special names such as accessors.
		/// AScanExact skips repeated names, so overloads appear once. Because GetMembers is called
		/// without DeclaredOnly, each level also repeats members inherited from its bases.
		/// </summary>
		internal static Vulcan.__Array OOPTreeOfType(Type t)
		{
			if ((object) t == null)
			{
				return new Vulcan.__Array();
			}
			Vulcan.__Array ret = new Vulcan.__Array();
			List<Type> types = new List<Type>();
			while (t != null)
			{
				types.Add(t);
				t = t.BaseType;
			}
			for (int x = types.Count - 1; x >= 0; x--)
			{
				t = types[x];
				Vulcan.__Array aI = new Vulcan.__Array();
				Vulcan.__Array aM = new Vulcan.__Array();
				ret.Add((__Usual)new Vulcan.__Array((__Symbol) t.FullName, aI, aM));
				MemberInfo[] miA = t.GetMembers(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
				for (int i = 1; i <= miA.Length; i++)
				{
					MemberInfo mi = miA[i - 1];
					if (mi.MemberType == MemberTypes.Field)
					{
						if (AScanExact(aI, mi.Name) == 0 && ((FieldInfo) mi).IsPublic)
						{
							aI.Add((__Symbol) mi.Name);
						}
					}
					else if (mi.MemberType == MemberTypes.Property)
					{
						if (AScanExact(aI, mi.Name) == 0)
						{
							aI.Add((__Symbol) mi.Name);
						}
					}
					else if (mi.MemberType == MemberTypes.Method)
					{
						if (AScanExact(aM, mi.Name) == 0 && !((MethodInfo) mi).IsSpecialName)
						{
							aM.Add((__Symbol) mi.Name);
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Proceeds only when the assembly carries exactly one VulcanClassLibraryAttribute, whose
		/// globalClassName names the class to search. The method must be public and static, match
		/// funcname ignoring case, and take a single __Usual[] parameter. The result is true once
		/// such a method is found, and the 1-based argument array is copied into a 0-based one
		/// before the call.
		/// </summary>
		internal static bool CallLibraryFunction(Assembly asm, string funcname, Vulcan.__Array args, ref Vulcan.__Usual funcret)
		{
			bool result = false;
			object[] attrs = asm.GetCustomAttributes(typeof(VulcanClassLibraryAttribute), false);
			if (attrs.Length == 1)
			{
				string className = ((VulcanClassLibraryAttribute) attrs[0]).globalClassName;
				Type t = asm.GetType(className);
				MethodInfo mi = t.GetMethod(funcname, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public, null, CallingConventions.Standard, new Type[] { typeof(Vulcan.__Usual[]) }, null);
				if (mi != null)
				{
					result = true;
					Vulcan.__Usual[] uArgs = new Vulcan.__Usual[args.Count];
					for (int i = 1; i <= args.Count; i++)
					{
						uArgs[i - 1] = args.__GetElement(i - 1);
					}
					funcret = new Vulcan.__Usual(mi.Invoke(null, new object[] { uArgs }));
				}
			}
			return result;
		}

		#endregion

		#region /VO 2.0 functions
		/// <summary>
		/// Field positions arrive 1-based and the work area takes them 0-based. Of the failures,
		/// only the one recorded with sub code 1122 is raised through DoError; others just return
		/// false.
		/// </summary>
		public static bool VODBFieldPut(uint nFieldPos, __Usual uValue)
		{
			bool result = false;
			var db = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBFIELDPUT");
			if (db != null)
			{
				object val = __Usual.ToObject(uValue);

				lock (db)
				{
					result = db.PutValue(nFieldPos - 1, val);
				}

				if (!result)
				{
					if (Vulcan.Runtime.State.ErrInfo.SubCode == 1122)
					{
						DoError("VODBFIELDPUT");
					}
				}
			}
			return result;
		}
	

		/// <summary>
		/// Converts the 1-based relation number to 0-based; 0 is passed as 0, so 0 and 1 reach the
		/// same relation.
		/// </summary>
		public static bool VODBRelation(uint nRelation, ref string sRelation)
		{
			bool result = false;
			var db = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBRELATION");
			if (nRelation != 0)
			{
				nRelation--;
			}
			if (db != null)
			{					
				result = db.RelText(nRelation, ref sRelation);
			}
			return result;
		}

		/// <summary>
		/// Positions below 1 are recorded as an argument error and return false without calling the
		/// work area. Otherwise the work area receives nPos first, then nOrdinal, and whatever
		/// object it returns is wrapped into ptrRet.
		/// </summary>
		public static bool VODBBlobInfo(uint nOrdinal, uint nPos, ref __Usual ptrRet)
		{
			bool result = false;
			object ptr = null;
			var db = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBBLOBINFO");
			if (db != null)
			{
				if (nPos < 1)
				{
					_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBBLOBINFO", 1017, "nPos", 2, new Vulcan.__Array(new __Usual[] { nPos }));
				}
				else
				{						
					result = db.BlobInfo(nPos, nOrdinal, ref ptr);
					ptrRet = new Vulcan.__Usual(ptr);			
				}
			}
			return result;
		}

        public static bool VODBOrdListRebuild()
        {
            bool result = false;
            var db = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBORDLISTREBUILD");
            if (db != null)
            {
                lock (db)
                {
                    result = db.OrderListRebuild();
                }
            }
            return result;
        }

		/// <summary>
		/// NIL is recorded as an error. Numeric values move to that record number, and any other
		/// value is passed unwrapped to GoToId as a record identifier.
		/// </summary>
		public static bool VODBGoTo(Vulcan.__Usual uRecID)
		{
			bool result = false;
			var db = CurrentWorkareaOrError("QUASATECFUNCS.FUNCTIONS:VODBGOTO");
			if (db != null)
			{
				if (IsNil(uRecID))
				{
					_ErrInfo("QUASATECFUNCS.FUNCTIONS:VODBGOTO", 1003, "uRecID", 1, new Vulcan.__Array(new __Usual[] { __Usual._NIL }));
				}
				else
				{
					lock (db)
					{
						if (IsNumeric(uRecID))
						{
							result = db.GoTo((uint) uRecID);
						}
						else
						{
							result = db.GoToId(__Usual.ToObject(uRecID));
						}
					}
				}
			}
			return result;
		}

		public static bool DBUnlockAll()
		{
			return VODBUnlockAll();
		}
		#endregion

		#region VO 2.6 and WhatPort functions
		public static Vulcan.__Usual CharOdd(string c)
		{
			return EveryOtherChar(c, false);
		}

		public static bool SetBeep(bool n)
		{
			bool read = Vulcan.Runtime.State.Bell;
			Vulcan.Runtime.State.Bell = n;
			return read;
		}

		public static bool SetBeep()
		{
			return Vulcan.Runtime.State.Bell;
		}
		#endregion

		#region VO 2.5 functions
		public static string SetColor()
		{
			return Vulcan.Runtime.State.Color;
		}

		/// <summary>
		/// Reads the console cursor column, so it depends on an attached console window.
		/// </summary>
		public static short Col()
		{
			return (short) Console.CursorLeft;
		}

		public static void QQOut(Vulcan.__Usual o)
		{
			Console.Write(AsString(o));
		}

		/// <summary>
		/// Prints the values separated by single spaces with none after the last, so 1, 2, 3 prints
		/// "1 2 3".
		/// </summary>
		public static void QQOut(params Vulcan.__Usual[] o)
		{
			int count = o.Length;
			for (int i = 1; i <= count; i++)
			{
				QQOut(o[i - 1]);
				if (i < count)
				{
					Console.Write(" ");
				}
			}
		}

		#endregion

		#region VO 2.0 functions
		/// <summary>
		/// Looks under a fixed application key in HKEY_CURRENT_USER, optionally extended by
		/// cSubKey, then under the same path in HKEY_LOCAL_MACHINE. Only the second lookup swallows
		/// exceptions. A value found in neither place becomes 0. Convert.ToUInt32 also accepts
		/// numeric strings but throws on other text.
		/// </summary>
		public static uint QueryRTRegInt(string cSubKey, string cKeyName)
		{
			string sHive;
			sHive = @"HKEY_CURRENT_USER\Software\ComputerAssociates\CA-Visual Objects Applications";
			if ((!string.IsNullOrEmpty(cSubKey)))
			{
				sHive += @"\" + cSubKey;
			}
			object o = Registry.GetValue(sHive, cKeyName, null);
			if ((o == null))
			{
				sHive = @"HKEY_LOCAL_MACHINE\Software\ComputerAssociates\CA-Visual Objects Applications";
				if ((!string.IsNullOrEmpty(cSubKey)))
				{
					sHive += @"\" + cSubKey;
				}
				try
				{
					o = Registry.GetValue(sHive, cKeyName, null);
				}
				catch 
				{
				}
				if ((o == null))
				{
					o = 0;
				}
			}
			return Convert.ToUInt32(o);
		}

		/// <summary>
		/// Uses the first argument, or NIL when none is given, as the value for DBInfo.
		/// </summary>
		[ClipperCallingConvention("xblob")]
		public static Vulcan.__Usual BLOBRootPut(params Vulcan.__Usual[] a)
		{
			Vulcan.__Usual xblob = __Usual._NIL;
			if (a != null && a.Length > 0)
			{
				xblob = a[0];
			}
			return DBInfo(210, xblob);
		}

		/// <summary>
		/// Locks the passed array itself and returns that same instance, not a copy.
		/// </summary>
		public static Vulcan.__Array ArrayProtect(Vulcan.__Array a)
		{
			Vulcan.__Array ary = a;
			ary.Lock(true);
			return ary;
		}

		/// <summary>
		/// Unpacks up to four positional arguments, leaving missing ones NIL. The default count
		/// runs to the end of the array: length 10 with start 4 gives 10 - 4 + 1 = 7 elements. A
		/// supplied order block must be a codeblock taking exactly two parameters. Sorting happens
		/// in place, and the same array is returned.
		/// </summary>
		[ClipperCallingConvention("aArray", "startIndex", "nCount", "cbOrder")]
        public static Vulcan.__Array ASort(params Vulcan.__Usual[] a)
		{
            Vulcan.__Usual aArray = __Usual._NIL, startIndex = __Usual._NIL, nCount = __Usual._NIL, cbOrder = __Usual._NIL;
            if (a != null && a.Length > 0)
            {
                aArray = a[0];
                if (a.Length > 1)
                {
                    startIndex = a[1];
                    if (a.Length > 2)
                    {
                        nCount = a[2];
                        if (a.Length > 3)
                        {
                            cbOrder = a[3];
                        }
                    }
                }
            }
                
            Default(ref startIndex, 1);
            Default(ref nCount, (__Usual) ALen((Vulcan.__Array) aArray) - startIndex + (__Usual) 1);
            if (!aArray.IsArray)
			{
				throw  Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:ASORT", "aArray", 1, new Vulcan.__Array(aArray));
			}
			if (cbOrder != __Usual._NIL && (!cbOrder.IsCodeBlock || ((Vulcan.Codeblock) cbOrder).PCount() != 2))
			{
				throw  Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:ASORT", "cbOrder", 4, new Vulcan.__Array(cbOrder));
			}
			EnforceNumeric(ref startIndex);
			EnforceNumeric(ref nCount);
			if (cbOrder == __Usual._NIL)
			{
				((Vulcan.__Array) aArray).Sort((int) startIndex, (int) nCount, null);
			}
			else
			{
				((Vulcan.__Array) aArray).Sort((int) startIndex, (int) nCount, new ArraySortComparer((Vulcan.Codeblock) cbOrder));
			}
			return (Vulcan.__Array) aArray;
		}

        /// <summary>
        /// Resizes the given array in place and returns the same instance.
        /// </summary>
        public static Vulcan.__Array ASize(Vulcan.__Array a, uint nSize)
		{
			Vulcan.__Array ary = a;
			ary.Resize((int) nSize);
			return ary;
		}

		/// <summary>
		/// Derives the value lazily while it is still 0: a CPU setting of 386, 486 or 586 becomes
		/// 387, 487 or 587, and any other CPU value is copied. Once nonzero, the stored value is
		/// returned as is.
		/// </summary>
		public static uint SetMath()
		{
			if (Vulcan.Runtime.State.Math == ((Vulcan.__VOUnsigned) 0))
			{
				uint c = SetCPU();
                if (c == ((Vulcan.__VOUnsigned)386))
                {
                    Vulcan.Runtime.State.Math = 387;
                }
                else if (c == ((Vulcan.__VOUnsigned)486))
                {
                    Vulcan.Runtime.State.Math = 487;
                }
                else if (((Vulcan.__VOUnsigned)c) == 586)
                {
                    Vulcan.Runtime.State.Math = 587;
                }
                else
                {
                    Vulcan.Runtime.State.Math = c;
                }
            }
			return Vulcan.Runtime.State.Math;
		}

		/// <summary>
		/// Calls the getter first so the lazy derivation runs and its result is returned as the
		/// previous value.
		/// </summary>
		public static uint SetMath(uint nNewSetting)
		{
			uint read = SetMath();
			Vulcan.Runtime.State.Math = nNewSetting;
			return read;
		}

		public static string SetCollation(string newCollation)
		{
			string read = Vulcan.Runtime.State.Collation;
			Vulcan.Runtime.State.Collation = newCollation;
			return read;
		}

		public static string SetCollation()
		{
			return Vulcan.Runtime.State.Collation.ToString();
		}

		#endregion
    }
}
