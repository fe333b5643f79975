namespace CYTEBEX
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    [System.Runtime.CompilerServices.CompilerGlobalScope]
    public sealed class Functions
    {
        private Functions()
        {
        }
        /// <summary>
        /// The library's init procedure, called by the programs at start; it holds no globals to set.
        /// </summary>
        public static void __n9f7b49565799606c48825301()
        {
        }
    }
}
