/*
 * Converts the symbol to its string name and builds the field codeblock for it through FieldBlock.
 */
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.Codeblock FieldBlockSym(__Symbol sFieldName)
		{
			Vulcan.Codeblock result = FieldBlock((string)sFieldName);
			return result;
		}


	}
}
