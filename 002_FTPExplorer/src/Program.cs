/// <summary>
/// The start of the program: its Start function.
/// </summary>
internal static class Program
{
	[System.STAThread]
	private static void Main()
	{
		FTP_Explorer.Exe.Functions.Start();
	}
}
