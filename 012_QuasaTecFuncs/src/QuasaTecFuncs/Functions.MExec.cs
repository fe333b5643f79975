/*
 * Evaluates the codeblock at once when its PCount is -1; otherwise returns the codeblock itself
 * wrapped as a usual.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.__Usual MExec(Vulcan.Codeblock macro)
		{
			Vulcan.__Usual result;
		
			if (macro.PCount() == -1)
			{
				result = new __Usual(macro.EvalBlock());
			}
			else
			{
				result = ((Vulcan.__Usual)macro);
			}

			return result;
		}


	}
}
