/*
 * Forwards to FF.FNext and returns its success flag unchanged.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static bool FNext()
		{
			bool result = FF.FNext();
			return result;
		}


	}
}
