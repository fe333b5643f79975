/*
 * Calls the two-argument FReadLine overload with the same handle and 0 as the second argument.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static unsafe string FReadLine(void* pHandle)
		{
			var result = FReadLine(pHandle, 0);
			return result;
		}


    }
}
