using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.__Array OOPTree(object o)
		{
			// de is called with the object's runtime type.
			Vulcan.__Array result = de(o.GetType());
		    return result;
		}


	}
}
