/*
 * A non-instantiable holder for the console library's global functions. Module.RunInitProcs calls
 * InitProcs, which does nothing.
 */
namespace VulcanVOConsoleClasses
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.CompilerGlobalScope]
    public sealed class Functions
    {
        private Functions()
        {
        }
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitProcs()
        {
        }
    }
}
