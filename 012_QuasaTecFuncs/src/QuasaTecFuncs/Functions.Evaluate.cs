/*
 * Compiles a macro expression with the runtime's registered macro compiler. The result is
 * evaluated at once, or returned as a codeblock when the compiler flags the text as a block. The
 * one-argument overload uses VO-compatible syntax. Compile failures are rethrown as argument
 * errors that carry the message and both arguments, and a missing compiler raises error 32.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.__Usual Evaluate(string macroExpression)
		{
			__Usual result = Evaluate(macroExpression, true);
			return result;
		}


		public static Vulcan.__Usual Evaluate(string macroExpression, bool voCompatibleSyntax)
		{
			__Usual result;

			// Names in the expression are resolved against the application module when one is set,
			// and otherwise against this library's module.
			var module = Vulcan.Runtime.State.AppModule ?? typeof(Functions).Module;
			_Codeblock cb;
			bool isBlock = false;
			if (Vulcan.Runtime.State.MacroCompiler != null)
			{
				try
				{
					var codeblock = Vulcan.Runtime.State.MacroCompiler.Compile(macroExpression, voCompatibleSyntax, module, ref isBlock);
					cb = new _Codeblock(codeblock, macroExpression);
				}
				catch (Exception e)
				{
					throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:EVALUATE", nameof(macroExpression), 1, e.Message, new __Array(new __Usual[] { macroExpression, voCompatibleSyntax }));
				}
			}
			else
			{
				var e = new Error(32u, "Could not load the macro compiler");
				throw e;
			}

			if (cb != null && !isBlock)
				result = new __Usual(cb.EvalBlock());
			else
				result = (Vulcan.__Usual)(Codeblock)cb;


			return result;
		}


	}
}
