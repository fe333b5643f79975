/*
 * Delegates to ShowBitmapFile with the window handle, file name and title, and returns the success
 * flag that call reports.
 */
using System.Runtime.CompilerServices;

using Vulcan;
using Vulcan.Internal;

#pragma warning disable 1591
#pragma warning disable 1572, 1587
namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static unsafe bool ShowBitmap(void* hWnd, string cFileName, string cTitle)
		{
			// ShowBitmapFile receives false as its fourth argument here.
			bool result = ShowBitmapFile(hWnd, cFileName, cTitle, false);
			return result;
		}



	}
}
