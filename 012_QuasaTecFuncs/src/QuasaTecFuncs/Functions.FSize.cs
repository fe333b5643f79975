/*
 * Returns the value of FF.FSize converted to an unsigned 32-bit integer.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static uint FSize()
		{
			uint result = (uint)FF.FSize();
			return result;
		}


	}
}
