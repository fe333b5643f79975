/*
 * Finds an assembly named VulcanMacroCompiler, first among those already loaded and then by
 * loading a name derived from this assembly's full name. It creates a Vulcan.MacroCompiler object
 * by reflection and caches its Compile method. Compile forwards a macro string to that method and
 * also reports whether the text is a codeblock literal. Dispose passes on to the compiler object
 * when it is IDisposable.
 */
using System;
using System.Reflection;

namespace Vulcan.Runtime
{
    public class MacroCompilerWrapper : IMacroCompiler, IDisposable
    {
        private Object oMc;
        private MethodInfo mi;

        internal MacroCompilerWrapper()
        {
            Type t;

            // Locate MacroCompiler assembly:
            Assembly asm = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.GetName().Name == "VulcanMacroCompiler")
                {
                    asm = a;
                    break;
                }
            }
            if (asm == null)
            {
                // attempt that only works for VO targets...
                string macroCompilerName = typeof(MacroCompilerWrapper).Assembly.FullName;
                // Replace swaps every occurrence of that text in the full name, so version,
                // culture and public key token carry over unchanged.
                macroCompilerName = macroCompilerName.Replace("QuasaTec", "VulcanMacroCompiler");
                try
                {
                    asm = Assembly.Load(macroCompilerName);
                }
                catch (Exception) { }
            }

            // When neither lookup finds an assembly, oMc and mi stay null.
            if (asm != null)
            {
                // Create instance of macro compiler:
                t = asm.GetType("Vulcan.MacroCompiler");
                oMc = t.InvokeMember(null, BindingFlags.CreateInstance | BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public, null, null, null);

                // Cache info on the Compile method
                mi = oMc.GetType().GetMethod("Compile");
            }
        }

        public ICodeblock Compile(string macro, bool voCompatibleSyntax, System.Reflection.Module module, ref bool isCodeblock)
        {
            ICodeblock cb;
            try
            {
                // Reflection wraps anything the compiler throws in TargetInvocationException; the
                // catch below unwraps it.
                cb = (ICodeblock)mi.Invoke(oMc, new object[] { macro, voCompatibleSyntax, module });
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // the compiler's own exception (MacroCompilerException) reaches the caller
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                // ExceptionDispatchInfo.Throw rethrows the inner exception with its original stack
                // trace, so this throw is not reached at run time.
                throw;
            }

            // Tabs and spaces are removed from this local copy only to test the prefix: "{ |x| x+1
            // }" becomes "{|x|x+1}" and sets isCodeblock to true.
            macro = macro.Replace("\t", String.Empty);
            macro = macro.Replace(" ", String.Empty);
            isCodeblock = macro.StartsWith("{|");

            return cb;
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            IDisposable id = oMc as IDisposable;
            if (id != null)
                id.Dispose();
        }

        #endregion
    }
}
