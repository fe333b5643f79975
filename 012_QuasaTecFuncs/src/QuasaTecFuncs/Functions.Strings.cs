using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// String functions and the runtime's shared settings fields.
	/// </summary>
	public sealed partial class Functions
	{
		#region Shared fields
		internal static Random randGenerator;                   // Rand() generator
		internal static Codeblock currentErrorBlock;            // current error block
		internal static bool dictSetting;                       // _SetDict()
		internal static bool implicitSymbolUppercase = true;    // String2Symbol upper-cases
		internal static char[] trimBlanks = new char[] { ' ' }; // blanks trimmed by the Trim family
		internal static uint memAllocatedBytes;                 // bytes allocated by MemAlloc
		internal static NumberFormatInfo usNumberFormat;        // en-us number format
		internal static uint gDOSErrorCode;
		internal static uint fileError;
		internal static uint errorLevel;
		internal static Regex _ValRegex;
		internal static Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag lAsDateInitFlag = new Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag();
		internal static Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag aLiteralInitFlag = new Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag();
		internal static Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag lInitInitFlag = new Microsoft.VisualBasic.CompilerServices.StaticLocalInitFlag();
		internal static bool _StaticLocal_QuasaTecFuncs_Functions_OleDateTimeAsDate_5_12_lAsDate;
		internal static __Array _StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1109_9_aLiteral;
		internal static bool _StaticLocal_QuasaTecFuncs_Functions_SetLiteral_1111_9_lInit;
		#endregion

		public static bool IsString(__Usual u)
		{
			return u.IsString;
		}

		#region Trim, case and parts
		public static string AllTrim(string c)
		{
			return c == null ? null : c.Trim(trimBlanks);
		}

		public static string Trim(string c)
		{
			return c == null ? null : c.TrimEnd(trimBlanks);
		}

		public static string LTrim(string c)
		{
			return c == null ? null : c.TrimStart(trimBlanks);
		}

		public static string Upper(string c)
		{
			return c == null ? null : c.ToUpper();
		}

		public static string Lower(string c)
		{
			return c == null ? null : c.ToLower();
		}

		/// <summary>Capitalises the first letter of each word and lowers the rest.</summary>
		public static string Proper(string c)
		{
			if (c == null)
				return null;
			StringBuilder sb = new StringBuilder(c.Length);
			bool lStart = true;
			foreach (char ch in c)
			{
				sb.Append(lStart ? Char.ToUpper(ch) : Char.ToLower(ch));
				lStart = !Char.IsLetterOrDigit(ch);
			}
			return sb.ToString();
		}

		public static string Left(string c, uint nLength)
		{
			if (c == null)
				return null;
			return nLength >= c.Length ? c : c.Substring(0, (int)nLength);
		}

		public static string Right(string c, uint nLength)
		{
			if (c == null)
				return null;
			return nLength >= c.Length ? c : c.Substring(c.Length - (int)nLength);
		}

		/// <summary>The rest of c from the 1-based nStart.</summary>
		public static string SubStr2(string c, uint nStart)
		{
			return __SubStr(c, (int)nStart, -1);
		}

		public static string SubStr3(string c, uint nStart, uint nLength)
		{
			return __SubStr(c, (int)nStart, (int)nLength);
		}

		public static string Replicate(string c, uint nCount)
		{
			if (String.IsNullOrEmpty(c) || nCount == 0)
				return "";
			StringBuilder sb = new StringBuilder(c.Length * (int)nCount);
			for (uint i = 0; i < nCount; i++)
				sb.Append(c);
			return sb.ToString();
		}
		#endregion

		#region Search
		/// <summary>The xBase $ operator: true when cSearch is found in cTarget.</summary>
		public static bool InStr(string cSearch, string cTarget)
		{
			if (cSearch == null || cTarget == null)
				return false;
			return cTarget.IndexOf(cSearch, StringComparison.Ordinal) >= 0;
		}

		public static uint RAt2(string cSearch, string cTarget)
		{
			return RAt(cSearch, cTarget);
		}

		/// <summary>The 1-based line of the last occurrence of cSearch in cTarget, 0 when none.</summary>
		public static uint RAtLine(string cSearch, string cTarget)
		{
			uint nPos = RAt(cSearch, cTarget);
			if (nPos == 0)
				return 0;
			return Occurs3("\r\n", cTarget.Substring(0, (int)nPos - 1), 0) + 1;
		}

		/// <summary>How often cSearch occurs in cTarget after the first nOffset characters.</summary>
		public static uint Occurs3(string cSearch, string cTarget, uint nOffset)
		{
			if (String.IsNullOrEmpty(cSearch) || String.IsNullOrEmpty(cTarget))
				return 0;
			uint nCount = 0;
			int nPos = (int)Math.Min(nOffset, (uint)cTarget.Length);
			while ((nPos = cTarget.IndexOf(cSearch, nPos, StringComparison.Ordinal)) >= 0)
			{
				nCount++;
				nPos += cSearch.Length;
			}
			return nCount;
		}

		/// <summary>
		/// StrTran(cTarget, cSearch, cReplace, nStart, nCount): replaces the occurrences of
		/// cSearch, from the nStart-th one on (1-based) and at most nCount of them.
		/// </summary>
		[ClipperCallingConvention("cTarget", "cSearch", "cReplace", "nStart", "nCount")]
		public static string StrTran(params __Usual[] a)
		{
			string cTarget = (string)__GetFParam__(1, a);
			string cSearch = (string)__GetFParam__(2, a);
			__Usual uReplace = __GetFParam__(3, a);
			__Usual uStart = __GetFParam__(4, a);
			__Usual uCount = __GetFParam__(5, a);
			if (cTarget == null)
				return "";
			if (String.IsNullOrEmpty(cSearch))
				return cTarget;
			string cReplace = uReplace.IsNil ? "" : (string)uReplace;
			uint nStart = uStart.IsNil ? 1u : (uint)uStart;
			uint nCount = uCount.IsNil ? UInt32.MaxValue : (uint)uCount;
			StringBuilder sb = new StringBuilder();
			int nPos = 0, nFound;
			uint nSeen = 0, nDone = 0;
			while (nDone < nCount && (nFound = cTarget.IndexOf(cSearch, nPos, StringComparison.Ordinal)) >= 0)
			{
				nSeen++;
				sb.Append(cTarget, nPos, nFound - nPos);
				if (nSeen >= nStart)
				{
					sb.Append(cReplace);
					nDone++;
				}
				else
					sb.Append(cSearch);
				nPos = nFound + cSearch.Length;
			}
			sb.Append(cTarget, nPos, cTarget.Length - nPos);
			return sb.ToString();
		}
		#endregion

		#region Compare
		/// <summary>
		/// Orders two strings: ordinal by default, by the weights of the nation module when
		/// SetNatDll loaded one, and by the culture when the collation is "Windows".
		/// </summary>
		public static int __StringCompare(string strLHS, string strRHS)
		{
			if (Object.ReferenceEquals(strLHS, strRHS))
				return 0;
			if (strLHS == null)
				return -1;
			if (strRHS == null)
				return 1;
			if (String.Equals(State.Collation, "Windows", StringComparison.OrdinalIgnoreCase))
				return String.Compare(strLHS, strRHS, StringComparison.CurrentCulture);
			byte[] table = State.CollationTable;
			if (table == null)
				return Math.Sign(String.CompareOrdinal(strLHS, strRHS));
			int n = Math.Min(strLHS.Length, strRHS.Length);
			for (int i = 0; i < n; i++)
			{
				int l = strLHS[i] < 256 ? table[strLHS[i]] : strLHS[i];
				int r = strRHS[i] < 256 ? table[strRHS[i]] : strRHS[i];
				if (l != r)
					return l < r ? -1 : 1;
			}
			return Math.Sign(strLHS.Length - strRHS.Length);
		}

		public static bool __StringEquals(string strLHS, string strRHS)
		{
			return __StringCompare(strLHS, strRHS) == 0;
		}
		#endregion
	}
}
