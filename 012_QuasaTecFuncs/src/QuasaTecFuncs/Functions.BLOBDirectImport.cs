/*
 * Unpacks up to two Clipper-style arguments, with missing ones left as NIL, and forwards them to
 * DBInfo under info code 218, returning DBInfo's result as is.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		[ClipperCallingConvention(new string[] { "nOldPointer", "cSourceFile" })]
		public static __Usual BLOBDirectImport(params Vulcan.__Usual[] a)
		{
			__Usual result;

			__Usual nOldPointer = __Usual._NIL, cSourceFile = __Usual._NIL;
			if ((a != null) && (a.Length > 0))
			{
				nOldPointer = a[0];
				if (a.Length > 1)
					cSourceFile = a[1];
			}
			// Arguments past the second are ignored.
			result = DBInfo(218, new object[] { __Usual.ToObject(nOldPointer), __Usual.ToObject(cSourceFile) });
			return result;
		}


	}
}
