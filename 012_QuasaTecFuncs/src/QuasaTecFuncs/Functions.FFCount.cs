/*
 * Both overloads forward a file pattern and attribute mask to FF.FFCount; the pointer-string
 * overload first converts with Psz2String.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static uint FFCount(__Psz pszFile, uint wAttr)
		{
			uint result = FF.FFCount(Psz2String(pszFile), wAttr);
			return result;
		}


		public static uint FFCount(string sFile, uint wAttr)
		{
			uint result = FF.FFCount(sFile, wAttr);
			return result;
		}


	}
}
