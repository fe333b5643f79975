/*
 * Swaps the macro compiler class held in the runtime state for newType and returns the previous
 * class, so a caller can restore it later.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Type SetMacroCompiler(Type newType)
		{
			Type result;

			Type OldType = Vulcan.Runtime.State.MacroCompilerClass;
			Vulcan.Runtime.State.MacroCompilerClass = newType;
			result = OldType;

		    return result;
		}


	}
}
