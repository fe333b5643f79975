/*
 * Returns the month number of a date as an unsigned integer.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static uint Month(__VODate d)
		{
			uint result = (uint)d.Month;
			return result;
		}


	}
}
