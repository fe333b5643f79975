/*
 * Compiles a macro expression with the runtime's registered macro compiler and wraps the result,
 * tagged with its source text, in a codeblock without evaluating it. The one-argument form uses
 * VO-compatible syntax. Compile failures become argument errors that carry the original message
 * and both arguments.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.Codeblock MCompile(string macroExpression)
		{
			Vulcan.Codeblock result = MCompile(macroExpression, true);
			return result;
		}


		public static Vulcan.Codeblock MCompile(string macroExpression, bool voCompatibleSyntax)
		{
			Vulcan.Codeblock result;

			var module = Vulcan.Runtime.State.AppModule ?? typeof(Functions).Module;
			bool success = false;
			if (Vulcan.Runtime.State.MacroCompiler != null)
			{
				try
				{
					// Unlike in Evaluate, the flag the compiler fills through ref is never read
					// here.
					var codeblock = Vulcan.Runtime.State.MacroCompiler.Compile(macroExpression, voCompatibleSyntax, module, ref success);
					result = new _Codeblock(codeblock, macroExpression);

				}
				catch (Exception e)
				{
					throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:MCOMPILE", nameof(macroExpression), 1, e.Message, new __Array(new __Usual[] { macroExpression, voCompatibleSyntax }));
				}
			}
			else
			{
				var e = new Error(32u, "Could not load the macro compiler");
				throw e;
			}
			return result;
		}


	}
}
