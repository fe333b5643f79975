using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;
using QuasaTec;


namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		// Helper method for Transform. Calls Str.
		internal static string TransformNumber(__Usual nValue, string cPicture)
		{
			TransformFunc oTrans = 0;
			int nWhole, nFract;
			bool bInt64;
			string transformed;
			string cPict = "";
			System.Text.StringBuilder sb;
			String format = "";
			bool bDecimal;
			char decimalSep, thousSep;
			bool isGer;
			char cc;
			bool bFloat = false;
			int maxLen;
			String temp = "";

			int i, j;


			// UsualType 22 marks a 64-bit integer; every other numeric is converted to a float so
			// its Decimals count can drive the default mask.
			bInt64 = UsualType(nValue) == 22;

			if (!bInt64)
			{
				nValue = (__VOFloat)nValue;
				bFloat = true;
			}

			decimalSep = (char)Vulcan.Runtime.State.DecimalSep;
			thousSep = (char)Vulcan.Runtime.State.ThousandSep;
			// ParsePictureFunc parses the picture and sets the function flags in oTrans; format
			// receives the template part of the picture.
			format = ParsePictureFunc(cPicture, ref oTrans);
			isGer = (oTrans & TransformFunc.British) == TransformFunc.British;

			// A date function flag replaces the template with the current date format, with every
			// D, M and Y turned into a digit placeholder.
			if ((oTrans & TransformFunc.Date) == TransformFunc.Date)
			{
				format = GetDateFormat().ToUpper();
				format = format.Replace('D', '#').Replace('M', '#').Replace('Y', '#');
			}

			// Without a template, use 10 digit positions, or 20 for values of ten billion and up,
			// plus one '9' per decimal of a float, e.g. 10 '#' then ".99" for two decimals.
			if (format.Length == 0)
			{
				format = new string('#', nValue < 10000000000L ? 10 : 20);

				if (bFloat)
				{
					if (((__VOFloat)nValue).Decimals != 0)
					{
						format = format + "." + new string('9', ((__VOFloat)nValue).Decimals);
					}
				}

				cPict = format;
			}
			else
			{
				cPict = format;
			}

			// Count the positions to the left and to the right of the decimal comma
			nWhole = 0;
			nFract = 0;
			// bDecimal stays true until the first '.'; any later '.' is counted as a fractional
			// position.
			bDecimal = true;
			for (i = 0; i <= cPict.Length - 1; i++)
			{
				cc = cPict[i];
				if (cc == '9' || cc == '#' || cc == '*' || cc == '$')
					if (bDecimal)
						nWhole++;
					else
						nFract++;
				else if (cc == '.')
					if (bDecimal)
						bDecimal = false;
					else
						nFract++;
			}

			// Build the output mask format, using '#'s and '0's
			sb = new System.Text.StringBuilder(nWhole + nFract + 1);
			// The last whole position is '0' so values below 1 still show one leading zero, e.g.
			// nWhole 3 and nFract 2 give "##0.00".
			if (nWhole != 0)
			{
				sb.Append('#', nWhole - 1);
				sb.Append('0');
			}

			if (!bDecimal)
				sb.Append('.');

			if (nFract != 0)
				sb.Append('0', nFract);

			format = sb.ToString();

			// Check if the numeric value is too large to fit into the integer positions
			__VOFloat d = (__VOFloat)Round(nValue, nFract);
			bool bTooBig;
			if (d.Value == 0)
			{
				transformed = Str(d, nWhole, 0);
				bTooBig = transformed.IndexOf('*') > -1;
			}
			else if (d.Value < 0)
			{
				// A negative value needs one whole position for the sign, so a single whole
				// position can never hold it.
				if (nWhole > 1)
				{
					d = (__VOFloat)(-d.CastToInt64());
					transformed = Str(d, nWhole - 1, 0);
					bTooBig = transformed.IndexOf('*') > -1;
				}
				else
				{
					bTooBig = true;
				}
			}
			else
			{
				d = (__VOFloat)d.CastToInt64();
				// Str fills the field with '*' when the integer part does not fit nWhole
				// characters.
				transformed = Str(d, nWhole, 0);
				bTooBig = transformed.IndexOf('*') > -1;
			}

			// Convert the value according to the format mask defined above
			if (bTooBig)
			{
				// Overflow prints every digit position as '*', keeping the decimal point, like the
				// legacy runtime.
				transformed = format.Replace('#', '*').Replace('0', '*');
			}
			else if (bFloat)
			{
				transformed = ((__VOFloat)nValue).Value.ToString(format);
			}
			else
			{
				transformed = ((Int64)nValue).ToString(format);
			}


			// Clipper cuts off the leading zero for values < 1
			if (!bTooBig && ((oTrans & TransformFunc.ZeroBlank) == TransformFunc.ZeroBlank))
			{
				// ZeroBlank blanks a zero value completely, and for floats below 1 blanks
				// everything left of the decimal separator, keeping a "- " before it when
				// negative.
				if (nValue == 0)
				{
					transformed = new string(' ', transformed.Length);
				}
				else if (bFloat && (Math.Abs(((__VOFloat)nValue).Value) < 1))
				{
					i = transformed.IndexOf(decimalSep);
					// there is no 'decimal sep', maybe a thousand sep?
					if (i == -1)
					{
						transformed = new string(' ', transformed.Length);
					}
					else
					{
						if (transformed.IndexOf("-") != -1 && i >= 2)
						{
							transformed = new string(' ', i - 2) + "- " + transformed.Substring(i);
						}
						else
						{
							transformed = new string(' ', i) + transformed.Substring(i);
						}
					}
				}
			}


			// Output the mask on the left of the decimal comma
			maxLen = cPict.Length - 1;
			sb = new System.Text.StringBuilder(maxLen + 1);
			j = transformed.Length - 1;

			for (i = maxLen; i >= 0; i--)
			{
				cc = cPict[i];
				if (cc == '9' || cc == '#' || cc == '*' || cc == '$' || cc == '.')
				{
					if (j >= 0)
					{
						// In European format this is the thousand sep
						if (isGer && cc == '.')
							sb.Insert(0, ',');
						else
							sb.Insert(0, transformed[j]);
					}
					else
					{
						// Once the digits run out, '*' and '$' positions keep their fill character
						// and the rest become spaces.
						if (cc == '*' || cc == '$')
							sb.Insert(0, cc);
						else
							sb.Insert(0, ' ');
					}
					j--;
				}
				else if (cc == ',')
				{
					if (j >= 0)
					{
						// A ',' that lands on the leading minus sign takes the sign instead of a
						// separator, so the sign is not lost.
						if ((j == 0) && (transformed[j] == '-'))
						{
							sb.Insert(0, transformed[j]);
							j--;
						}
						else if (isGer)
							sb.Insert(0, '.');
						else
							sb.Insert(0, thousSep);
					}
					else
					{
						sb.Insert(0, ' ');
					}
				}
				else
				{
					sb.Insert(0, cc);
				}
			}
			transformed = sb.ToString();

			if (nValue < 0)
			{
				if ((oTrans & TransformFunc.ParenLeft) == TransformFunc.ParenLeft)
				{
					// The left-paren flag drops the first character, which SubStr with start 2
					// removes, and wraps the rest in parentheses.
					transformed = "(" + SubStr(transformed, 2) + ")";
				}
				else if ((oTrans & TransformFunc.ParenRight) == TransformFunc.ParenRight)
				{
					temp = transformed.Trim();
					// i counts the leading spaces; one of them is given up so the parentheses add
					// only one character to the width.
					i = transformed.Length - temp.Length;
					if (i == 0)
					{
						// no leading spaces, strip sign and replace with "(" and ")"
						temp = SubStr(temp, 2);
					}
					else
					{
						// strip one leading space so that we have room for "(" and ")"
						i--;
					}

					transformed = new string(' ', i) + "(" + temp + ")";
				}
			}

			if (nValue > 0)
			{
				if ((oTrans & TransformFunc.Credit) == TransformFunc.Credit)
				{
					transformed += " CR";
				}
			}
			else if (nValue < 0)
			{
				if ((oTrans & TransformFunc.Debit) == TransformFunc.Debit)
				{
					transformed += " DB";
				}
			}

			if ((oTrans & TransformFunc.Left) == TransformFunc.Left)
			{
				// An empty char array makes TrimStart remove whitespace; padding back to the old
				// length keeps the width while left-aligning the text.
				transformed = transformed.TrimStart(new Char[] { }).PadRight(transformed.Length);
			}


			return transformed;
		}


	}
}
