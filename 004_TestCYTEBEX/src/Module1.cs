/// <summary>
/// Points the runtime's AppModule at this program's module, then calls one static method on
/// QuasaTecFuncs and then CYTEBEX, in that order.
/// </summary>
internal class Module1 {
    internal static void Init() {
        Vulcan.Runtime.State.AppModule = typeof(TestCYTEBEX.Functions).Module;
        QuasaTecFuncs.Functions.__n9f7b49565799606c48825301();
        CYTEBEX.Functions.__n9f7b49565799606c48825301();
    }
}
