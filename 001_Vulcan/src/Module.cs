/// <summary>
/// Forwards to VulcanVOConsoleClasses.Functions.InitProcs, whose body is empty.
/// </summary>
internal class Module
{
    [System.Runtime.CompilerServices.SpecialName]
    public static void RunInitProcs()
    {
        VulcanVOConsoleClasses.Functions.InitProcs();
    }
}
