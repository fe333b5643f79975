/*
 * Forwards to FF.FAttrib and returns its value unchanged.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static uint FAttrib()
		{
			uint result = FF.FAttrib();
			return result;
		}


	}
}
