/*
 * Keeps SetMaxDynSize callable but obsolete, with only a compiler warning; it ignores its argument
 * and returns 0.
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


		[Obsolete("'SetMaxDynSize()' is not supported and has no effect", false)]
		public static uint SetMaxDynSize(uint dwBytes)
		{
			uint result = 0;

			return result;
		}


    }
}
