/*
 * Returns the symbol's name as a string through its ToString.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string Symbol2String(__Symbol s)
		{
			string result = s.ToString();
			return result;
		}


	}
}
