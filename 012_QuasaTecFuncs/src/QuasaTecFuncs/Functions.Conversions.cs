/*
 * Static helpers of the partial Functions class that link runtime values to the host platform.
 * They write registry and environment settings, read the call stack, and convert between strings,
 * bytes, dates and numbers. They also pad, compare and mix strings, and run a keyed byte
 * scrambler. Many public methods are thin wrappers: the Clipper-convention ones unpack a __Usual
 * argument array, turning a missing position into NIL, then delegate to sibling functions such as
 * VODBSelect or __SubStr. Several helpers share runtime state: the current work area, the scratch
 * buffer used for PSZ conversion, the Digits setting, and the Ansi flag with its DOS code page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using Vulcan;
using Vulcan.Internal;
namespace QuasaTecFuncs
{
    public sealed partial class Functions
    {
		/// <summary>
		/// Writes cKeyVal under the fixed application key plus the optional subkey. The HKLM copy
		/// is overwritten only if the value already exists there; after that, a write to the HKCU
		/// copy is always attempted. Both writes swallow any exception, so the result depends only
		/// on re-reading the HKCU value afterwards: true when that value exists.
		/// </summary>
		public static bool SetRTRegString(string cSubKey, string cKeyName, string cKeyVal)
		{
			bool retval;
			string cKey = "";
			cKey = "HKEY_LOCAL_MACHINE\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
			// now check subkey and add
			if (!String.IsNullOrEmpty(cSubKey))
			{
				cKey += "\\" + cSubKey;
			}
			// Test for local machine rights
			try
			{
				// A value that is absent under HKLM, or a read that throws, for example for lack
				// of rights, leaves HKLM untouched and falls through to the HKCU write.
				if (Registry.GetValue(cKey, cKeyName, null) != null)
				{
					Registry.SetValue(cKey, cKeyName, cKeyVal);
				}
			}
			catch
			{
				// Failed, Do nothing
			}
			// Default to Current User
			cKey = "HKEY_CURRENT_USER\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
			// now check subkey and add
			if (!String.IsNullOrEmpty(cSubKey))
			{
				cKey += "\\" + cSubKey;
			}
			try
			{
				Registry.SetValue(cKey, cKeyName, cKeyVal);
			}
			catch
			{
				// Fail safe do nothing
			}
			// This makes sure value is written
			retval = null != Registry.GetValue(cKey, cKeyName, null);
			return retval;
		}

		/// <summary>
		/// Sets a process environment variable and reports whether reading it back through GetEnv
		/// gives exactly the composed string. With lAppend true and an old value "A",
		/// SetEnv("X","B",true) stores "A;B". When the old value is empty, no separator is added
		/// and the result is just "B".
		/// </summary>
		public static bool SetEnv(
			string cVar,
			string cValue,
			bool lAppend)
		{
			bool retval;
			string cOldVal = "";
			string cNewVal = "";
			if (lAppend)
			{
				cOldVal = GetEnv(cVar);
				if (!String.IsNullOrEmpty(cOldVal))
				{
					cNewVal = cOldVal + ";";
				}
			}
			else
			{
				cNewVal = "";
			}
			//add our new string to the end
			cNewVal += cValue;
			Environment.SetEnvironmentVariable(cVar, cNewVal);
			// check to see it was set
			retval = GetEnv(cVar) == cNewVal;
			return retval;
		}
		/// <summary>
		/// Passes 1 so that this wrapper's own frame is skipped and the name reported is that of
		/// the code calling ProcName().
		/// </summary>
		public static string ProcName()
		{
			string retval = ProcName(1);
			return retval;
		}
		public static string ProcName
		(
			uint activation
		)
		{
			// Adds 1 for this overload's own frame, so an activation of 0 still names the direct
			// caller of this method.
			string retval = ProcName((int)activation + 1);
			return retval;
		}

		public static string ProcName(__Usual activation)
		{
			string retval = ProcName((int)activation + 1);
			return retval;
		}
		/// <summary>
		/// Builds a fresh stack trace in which frame 0 is this method, so frame activation+1 is
		/// looked up. An activation of 0 names the direct caller and 1 names the caller's caller.
		/// Methods without a declaring type, or on a type marked CompilerGlobalScope, report just
		/// the method name; all others report TYPE:METHOD. Both forms are upper-cased. An
		/// activation deeper than the stack yields an empty string.
		/// </summary>
		public static string ProcName(int activation)
		{
			System.Reflection.MethodBase method; 
			string retval = "";
			System.Diagnostics.StackTrace stack = new System.Diagnostics.StackTrace();
			if (activation + 1 < stack.FrameCount)
			{ 
				method = stack.GetFrame(activation + 1).GetMethod();
				System.Type part = method.DeclaringType;
				if(part == null || part.IsDefined(typeof(CompilerGlobalScopeAttribute),false))
					retval = method.Name.ToUpperInvariant();
				else
					retval = (method.DeclaringType.Name + ":" + method.Name).ToUpperInvariant();
			}
			return retval;
		}
        public static string ProcFile()
        {
            string retval = ProcFile(1);
            return retval;
        }
        public static string ProcFile
            (
                uint activation
            )
        {
            string retval = ProcFile((int)activation + 1);
            return retval;
        }
        
        public static string ProcFile(__Usual activation)
        {
            string retval = ProcFile((int)activation + 1);
            return retval;
        }
        /// <summary>
        /// Uses the same frame counting as ProcName(int), but the trace is built with file
        /// information. The result is the source file name without directory or extension, or an
        /// empty string when the frame carries no file name, as happens without debug symbols.
        /// </summary>
        public static string ProcFile(int activation)
        {
            System.Diagnostics.StackTrace stack = new StackTrace(true);
            string retval = "";
            if (activation + 1 < stack.FrameCount)
            {
                retval = stack.GetFrame(activation + 1).GetFileName();
                retval = retval == null ? "" : System.IO.Path.GetFileNameWithoutExtension(retval); // strip of filename extension
            }
            return retval;
        }

        /// <summary>
        /// Packs the channels with red in the low byte and blue in bits 16 to 23. For example,
        /// RGB(0x12,0x34,0x56) gives 0x563412.
        /// </summary>
        public static int RGB(byte red, byte green, byte blue)
        {
            int retval = ((int)blue << 16) | ((int)green << 8 | (int)red);
            return retval;
        }

		/// <summary>
		/// Only removes o from finalization, so its finalizer will not run. The result is always
		/// true.
		/// </summary>
		public static bool UnregisterAxit(object o)
		{
			System.GC.SuppressFinalize(o);
			bool retval = true;
			return retval;
		}

		internal static bool IsAliasFree(string cAlias)
		{
			// True only when FindAlias returns 0 for the alias.
			bool result = Vulcan.RDD.RDDBase.FindAlias(cAlias) == 0u;
			return result;
		}
		/// <summary>
		/// A string becomes the two-digit hex form of each character's Asc code followed by a
		/// space, so a character with code 65 contributes "41 " and the result ends in a space. A
		/// float is converted to Int64 before formatting with at least eight hex digits. Other
		/// numerics are formatted from their boxed object. Any other type gives an empty string.
		/// </summary>
		public static string AsHexString(__Usual u) {
			string result = "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			if (IsString(u)) {
				int length = ((string)u).Length;
				sb = new System.Text.StringBuilder();
				// SubStr positions are 1-based, so the loop runs from 1 to length inclusive.
				for (uint i = 1; i <= length; i = i + 1) {
					sb.Append(String.Format("{0:X2}", Asc(SubStr(new __Usual[] { (string)u, i, 1 }))) + " ");
				}
				result = sb.ToString();
			} else if (IsNumeric(u)) {
				// Number string can be both for long or float 
				if (IsFloat(u)) {
					result = String.Format("{0:X8}", (Int64)u);
				} else {
					result = String.Format("{0:X8}", __Usual.ToObject(u));
				}
			}
			return result;
		}

        
        /// <summary>
        /// Lower-cases with the current culture, writes the result back into the caller's variable,
        /// and returns the same value.
        /// </summary>
        public static string LowerA(ref string c)
        {
            c = c.ToLower();
            return c;
        }

        /// <summary>
        /// Encodes s with Encoding.Default into the runtime's ScratchData area, with one extra byte
        /// for the zero terminator, and returns a PSZ pointing there. The pointer refers to runtime
        /// state, not to a new allocation owned by the caller. For example, "abc" takes 4 bytes,
        /// with the zero at index 3.
        /// </summary>
        internal static unsafe __Psz String2ScratchPsz(string s)
        {
			__Psz result;
            System.Text.Encoding code = System.Text.Encoding.Default;
            Byte[] ansi = code.GetBytes(s);
            int nLen = ansi.Length;
            Vulcan.Runtime.State.ScratchDataSize = nLen + 1;
			byte* pPSZ = Vulcan.Runtime.State.ScratchData;
            Marshal.Copy(ansi, 0, (IntPtr)pPSZ, nLen);
            pPSZ[nLen] = (Byte)0;
            result = new __Psz((IntPtr)pPSZ);
			return result;
        }

        /// <summary>
        /// Makes work area nNew current, with NIL defaulting to 0. It returns the number VODBSelect
        /// writes into oldArea through its ref argument, which is the area that was current before.
        /// </summary>
        [ClipperCallingConvention("nNew")]
        public static uint DBSelect(params __Usual[] a) {
			uint result;
			__Usual nArea = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            Default(ref nArea, (__Usual)0);
			uint oldArea = 0;
            VODBSelect((uint)nArea, ref oldArea);
			result = oldArea;
			return result;
        }

        /// <summary>
        /// Switches the runtime's current work area to workarea, writes value into field fieldpos
        /// there, and restores the previous area in finally. Because of the finally, an exception
        /// from the write or from DoError cannot leave the wrong area selected. A failed
        /// VODBFieldPut is reported through DoError for "__FIELDSET". Otherwise value is returned
        /// unchanged, so the call can stand in for an assignment expression.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static __Usual __FieldSetWaNum(
            uint workarea, 
            uint fieldpos, 
            __Usual value)
		{
			__Usual result;
            uint oldWorkarea  = Vulcan.Runtime.State.CurrentWorkarea;
            Vulcan.Runtime.State.CurrentWorkarea = workarea;
            try
            {
                if (!VODBFieldPut(fieldpos, value))
                {
                    DoError("__FIELDSET");
                }
            }
			finally
			{
                Vulcan.Runtime.State.CurrentWorkarea = oldWorkarea;
			}
			result = value;
			return result;
		}
		/// <summary>
		/// Converts any usual through its ToString into the shared scratch PSZ, so the result has
		/// the same lifetime as the buffer behind String2ScratchPsz.
		/// </summary>
		public static __Psz AsPsz(__Usual uValue)
		{
			__Psz result = String2ScratchPsz(uValue.ToString());
			return result;
		}
        /// <summary>
        /// A NIL argument is replaced by the empty value of wType. Any other value must already
        /// carry exactly the type number that UsualType returns for wType; otherwise a data type
        /// error naming argument 1 is thrown.
        /// </summary>
        public static void EnforceType(ref __Usual refu, uint wType) {
            if (refu == __Usual._NIL) {
                refu = EmptyUsual(wType);
            }
            else {
                if (UsualType(refu) != wType) {
                    throw Error.DataTypeError("EnforceType", "refu", 1, new __Array(new __Usual[] { refu }));
                }
            }
        }
        public static bool Empty(__Usual x)
		{
			bool result = x.IsEmpty;
			return result;
		}
		/// <summary>
		/// Non-exact membership test; InListExact differs only by passing true to IsInList.
		/// </summary>
		public static bool InList(__Usual u, params __Usual[] args)
		{
			bool result = IsInList(u, args, false);
			return result;
		}
		/// <summary>
		/// Trims both ends using the shared trimBlanks set, the same set that MBTrim applies only
		/// to the end.
		/// </summary>
		public static string MBAllTrim(string cString)
		{
			string result = cString.Trim(trimBlanks);
			return result;
		}

        /// <summary>
        /// Clipper-style substring with a 1-based nStart that defaults to 1 when omitted. With no
        /// nLength, the slice runs to the end of the string. For "Hello" with nStart 2, nEnd is 5
        /// and __SubStr gets length 5-2+1 = 4, giving the text from position 2 through 5.
        /// </summary>
        [ClipperCallingConvention("c", "nStart", "nLength")]
        public static string SubStr(params __Usual[] a)
		{
			string result;
			__Usual c = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
			__Usual nStart = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
			__Usual nLength = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            // Only the string type is accepted for c; a NIL or numeric first argument raises a
            // data type error for argument 1.
            if (!c.IsString)
            {
                throw Error.DataTypeError("Substr", "c", 1, new __Array(new __Usual[] { c }));
            }
			if (nStart.IsNil)
			{
				nStart = (__Usual)1;
			}
			else if (!nStart.IsNumeric)
			{
				throw Error.DataTypeError("Substr", "nStart", 2, new __Array(new __Usual[] { nStart }));
			}
			int nS = (int)nStart;
			// An omitted length means taking everything from nS to the end. A length of any other
			// non-numeric type raises a data type error for argument 3.
			if (nLength == __Usual._NIL)
			{
				int nEnd = ((string)c).Length;
				if (nS < 0)
				{
					nEnd = (int)Abs((__Usual)nS);
				}
				result = __SubStr((string)c, nS, nEnd - nS + 1);
			}
			else if (nLength.IsNumeric)
			{
				result = __SubStr((string)c, nS, (int)nLength);
			}
			else
			{
				throw Error.DataTypeError("Substr", "nLength", 3, new __Array(new __Usual[] { nLength }));
			}
			return result;
		}

		public static bool DBCloseAll()
		{
			bool result = VODBCloseAll();
			return result;
		}

		public static bool InListExact(__Usual u, params __Usual[] args)
		{
			bool result = IsInList(u, args, true);
			return result;
		}
		public static string LToC(bool value)
		{
			string result = !value ? "F" : "T";
			return result;
		}
		/// <summary>
		/// Returns the larger of two values of matching kind: two numerics (int and float may be
		/// mixed), two dates, or two strings. Any other pairing, such as two logicals or a number
		/// with a string, throws an argument error. Numerics are compared at the widest kind
		/// present: any float makes both doubles, else any Int64 makes both Int64, else Int32. So
		/// Max(3, 2.5) yields the double 3.0.
		/// </summary>
		public static __Usual Max(__Usual u1, __Usual u2)
		{
			__Usual result;
			__Usual uRes = __Usual._NIL;
			bool lErr = false;

			if (u1.IsNumeric)
			{
				if (u2.IsNumeric)
				{
					if ((u1.IsFloat || u2.IsFloat))
					{
						uRes = Math.Max((double)(__VOFloat)u1, (double)(__VOFloat)u2);
					}
					else if ((u1.IsInt64 || u2.IsInt64))
					{
						uRes = Math.Max((Int64)u1, (Int64)u2);
					}
					else
					{
						uRes = Math.Max((Int32)u1, (Int32)u2);
					}
				}
				else
				{
					lErr = true;
				}
			}
			else if (u1.IsDate)
			{
				if (u2.IsDate)
				{
					// The test is strictly greater, so equal dates return u2.
					uRes = ((__VODate)u1 > (__VODate)u2) ? u1 : u2;
				}
				else
				{
					lErr = true;
				}
			}
			else if (u1.IsString)
			{
				if (u2.IsString)
				{
					// u2 is returned whenever __StringCompare returns zero or less, so equal
					// strings also return u2.
					uRes = 0 >= __StringCompare((String)u1, (String)u2) ? u2 : u1;
				}
				else
				{
					lErr = true;
				}
			}
			else
			{
				lErr = true;
			}
			if (lErr)
			{
				// The error carries both values so a handler can inspect what was passed.
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:MAX", "u2", 1, SR.GetString("InvalidArgType"), new __Array(new __Usual[] { u1, u2 }));
			}
			result = uRes;
			return result;
		}
		public static string ProperA(ref string c)
		{
			c = Proper(c);
			return c;
		}
		/// <summary>
		/// Reads the 32-bit integer from Bin2L as an unsigned date number. Date2Bin goes the other
		/// way through L2Bin.
		/// </summary>
		public static __VODate Bin2Date(string c)
		{
			__VODate result = (__VODate)(uint)Bin2L(c);
			return result;
		}
		public static uint Bin2DW(string c)
		{
			uint result = (uint)Bin2L(c);
			return result;
		}
		public static bool BOF()
		{
			bool result = VODBBof();
			return result;
		}

		/// <summary>
		/// Uses only the low byte of each of the first two characters and reads them with
		/// BitConverter, which takes byte 0 as the low byte on little-endian machines. Codes 0x34
		/// and 0x12 give 0x1234, which is 4660. Strings shorter than two characters give 0, and
		/// extra characters are ignored.
		/// </summary>
		public static short Bin2I(string c)
		{
			short result;
            if (c.Length < 2)
            {
                result = 0;
            }
            else
            {
                var convBuffer = new byte[2];
                convBuffer[0] = (byte)((int)(c[0]) & 0xFF);
                convBuffer[1] = (byte)((int)(c[1]) & 0xFF);
                result = BitConverter.ToInt16(convBuffer, 0);
            }
			return result;
		}
		/// <summary>
		/// Converts the Bin2L integer directly into a pointer value.
		/// </summary>
		public static unsafe void* Bin2Ptr(string c)
		{
			void* result = (void*)Bin2L(c);
			return result;
		}
		/// <summary>
		/// Uses the same low-byte extraction as Bin2I over four characters and reinterprets them as
		/// an IEEE single. Fewer than four characters give 0.0.
		/// </summary>
		public static float Bin2Real4(string c)
		{
			float result;
            if (c.Length < 4)
            {
                result = (float)0.0;
            }
            else
            {
                var convBuffer = new byte[4];
                convBuffer[0] = (byte)((int)(c[0]) & 0xFF);
                convBuffer[1] = (byte)((int)(c[1]) & 0xFF);
                convBuffer[2] = (byte)((int)(c[2]) & 0xFF);
                convBuffer[3] = (byte)((int)(c[3]) & 0xFF);
                result = BitConverter.ToSingle(convBuffer, 0);
            }
            return result;
		}

		public static string Date2Bin(__VODate d)
		{
			string result = L2Bin((int)(uint)d);
			return result;
		}

		/// <summary>
		/// Widens each of the len bytes at p to a char one-to-one, with no code page decoding, so
		/// byte 0xE9 becomes U+00E9. The caller must supply len readable bytes.
		/// </summary>
		internal static unsafe string Bytes2String(byte* p, int len)
		{
			string result;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(len);
			for (int i = 1; i <= len; i++)
			{
				sb.Append((Char)p[i - 1]);
			}
			result = sb.ToString();
			return result;
		}

		/// <summary>
		/// Converts through the usual's uint conversion; no masking to 16 bits is applied here.
		/// </summary>
		public static uint ToWord(__Usual u)
		{
			uint result = (uint)u;
			return result;
		}

		/// <summary>
		/// Maps a usual type number to its name. 21 gives "@", while 20 and any number above 22
		/// give "UNKNOWN".
		/// </summary>
		public static string TypeString(uint nType)
		{
			string result;
			string cType = "";
			if (nType == 0) // UsualType. Unititialized
			{
				cType = "NIL";
			}
			else if (nType == 1) // UsualType. Integer
			{
				cType = "LONGINT";
			}
			else if (nType == 2) // UsualType. Date
			{
				cType = "DATE";
			}
			else if (nType == 3) // UsualType. Double
			{
				cType = "NUMERIC";
			}
			else if (nType == 4) // UsualType. Decimal
			{
				cType = "FIXED";
			}
			else if (nType == 5) // UsualType. Array
			{
				cType = "ARRAY";
			}
			else if (nType == 6) // UsualType. Object
			{
				cType = "OBJECT";
			}
			else if (nType == 7) // UsualType. String
			{
				cType = "STRING";
			}
			else if (nType == 8) // UsualType. Logic
			{
				cType = "LOGIC";
			}
			else if (nType == 9) // UsualType. Codeblock
			{
				cType = "CODEBLOCK";
			}
			else if (nType == 10) // UsualType. Symbol
			{
				cType = "SYMBOL";
			}
			else if (nType == 11) // UsualType. Unsigned byte
			{
				cType = "BYTE";
			}
			else if (nType == 12) // UsualType. SHORTINT
			{
				cType = "SHORTINT";
			}
			else if (nType == 13) // UsualType. WORD
			{
				cType = "WORD";
			}
			else if (nType == 14) // UsualType. DWORD
			{
				cType = "DWORD";
			}
			else if (nType == 15) // UsualType. REAL4 single
			{
				cType = "REAL4";
			}
			else if (nType == 16) // UsualType. REAL8 double
			{
				cType = "REAL8";
			}
			else if (nType == 17) // UsualType. PSZ
			{
				cType = "PSZ";
			}
			else if (nType == 18) // UsualType. PTR
			{
				cType = "PTR";
			}
			else if (nType == 19) // UsualType. USUAL
			{
				cType = "USUAL";
			}
			else if (nType == 20) // UsualType. UNKNOWN
			{
				cType = "UNKNOWN";
			}
			else if (nType == 21) // UsualType. ALIAS
			{
				cType = "@";
			}
			else if (nType == 22) // UsualType. CLASSOBJECT
			{
				cType = "CLASSOBJECT";
			}
			else
			{
				cType = "UNKNOWN";
			}
			result = cType;
			return result;
		}

		/// <summary>
		/// Puts p in the low 10 bits and s above it. For example, p=0x09 and s=0x01 give
		/// (1&lt;&lt;10)|9 = 0x0409.
		/// </summary>
		public static ushort MAKELANGID(ushort p, ushort s)
		{
			ushort result = (ushort)((s << 10) | p);
			return result;
		}

		public static bool DBCommitAll()
		{
			bool result = VODBCommitAll();
			return result;
		}
        /// <summary>
        /// Assigns uValue only when uVar is NIL. Any other value, even an empty string or zero, is
        /// kept.
        /// </summary>
        public static void Default(ref __Usual uVar,__Usual uValue)
        {
            if (uVar.IsNil)
            {
                uVar = uValue;
            }
        }

		public static bool IsByRef(__Usual u)
		{
			bool result = u.IsByRef;
			return result;
		}

		public static bool IsDate(__Usual u)
		{
			bool result = u.IsDate;
			return result;
		}

		/// <summary>
		/// Derives an alias from the file name without directory or extension. The alias is
		/// accepted only when it is non-empty and starts with a letter, a digit or one of the
		/// listed punctuation characters. "C:\\data\\Cust.dbf" yields "Cust" and true, while ".dbf"
		/// yields an empty alias and false. cAlias is written even when the result is false, unless
		/// Path throws.
		/// </summary>
		internal static bool AliasFromFileName(string cFilename, ref string cAlias)
		{
			bool retval;

			try
			{
				cAlias = Path.GetFileNameWithoutExtension(cFilename);
				retval = !string.IsNullOrEmpty(cAlias);
			}
			catch (ArgumentException)	// invalid sequence in cFilename brings Path class to smoking crater
			{
				retval = false;
			}
			// This test runs only after retval is true, which guarantees that cAlias[0] exists.
			if (retval && !(char.IsLetterOrDigit(cAlias, 0) || ("_`~!@#$%^&()-+={}[]';".IndexOf(cAlias[0]) != -1)))
			{
				retval = false;	// invalid alias
			}
			return retval;
		}

		public static bool IsFloat(__Usual u)
		{
			bool result = u.IsFloat;
			return result;
		}

		public static bool IsLong(__Usual u)
		{
			bool result = u.IsLong;
			return result;
		}

		public static bool IsNumeric(__Usual u)
		{
			bool result = u.IsNumeric;
			return result;
		}

		public static bool IsObject(__Usual u)
		{
			bool result = u.IsObject;
			return result;
		}

		public static string MBTrim(string s)
		{
			string result = s.TrimEnd(trimBlanks);
			return result;
		}
		/// <summary>
		/// Formats the float by passing the runtime's current Digits setting to FloatDefaultStr.
		/// </summary>
		public static string Str1(__VOFloat nNumber)
		{
			string result = FloatDefaultStr(nNumber, Vulcan.Runtime.State.Digits);
			return result;
		}
		public static bool IsPtr(__Usual u)
		{
			bool result = u.IsPtr;
			return result;
		}

		public static bool IsSymbol(__Usual u)
		{
			bool result = u.IsSymbol;
			return result;
		}
		/// <summary>
		/// These convenience overloads convert the length to int and pad with spaces.
		/// </summary>
		public static string PadC(object uValue, int nLength)
		{
			string result = Functions.PadC(uValue, nLength, " ");
			return result;
		}
		public static string PadC(object uValue, UInt32 nLength)
		{
			string result = Functions.PadC(uValue, (Int32)nLength, " ");
			return result;
		}
		public static string PadC(object uValue, __Usual nLength)
		{
			string result = Functions.PadC(uValue, (Int32)nLength, " ");
			return result;
		}
		/// <summary>
		/// Centres the text of uValue in nLength characters, using the first character of cFillStr
		/// as fill, or a space when cFillStr is null or empty. Text longer than nLength is cut from
		/// the right. Odd padding goes to the right: "ab" in width 5 is first padded left to 2+3/2
		/// = 3 characters, then right to 5, giving " ab  ".
		/// </summary>
		public static string PadC(object uValue, int nLength, string cFillStr)
		{
            if (String.IsNullOrEmpty(cFillStr))
            {
                cFillStr = " ";
            }
			string result;
			string cTemp = "";
			// Floats are formatted with the runtime's Digits setting, and the leading characters
			// in trimBlanks are trimmed so that padding centres the visible digits.
			if (uValue.GetType() == typeof(__VOFloat))
			{
				cTemp = (FloatDefaultStr((__VOFloat)uValue, Vulcan.Runtime.State.Digits)).TrimStart(trimBlanks);
			}
			else
			{
				cTemp = uValue.ToString();
			}
			int iLen = cTemp.Length;
			if (iLen > nLength)
			{
				// Chop too long strings
				cTemp = cTemp.Remove(nLength);
			}
			else
			{
				cTemp = cTemp.PadLeft(iLen + (nLength - iLen) / 2, cFillStr[0]).PadRight(nLength, cFillStr[0]);
			}
			result = cTemp;
			return result;
		}
		public static string PadC(object uValue, UInt32 nLength, string cFillStr)
		{
			string result = Functions.PadC(uValue, (Int32)nLength, cFillStr);
			return result;
		}
		public static string PadC(object uValue, __Usual nLength, string cFillStr)
		{
			string result = Functions.PadC(uValue, (Int32)nLength, cFillStr);
			return result;
		}

		/// <summary>
		/// Evaluates cString as a macro expression and returns the ValType of the result; an empty
		/// expression gives "UE". A macro compiler error numbered above 2799 gives "U", and lower
		/// numbers give "UE". A runtime Error gives "U" when GenCode is 14 or SubCode is 1009, and
		/// "UE" otherwise. Any other exception propagates.
		/// </summary>
		[ClipperCallingConvention("cString")]
		public static string Type(params __Usual[] a)
		{
			string result;
			__Usual cString = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
			string cType = "";
			if (String.IsNullOrEmpty((string)cString))
			{
				cType = "UE";
			}
			else
			{
				try
				{
					__Usual uVar = Evaluate((string)cString);
					cType = ValType(uVar);
				}
				catch (MacroCompilerException mcException)
				{
					cType = (mcException.ErrorNumber > 2799) ? "U" : "UE";
				}
				catch (Error err)
				{
					// gen = 14 = unbound symbol, Subcode = 1009
					cType = (err.GenCode != 14) && (err.SubCode != 1009) ? "UE" : "U";
				}
			}
			result = cType;
			return result;
		}
		/// <summary>
		/// Maps an uppercase letter to its Soundex class: vowels and Y become 'A', H and W become
		/// 'S', and the consonant groups become '1' to '6'. Any other character, including
		/// lowercase letters, gives '\0'.
		/// </summary>
		internal static char _SoundExChar(char c)
		{
			char result;
			char nResult = '\0';
			if ("AEIOUY".IndexOf(c) != -1)
			{
				nResult = 'A';
			}
			else if ("HW".IndexOf(c) != -1)
			{
				nResult = 'S';
			}
			else if ("BFPV".IndexOf(c) != -1)
			{
				nResult = '1';
			}
			else if ("CGJKQSXZ".IndexOf(c) != -1)
			{
				nResult = '2';
			}
			else if ("DT".IndexOf(c) != -1)
			{
				nResult = '3';
			}
			else if (c == 'L')
			{
				nResult = '4';
			}
			else if ("MN".IndexOf(c) != -1)
			{
				nResult = '5';
			}
			else if (c == 'R')
			{
				nResult = '6';
			}
			result = nResult;
			return result;
		}

		public static uint UsualType(__Usual u)
		{
			uint result = (uint)u.UsualType;
			return result;
		}


        /// <summary>
        /// Sets the shared implicitSymbolUppercase flag to lUppercase and returns the previous
        /// setting, so the caller can restore it afterwards.
        /// </summary>
        public static bool SetImplicitString2SymbolUppercase(bool lUppercase)
        {
            bool lRetVal;
            lRetVal = implicitSymbolUppercase;
            implicitSymbolUppercase = lUppercase;
            return lRetVal;
        }

        /// <summary>
        /// Copies s into unmanaged memory via StringAlloc and converts it in place with the Win32
        /// CharToOemBuffA over s.Length bytes. It then reads the result back as a string and frees
        /// the buffer before returning.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        public static unsafe string Ansi2Oem(string s)
        {
            string result;
            uint cchBuffer = (uint)s.Length;
            __Psz pBuffer = StringAlloc(s);
            CharToOemBuffA((void*)pBuffer, (void*)pBuffer, cchBuffer);
            s = Psz2String(pBuffer);
            MemFree((void *) pBuffer);
            result = s;
            return result;
        }

        /// <summary>
        /// Returns the UTF-16 code unit of the first character, or 0 for an empty string. A null
        /// string raises a null-argument error.
        /// </summary>
        public static uint AscW(string c)
        {
            if (c == null)
                throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:ASCW", "dwChar", 1);
            uint result = 0;
            if (c.Length > 0)
            {
                result = (uint)c[0];
            }
            return result;
        }
        /// <summary>
        /// Returns the code of the first character in the Encoding.Default code page, with
        /// characters below 128 returned directly. With a single-byte code page, the result is the
        /// one encoded byte. With a multi-byte code page, it is that byte when the character
        /// encodes to one byte; otherwise the two bytes are combined with the lead byte high. For
        /// example, a character encoded as 0x82 0xA0 returns 0x82A0.
        /// </summary>
        public static uint AscA(string cString)
        {
            uint result = 0;
            if (cString == null)
                throw Error.NullArgumentError("QUASATECFUNCS.FUNCTIONS:ASCA", "cString", 1);

            if (cString.Length > 0)
            {
                char c = cString[0];
                // simple cases first
                result = (uint)Convert.ToInt32(c);
                if (result >= 128)
                {
                    byte[] bytes;
                    System.Text.Encoding codePage =System.Text.Encoding.Default;
                    char[] charValue = new char[] { c };
                    if (codePage.IsSingleByte)
                    {
                        bytes = new byte[1];
                        codePage.GetBytes(charValue, 0, 1, bytes, 0);
                       result = (uint)bytes[0];
                    }
                    else
                    {
                        bytes = new byte[2];
                        if (codePage.GetBytes(charValue, 0, 1, bytes, 0) == 1)
                        {
                            result = (uint)bytes[0];
                        }
                        else
                        {
                            // The swap makes ToUInt16 place the lead byte in the high half on
                            // little-endian machines; big-endian machines already read it that
                            // way.
                            if (BitConverter.IsLittleEndian)
                            {
                                byte bTemp = bytes[0];
                                bytes[0] = bytes[1];
                                bytes[1] = bTemp;
                            }
                            result = BitConverter.ToUInt16(bytes, 0);
                        }
                    }
                }
            }
            return result;
        }
		/// <summary>
		/// Strings pass through unchanged, numerics go through NTrim, and symbols go through
		/// Symbol2String. Every other type uses the usual's ToString.
		/// </summary>
		public static string AsString(__Usual u)
		{
			string result;
			string cVal = "";
            if (u.IsString)
            {
                cVal = (String)u;
            }
            else if (u.IsNumeric)
            {
                cVal = Functions.NTrim(u);
            }
            else if (u.IsSymbol)
            {
                cVal = Symbol2String((__Symbol)u) ;
            }
            else
            {
                cVal = u.ToString();
            }
			result = cVal;
			return result;
		}
		public static uint At2(string cSearch, string cTarget)
		{
			uint result = Functions.At(cSearch, cTarget);
			return result;
		}
		/// <summary>
		/// Makes AtLine case-insensitive by upper-casing both arguments with the current culture
		/// before the search.
		/// </summary>
		public static uint AtCLine(string cSearch, string cTarget)
		{
			uint result = Functions.AtLine(cSearch.ToUpper(), cTarget.ToUpper());
			return result;
		}
		/// <summary>
		/// Follows each character of cOdd with the next character of cEven, restarting cEven from
		/// its start when it runs out, so the result is twice as long as cOdd. cOdd "abc" with
		/// cEven "12" gives "a1b2c1". An empty cEven returns "", and characters of cEven beyond the
		/// length of cOdd are dropped.
		/// </summary>
		public static string CharMix(string cOdd, string cEven)
		{
			string result;
			if (cEven.Length == 0)
			{
				result = "";
			}
			else
			{
				// variable for faster access
				int nEvenLength = cEven.Length;
				int nOddLength = cOdd.Length;
				int nEvenCounter = nEvenLength - 1;
				int nOddCounter = nOddLength - 1;
                int n = 0;
				System.Text.StringBuilder sb = new System.Text.StringBuilder(nOddLength * 2);
				for (int j = 0; j <= nOddCounter; j = j + 1)
				{
					sb.Append(cOdd[j]);
					if (n > nEvenCounter)
					{
						n = 0;
					}
					sb.Append(cEven[n++]);
				}
				result = sb.ToString();
			}
			return result;
		}

        /// <summary>
        /// OrdListClear receives the bag first and the order second, the reverse of this function's
        /// own argument order.
        /// </summary>
        [ClipperCallingConvention("uOrder", "cOrdBag")]
        public static bool DBClearIndex(params __Usual[] a)
        {
            bool result;
            __Usual uOrder = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual cOrdBag = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            result = OrdListClear(cOrdBag, uOrder);
            return result;
        }
		/// <summary>
		/// Collects the characters at 0-based indexes 0, 2, 4 and so on when even is false, or 1,
		/// 3, 5 and so on when it is true. For "abcde", false gives "ace" and true gives "bd".
		/// </summary>
		internal static string EveryOtherChar(string c, bool even)
		{
			string result;
			int length = c.Length;
			System.Text.StringBuilder sb = new System.Text.StringBuilder(length / 2);
			int n = 0;
			if (even)
				n = 1;
			while (n < length)
			{
				sb.Append(c[n]);
				n = n + 2;
			}
			result = sb.ToString();
			return result;
		}
		/// <summary>
		/// Returns the character at 1-based position n, or "" when n is 0 or past the end.
		/// CharPos("abc",3) returns "c".
		/// </summary>
		public static string CharPos(string c, uint n)
		{
			string result;
			string cRetVal = "";
			if (n > 0 && n <= (uint)c.Length)
			{
				cRetVal = c.Substring((int)(n - 1), 1);
			}
			result = cRetVal;
			return result;
		}
		public static uint MBRat2(string cSearch, string cTarget)
		{
			uint result = Functions.RAt(cSearch, cTarget);
			return result;
		}
		/// <summary>
		/// Uses only the low byte of c, so Chr(0x141) works with byte 0x41 and returns "A". Bytes 0
		/// to 127 map straight to the same char. Bytes 128 to 255 are decoded with Encoding.Default
		/// when the runtime's Ansi flag is set, and otherwise with the DOS code page held in
		/// runtime state.
		/// </summary>
		public static string Chr(uint c)
		{
			string result;
            string cRes = "";

            byte bChar = (byte)(c & 0xFF);
            if (bChar <= 127)
            {
                cRes = Convert.ToChar(bChar).ToString();
            }
            else
            {
                System.Text.Encoding encoding;
                if (Vulcan.Runtime.State.Ansi)
                {
                    encoding = System.Text.Encoding.Default;
                }
                else
                {
                    encoding = System.Text.Encoding.GetEncoding((int)Vulcan.Runtime.State.DosCodePage);
                }
                char[] charValue = new char[1];
                byte[] bytes = new byte[1];
                System.Text.Decoder decoder = encoding.GetDecoder();
                bytes[0] = bChar;
                decoder.GetChars(bytes, 0, 1, charValue, 0);
                cRes = charValue[0].ToString();
            }
			result = cRes;
			return result;
		}
        /// <summary>
        /// Accepts any UTF-16 code unit up to 0xFFFF and throws an argument error above that, so
        /// unlike Chr no truncation takes place.
        /// </summary>
        public static string ChrW(uint c)
        {
            if (c > (uint)UInt16.MaxValue)
            {
                throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:CHRW", "dwChar", 1, new __Array(new __Usual[] { (__Usual)c }));
            }
            return Convert.ToChar((Int32)(c & 0xFFFF)).ToString();
        }
        /// <summary>
        /// Works like Chr but always decodes the upper half through Encoding.Default, whatever the
        /// Ansi flag says.
        /// </summary>
        public static string ChrA(uint c)
		{
			string result;
            string cRes = "";

            byte bChar = (byte)(c & 0xFF);
            if (bChar <= 127)
            {
                cRes = Convert.ToChar(bChar).ToString();
            }
            else
            {
                System.Text.Encoding encoding = System.Text.Encoding.Default;
                char[] charValue = new char[1];
                byte[] bytes = new byte[1];
                System.Text.Decoder decoder = encoding.GetDecoder();
                bytes[0] = bChar;
                decoder.GetChars(bytes, 0, 1, charValue, 0);
                cRes = charValue[0].ToString();
            }
			result = cRes;
			return result;
		}
        /// <summary>
        /// A result of 0 from SelectWorkArea counts as failure. In that case the runtime error info
        /// is filled with the argument's text and usual type before DoError reports "DBSelectArea",
        /// and false is returned if DoError comes back.
        /// </summary>
        [ClipperCallingConvention("xValue")]
        public static bool DBSelectArea(params __Usual[] a)
		{
			bool result;
			__Usual nArea = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
			uint newArea = SelectWorkArea(nArea);
			if (newArea == 0)
			{
				// Problem setting area
				Vulcan.Runtime.ErrorInfo errInfo = _VODBErrInfoPtr();
				errInfo.Arg = nArea.ToString();
				errInfo.ArgType = Functions.UsualType(nArea);
				DoError("DBSelectArea");
			}
			result = newArea != 0;
			return result;
		}

        /// <summary>
        /// Copies source and key to unmanaged buffers without code page conversion and scrambles
        /// the source buffer in place with Crypt4. It then copies the same number of bytes back and
        /// frees both buffers. An empty source is returned as is. A source or key shorter than 2
        /// leaves the buffer untouched inside Crypt4.
        /// </summary>
        public unsafe static string Crypt(string sSource, string sKey)
        {
            string result;
            if (sSource.Length > 0)
            {
                __Psz pSource = __String2MemNoEncoding(sSource);
                __Psz pKey = __String2MemNoEncoding(sKey);
                Crypt4( (byte*)pSource, (byte*)pKey, (uint)sSource.Length, (uint)sKey.Length );
                sSource = __Mem2StringNoEncoding( pSource, (uint)sSource.Length );
                MemFree( (void*)pSource );
                MemFree( (void*)pKey );
            }
            result = sSource;
            return result;
        }

        /// <summary>
        /// Transforms uiSourceLen bytes at cSource in place. Each byte is XORed with the current
        /// key byte, the key repeating cyclically, and then with rbyte from a 16-bit generator. The
        /// generator is seeded only from the key's leading bytes read as a uint together with the
        /// key length, never from the data. So the same key yields the same stream, and running the
        /// routine twice with that key restores the original bytes.
        /// </summary>
        public unsafe static void Crypt4(byte* cSource, byte* cKey, uint uiSourceLen, uint uiKeyLen)
        {
            byte* cKeyCurrent = null;
            byte cEnCode;
            uint iSourceLen;
            UInt16 iKeyLen;
            UInt16 usInt16, usRandom, cl, i;
            byte rbyte = 0;

            if (uiSourceLen < 2 || uiKeyLen < 2)
                return;

            usInt16 = (UInt16)(*(uint*)cKey ^ uiKeyLen);
            usRandom = 0xAAAA;

            iKeyLen = 0;
            for (iSourceLen = 0; iSourceLen < uiSourceLen; iSourceLen++)
            {
                // When the key counter runs out, cKeyCurrent rewinds to the key start; a 3-byte
                // key serves source bytes with key bytes 0,1,2,0,1,2 and so on.
                if (iKeyLen == 0)
                {
                    cKeyCurrent = cKey;
                    iKeyLen = (UInt16)uiKeyLen;
                }

                cEnCode = (byte)(*cSource ^ *cKeyCurrent);

                usInt16 ^= (UInt16)((usInt16 >> 8));
                cl = (UInt16)(usInt16 & 0x0F);
                // Rotates usInt16 right by cl, a value from 0 to 15. When cl is 0, the shift by 16
                // happens on the promoted int, and the cast back to 16 bits leaves the value
                // unchanged.
                usInt16 = (UInt16)((usInt16 >> cl) | (usInt16 << (16 - cl)));
                usInt16 ^= usRandom;
                usInt16 += 16;
                // i is an even number from 0 to 30, and 2 is added to it. The inner loop
                // decrements i twice per pass, so it runs between 1 and 16 times, and rbyte keeps
                // the value from the last pass.
                i = (UInt16)(usInt16 & 0x1E);
                for (i += 2; i > 0; )
                {
                    --i;
                    cl = (UInt16)(i & 0x0F);
                    usRandom = (UInt16)((usRandom >> cl) | (usRandom << (16 - cl)));
                    usRandom = (UInt16)(((usRandom << 8) | ((usRandom >> 8) ^ (0xFF))));
                    // "rotl operator": for optimisation, I know...
                    usRandom = (UInt16)((usRandom << 1) | (usRandom >> 15));
                    usRandom ^= 0xAAAA;
                    rbyte = (byte)(usRandom & 0xFF);
                    // "rotl operator": for optimisation, I know...
                    rbyte = (byte)((rbyte << 1) | (rbyte >> 7));
                    usRandom = (UInt16)((usRandom & 0xFF00) | rbyte);
                    i--;
                }

                *cSource++ = (byte)(cEnCode ^ rbyte);

                ++cKeyCurrent;
                --iKeyLen;
            }
        }
        /// <summary>
        /// Turns every argument into text with AsString, joins them with ", " and sends the line to
        /// the Windows debug output through OutputDebugStringW. No newline is appended.
        /// </summary>
        [ClipperCallingConvention, SuppressUnmanagedCodeSecurity]
        public static void DebOut(params __Usual[] a)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 1; i <= (a != null ? a.Length : 0); i++)
            {
                if (i != 1)
                {
                    sb.Append(", ");
                }
                sb.Append(Functions.AsString(Functions.__GetFParam__((uint)i, a)));
            }
            OutputDebugStringW(sb.ToString());
        }
        
        /// <summary>
        /// Returns string resource nStringID from a module, falling back to cDefault, or to "" when
        /// cDefault is not a string. Fewer than two arguments, a non-numeric ID or ID 0 return the
        /// fallback at once. The module is xModule when it is a pointer and the handle of the named
        /// module when it is a string. Any other xModule gives handle 0, which keeps the fallback.
        /// When xModule is omitted, the process executable's handle is used.
        /// </summary>
        [CFUnavailable, ClipperCallingConvention("cDefault", "nStringID", "xModule")]
        public static unsafe string LoadResString(params __Usual[] a)
        {
            string result;
            __Usual cDefault = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual nStringID = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            __Usual xModule = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            string cResult = "";
            if (IsString(cDefault))
            {
                cResult = (string)cDefault;
            }
            if ((a != null ? a.Length : 0) < 2)
            {
                result = cResult;
            }
            else
            {
                uint dwID;
                if (IsNumeric(nStringID))
                {
                    dwID = (uint)nStringID;
                    if (dwID == 0)
                    {
                        result = cResult;
                        return result;
                    }
                }
                else
                {
                    result = cResult;
                    return result;
                }
                void* hModule;
                if ((a != null ? a.Length : 0) > 2)
                {
                    if (IsPtr(xModule))
                    {
                        hModule = (void*)xModule;
                    }
                    else if (IsString(xModule))
                    {
                        hModule = (void*)GetModuleHandleW((string)xModule);
                    }
                    else
                    {
                        hModule = (void*)(IntPtr)0;
                    }
                }
                else
                {
                    hModule = (void*)GetModuleHandleW(null);
                }
                if (((IntPtr)hModule).ToInt64() > 0)
                {
                    System.Text.StringBuilder cBuffer = new System.Text.StringBuilder(1024);
                    // LoadStringW returns the number of characters copied, so 0 leaves the
                    // fallback in place.
                    int nRes = LoadStringW((IntPtr)hModule, dwID, cBuffer, cBuffer.Capacity + 1);
                    if (nRes > 0)
                    {
                        cResult = cBuffer.ToString();
                    }
                }
                result = cResult;
            }
            return result;
        }
        internal static Vulcan.RDD.RDDBase CurrentWorkareaOrError(string sFuncName)
        {
            Vulcan.RDD.RDDBase result;
            Vulcan.RDD.RDDBase wa = Vulcan.RDD.RDDBase.CurrentWorkarea;
            if (wa == null)
            {
                // When no work area is open, _DbError is called with the function name, and the
                // null work area is still returned if _DbError returns.
                _DbError(sFuncName);
            }
            result = wa;
            return result;
        }
        /// <summary>
        /// xNewVal goes to VODBRecordInfo by reference, and whatever it holds afterwards is
        /// returned. That is either the value VODBRecordInfo wrote or the passed-in value if it was
        /// left alone.
        /// </summary>
        [ClipperCallingConvention("nOrdinal", "uRecID", "xNewVal")]
        public static __Usual DBRecordInfo(params __Usual[] a)
        {
            __Usual result;
            __Usual nOrdinal = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            __Usual uRecID = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            __Usual xNewVal = a != null && a.Length > 2 ? a[2] : __Usual._NIL;
            VODBRecordInfo((uint)nOrdinal, uRecID, ref xNewVal);
            result = xNewVal;
            return result;
        }
        
    }
}
