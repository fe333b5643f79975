/*
 * Formats a message from a numeric resource id or a format string: ids become text through
 * __CavoStr, and other non-string types raise an argument error. Only formats beginning with %V
 * are rewritten, into a String.Format pattern with reordered arguments. Other text is returned as
 * is, and an empty or null format yields a placeholder followed by the arguments.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string VO_Sprintf(__Usual format, params object[] args)
		{
			String result;
			if (IsNumeric(format))
				result = VO_Sprintf((uint)format, args);
			else if (IsString(format))
				result = VO_Sprintf((string)format, args);
			else
			{
				throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:VO_SPRINTF", nameof(format), 1, new __Array(new __Usual[] { format }));
			}
			return result;
		}


		public static string VO_Sprintf(uint format, params object[] args)
		{
			var result = VO_Sprintf(__CavoStr(format), args);
			return result;
		}


		/// <summary>
		/// Helper function for the VO_Sprintf functions in FUNCTIONS
		/// </summary>
		public static string VO_Sprintf(string format, params object[] args)
		{
			bool hasError = false;
			string result;
			StringBuilder resultBuilder = new StringBuilder();
			var argsLen = args.Length;
			if (string.IsNullOrEmpty(format))
			{
				resultBuilder.Append("<missing format string>");
				for (var i = 1; i <= argsLen; i++)
				{
					resultBuilder.Append(" | "+args[i-1]);
				}
			}
			else
			{
				if (format.StartsWith("%V"))
				{
					// clone the args array
					object[] args2 = (object[])args.Clone();
					args = (object[])args.Clone();
					resultBuilder.Append(format);
					char argNumber;
					// handle the %V1$, etc. cases
					int i = 1;
					// Each round reads one %Vn prefix, puts argument n into slot i-1, turns the
					// first remaining placeholder into {i-1} and drops the four-character prefix.
					// For example, %V2$%V1$ %$ and %$ with a, b ends as " {0} and {1}"; removing
					// the leading space and formatting with b, a gives "b and a".
					while (resultBuilder.ToString().StartsWith("%V") && i <= argsLen)
					{
						argNumber = resultBuilder[2];
						if (Char.IsDigit(argNumber) && argNumber-48 >= 1 && argNumber-48 <= argsLen)
							args[i-1] = args2[argNumber-48-1];
						else
						{
							hasError = true;
							break;
						}
						// In every round the placeholder searched for is % plus the fourth
						// character of the original format, and a missing placeholder sends the
						// output to the error text.
						var startPos = resultBuilder.ToString().IndexOf("%" + format[3]);
						if (startPos == -1)
						{
							hasError = true;
							break;
						}
						resultBuilder.Remove(startPos, 2);
						resultBuilder.Insert(startPos, "{" + (i-1) + "}");
						resultBuilder.Remove(0, 4);
						i++;
					}
					if (hasError)
					{
						resultBuilder.Length = 0;
						resultBuilder.Append("<error in format string: '" + format + "'>");
						for (int k = 1; k <= argsLen; k++)
						{
							resultBuilder.Append(" | "+args2[k-1]);
						}
						result = resultBuilder.ToString();
						return result;
					}
					else
					{
						resultBuilder.Remove(0, 1);

						result = String.Format(resultBuilder.ToString(), args);
						return result;
					}
				}
				else
				{
					resultBuilder.Append(format);
				}
			}
			result = resultBuilder.ToString();
			return result;
		}


	}
}
