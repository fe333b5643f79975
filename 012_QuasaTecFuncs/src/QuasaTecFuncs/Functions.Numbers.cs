using System;
using System.Globalization;
using System.Text;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;
using QuasaTec;

namespace QuasaTecFuncs
{
	/// <summary>
	/// Number formatting (Str, Transform) and small numeric helpers. Formatting never depends on
	/// the machine's culture: '.' is written and then replaced by SetDecimalSep's character.
	/// </summary>
	public sealed partial class Functions
	{
		/// <summary>
		/// Str(nNumber, nLength, nDecimals). Without a length an integer takes SetDigit positions
		/// and a float SetDigit plus its decimals and the point; a given length without decimals
		/// means no decimals.
		/// </summary>
		[ClipperCallingConvention("nNumber", "nLength", "nDecimals")]
		public static string Str(params __Usual[] a)
		{
			__Usual nNumber = __GetFParam__(1, a);
			__Usual nLength = __GetFParam__(2, a);
			__Usual nDecimals = __GetFParam__(3, a);
			if (!nNumber.IsNumeric)
				throw Error.DataTypeError("QUASATECFUNCS.FUNCTIONS:STR", "nNumber", 1u, new __Array(nNumber));
			if (nLength.IsNil && nDecimals.IsNil)
				return __Str(nNumber);
			__VOFloat f = (__VOFloat)nNumber;
			uint nDec = nDecimals.IsNil ? 0u : (uint)(int)nDecimals;
			uint nLen = nLength.IsNil ? (uint)State.Digits + (nDec > 0 ? nDec + 1 : 0) : (uint)(int)nLength;
			return Str3(f, nLen, nDec);
		}

		/// <summary>Str() with only the number.</summary>
		public static string __Str(__Usual nNumber)
		{
			if (nNumber.IsInteger)
				return Str2((long)nNumber, (uint)State.Digits, 0);
			return Str1((__VOFloat)nNumber);
		}

		/// <summary>
		/// The number right-aligned in nLength positions with nDecimals decimals, or nLength
		/// stars when it does not fit.
		/// </summary>
		public static string Str2(__VOFloat nNumber, uint nLength, uint nDecimals)
		{
			double d = nNumber.Value;
			string c;
			if (Double.IsNaN(d) || Double.IsInfinity(d))
				c = d.ToString(CultureInfo.InvariantCulture);
			else
				c = Math.Round(d, (int)Math.Min(nDecimals, 15u), MidpointRounding.AwayFromZero).ToString("F" + nDecimals.ToString(), CultureInfo.InvariantCulture);
			if (c.StartsWith("-") && c.Trim('-', '0', '.') == "")
				c = c.Substring(1);
			if (State.DecimalSep != '.')
				c = c.Replace('.', (char)State.DecimalSep);
			if (nLength == UInt32.MaxValue)
				return c;
			if (c.Length > nLength)
				return new string('*', (int)nLength);
			return c.PadLeft((int)nLength);
		}

		/// <summary>
		/// The default Str() of a float: its own length when it has one, else SetDigit positions
		/// plus its decimals and the point.
		/// </summary>
		internal static string FloatDefaultStr(__VOFloat f, int nDigits)
		{
			int nDec = f.Decimals < 0 ? (int)State.Decimals : f.Decimals;
			int nLen = f.Digits > 0 ? f.Digits : nDigits + (nDec > 0 ? nDec + 1 : 0);
			return Str2(f, (uint)nLen, (uint)nDec);
		}

		/// <summary>StrZero(): Str() with leading zeros instead of blanks.</summary>
		[ClipperCallingConvention("nNumber", "nLength", "nDecimals")]
		public static string StrZero(params __Usual[] a)
		{
			string c = Str(a);
			if (c.IndexOf('*') >= 0)
				return c;
			string t = c.TrimStart(' ');
			bool lNeg = t.StartsWith("-");
			if (lNeg)
				t = t.Substring(1);
			return (lNeg ? "-" : "") + t.PadLeft(c.Length - (lNeg ? 1 : 0), '0');
		}

		/// <summary>Str() without blanks.</summary>
		public static string NTrim(__Usual nNumber)
		{
			return AllTrim(Str(nNumber));
		}

		/// <summary>
		/// Formats a value by a picture: numbers through the numeric engine, strings by the
		/// template characters (9, #, A, N, X, !, and @! @R), dates by the date format and logic
		/// values as T/F or, with @Y, Y/N.
		/// </summary>
		public static string Transform(__Usual uValue, string cPicture)
		{
			if (cPicture == null)
				cPicture = "";
			if (uValue.IsNumeric)
				return TransformNumber(uValue, cPicture);
			TransformFunc nFunc = 0;
			string cTemplate = ParsePictureFunc(cPicture, ref nFunc);
			if (uValue.IsDate)
			{
				string cDate = DToC((__VODate)uValue);
				if ((nFunc & TransformFunc.British) == TransformFunc.British && cDate.Length >= 5)
					cDate = cDate.Substring(3, 2) + cDate.Substring(2, 1) + cDate.Substring(0, 2) + cDate.Substring(5);
				return cDate;
			}
			if (uValue.IsLogic)
			{
				bool l = (bool)uValue;
				if ((nFunc & TransformFunc.YesNo) == TransformFunc.YesNo)
					return l ? "Y" : "N";
				return l ? "T" : "F";
			}
			if (uValue.IsNil)
				return "";
			string c = uValue.IsString ? (string)uValue : AsString(uValue);
			bool lUpper = (nFunc & TransformFunc.Upper) == TransformFunc.Upper;
			if (cTemplate.Length == 0)
				return lUpper ? c.ToUpper() : c;
			bool lInsert = (nFunc & TransformFunc.NonTemplate) == TransformFunc.NonTemplate;
			StringBuilder sb = new StringBuilder();
			int nPos = 0;
			foreach (char p in cTemplate)
			{
				if ("9#ANXLY!".IndexOf(Char.ToUpper(p)) >= 0)
				{
					char ch = nPos < c.Length ? c[nPos] : ' ';
					nPos++;
					if (lUpper || p == '!')
						ch = Char.ToUpper(ch);
					sb.Append(ch);
				}
				else
				{
					sb.Append(p);
					if (!lInsert)
						nPos++;
				}
			}
			return sb.ToString();
		}

		/// <summary>Rounds half away from zero; a negative nDecimals rounds to tens, hundreds...</summary>
		public static __Usual Round(__Usual nNumber, int nDecimals)
		{
			if (!nNumber.IsNumeric)
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:ROUND", "nNumber", 1u, SR.GetString("ArgNotNumeric"), new __Array(nNumber));
			double d = (double)nNumber;
			double r;
			if (nDecimals >= 0)
				r = Math.Round(d, Math.Min(nDecimals, 15), MidpointRounding.AwayFromZero);
			else
			{
				double p = Math.Pow(10, -nDecimals);
				r = Math.Round(d / p, MidpointRounding.AwayFromZero) * p;
			}
			if (nNumber.IsInteger && nDecimals >= 0)
				return nNumber;
			return new __VOFloat(r, Math.Max(nDecimals, 0));
		}

		/// <summary>The smaller of two numbers, dates or strings (of u1 and u2 of the same kind).</summary>
		public static __Usual Min(__Usual u1, __Usual u2)
		{
			bool lComparable = (u1.IsNumeric && u2.IsNumeric) || (u1.IsDate && u2.IsDate) || (u1.IsString && u2.IsString);
			if (!lComparable)
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:MIN", "u2", 1, SR.GetString("InvalidArgType"), new __Array(u1, u2));
			return u1 > u2 ? u2 : u1;
		}

		public static __VOFloat AbsFloat(__VOFloat f)
		{
			return new __VOFloat(Math.Abs(f.Value), f.Digits, f.Decimals);
		}

		/// <summary>The four bytes of a long, low byte first, as a string.</summary>
		public static string L2Bin(int n)
		{
			byte[] b = BitConverter.GetBytes(n);
			StringBuilder sb = new StringBuilder(4);
			foreach (byte x in b)
				sb.Append((char)x);
			return sb.ToString();
		}
	}
}
