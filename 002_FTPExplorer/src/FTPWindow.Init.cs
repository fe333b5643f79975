using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;

/// <summary>
/// The other half of the main window: its start (settings file, minimum size, the saved setup,
/// the local pane) and the separator of local paths.
/// </summary>
public partial class FTPWindow
{
	private static readonly string cPathSep = System.IO.Path.DirectorySeparatorChar.ToString();

	[ClipperCallingConvention(new string[] { "oOwner" })]
	public FTPWindow(params __Usual[] args) : base(args)
	{
	}

	[ClipperCallingConvention(new string[] { "oWindow", "iCtlID", "lModal" })]
	public override __Usual PostInit(params __Usual[] args)
	{
		base.PostInit(args);
		// The settings file lies beside the program; the window keeps at least its designed size.
		_cIni = RT.WorkDir() + "FTPExplorer.ini";
		_oMinimSize = (Dimension)__Usual.ToObject(this.Size);
		// The saved language holds from the start: Italian loads its module before the first text.
		FTP_Explorer.Exe.Functions.nPLangHandle = (bool)new FTP_Explorer.IniFileSpec(_cIni).GetLogic("FTP", "ITALIAN", false) ? VulcanVOWin32APILibrary.Functions.LoadLibrary(RT.WorkDir() + "Italian.restext") : System.IntPtr.Zero;

		// Disconnected: only the connect button works on the server side.
		oCCFTPPutFile.Disable();
		oCCFTPGetFile.Disable();
		oCCFTPDeleteFile.Disable();
		oCCFTPCreateDir.Disable();
		oCCFTPRemoveDir.Disable();
		oCCFTPDisconnect.Disable();
		this.FTPStatus = RT.LoadResString("Getrennt", 1007, FTP_Explorer.Exe.Functions.nPLangHandle);

		// The saved setup comes back, with the server used last preselected; the local pane
		// shows the saved folder, or the current one.
		ReadSetup();
		string cServer = (string)new FTP_Explorer.IniFileSpec(_cIni).GetString("Defaults", "CurrentServer", "");
		if (cServer.Length != 0)
		{
			oDCFTPServer.Value = cServer;
		}
		if (RT.Empty(_cLocalDir))
		{
			__FillLocalBox();
		}
		return this;
	}
}
