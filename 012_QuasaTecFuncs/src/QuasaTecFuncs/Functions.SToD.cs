using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static __VODate SToD(string c)
		{
			// The eight-character text is parsed as year, month and day.
			__VODate result = CToD(c, "YYYYMMDD");
			return result;
		}


	}
}
