/*
 * Forwards to FF.FName and returns the string it gives unchanged.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string FName()
		{
			string result = FF.FName();
			return result;
		}


	}
}
