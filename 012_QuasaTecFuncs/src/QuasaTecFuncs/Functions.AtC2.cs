/*
 * Passes both strings straight to AtC and returns the position it computes, unchanged.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static uint AtC2(string cSearch, string cTarget)
		{
			uint result = AtC(cSearch, cTarget);
			return result;
		}


	}
}
