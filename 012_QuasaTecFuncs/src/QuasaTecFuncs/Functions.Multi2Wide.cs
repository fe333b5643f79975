using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string Multi2Wide(string cStr)
		{
			// The string is returned unchanged.
			var result = cStr;
			// No real character translation is needed in .NET, since it's just switching between
			// 8 and 16 bit representations internally.
			return result;
		}


	}
}
