using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;
using Vulcan.RDD;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		//
		// Helper function for GetArea(), GetAreaByAlias(), and GetAreaSym()
		//
		internal static RDDBase WorkareaByAlias(string cAlias)
		{
			RDDBase result;

			// Get Work Area
			uint nArea = RDDBase.FindAlias(cAlias);
			// FindAlias returns 0 for an unknown alias, which gives null here.
			result = nArea != 0?RDDBase.GetArea(nArea):null;
			return result;
		}


	}
}
