/// <summary>
/// The program's init and exit procedures: the runtime's init and the program's start-up hook
/// before the application starts, its shut-down hook and the runtime's exit after it ends.
/// </summary>
internal static class Module1
{
	internal static void Init()
	{
		Vulcan.Runtime.State.AppModule = typeof(StandardMDI.Exe.Functions).Module;
		QuasaTecFuncs.Functions.__n9f7b49565799606c48825301();
		StandardMDI.Exe.Functions.InitStartupHook();
	}

	internal static void Exit()
	{
		StandardMDI.Exe.Functions.CleanupShutdownHook();
		// the runtime's exit: the files of work areas left open are closed
		QuasaTecFuncs.Functions.DBCloseAll();
	}
}
