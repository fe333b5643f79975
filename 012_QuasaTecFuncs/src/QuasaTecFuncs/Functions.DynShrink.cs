/*
 * Keeps DynShrink as an obsolete stub that causes a compile error when used; it returns 0.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

#pragma warning disable 618, 1634, 1691
namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		[Obsolete("'DynShrink()' is not supported", true)]
		public static uint DynShrink()
		{
			uint result = 0;

			return result;
		}


	}
}
