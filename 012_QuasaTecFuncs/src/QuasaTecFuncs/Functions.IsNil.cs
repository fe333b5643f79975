/*
 * Reports whether a usual value holds NIL, using its IsNil property.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static bool IsNil(__Usual u)
		{
			bool result = u.IsNil;
			return result;
		}


	}
}
