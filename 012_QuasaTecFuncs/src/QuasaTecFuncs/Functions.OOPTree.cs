using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.__Array OOPTree(object o)
		{
			// OOPTreeOfType is called with the object's runtime type.
			Vulcan.__Array result = OOPTreeOfType(o.GetType());
		    return result;
		}


	}
}
