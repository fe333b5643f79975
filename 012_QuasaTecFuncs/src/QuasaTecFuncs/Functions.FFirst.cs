/*
 * Both overloads forward a file pattern and attribute mask to FF.FFirst; the pointer-string
 * overload first converts with Psz2String.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static bool FFirst(__Psz pszFile, uint wAttr)
		{
			bool result = FF.FFirst(Psz2String(pszFile), wAttr);
			return result;
		}


		public static bool FFirst(string sFile, uint wAttr)
		{
			bool result = FF.FFirst(sFile, wAttr);
			return result;
		}


	}
}
