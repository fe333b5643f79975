/// <summary>
/// The program's init and exit procedures: the runtime's init before the application starts, the
/// globals released after it ends.
/// </summary>
internal static class Module1
{
	internal static void __InitGlobals()
	{
		Vulcan.Runtime.State.AppModule = typeof(FTP_Explorer.Exe.Functions).Module;
		QuasaTecFuncs.Functions.__n9f7b49565799606c48825301();
	}

	internal static void __ExitGlobals()
	{
		FTP_Explorer.Exe.Functions.ogApp = null;
	}
}
