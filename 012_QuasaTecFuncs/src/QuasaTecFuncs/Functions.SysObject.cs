/*
 * Keeps both SysObject overloads as obsolete stubs that fail compilation when referenced; if they
 * are reached some other way, they ignore any argument and return NIL.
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


		[Obsolete("'SysObject()' is not supported", true)]
		public static Vulcan.__Usual SysObject()
		{
			__Usual result = __Usual._NIL;

			return result;
		}


		[Obsolete("'SysObject()' is not supported", true)]
		public static Vulcan.__Usual SysObject(/* Microsoft.Win32.RegistryKey */ object oSys)
		{
			__Usual result = __Usual._NIL;

			return result;
		}


    }
}
