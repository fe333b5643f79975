/// <summary>
/// The start of the program: its Start function.
/// </summary>
internal static class Program
{
	[System.STAThread]
	private static int Main()
	{
		return StandardMDI.Exe.Functions.Start();
	}
}
