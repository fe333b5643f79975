/*
 * Returns the substring from nStart onward by delegating to SubStr2 with no multibyte-specific
 * handling.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string MBSubStr2(string c, uint nStart)
		{
			string result = SubStr2(c, nStart);
			return result;
		}


	}
}
