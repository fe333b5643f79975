using Vulcan;
using Vulcan.VO;
using static StandardMDI.Exe.Functions;

/// <summary>
/// The application: Start opens the MDI shell window with the empty shell menu and runs until the
/// window is closed.
/// </summary>
public class XApp : App
{
	public override __Usual Start(params __Usual[] args)
	{
		Menu oFile = new Menu();
		oFile.AppendItem(IDM_EmptyShellMenu_File_Open_ID, "&Open");
		oFile.AppendItem(IDM_EmptyShellMenu_File_Print_Setup_ID, "&Print Setup");
		// Exit runs the shell window's EndWindow, which ends the application
		oFile.AppendItem(IDM_EmptyShellMenu_File_Exit_ID, new HyperLabel(new __Symbol("EndWindow"), "E&xit"));
		Menu oHelp = new Menu();
		oHelp.AppendItem(IDM_EmptyShellMenu_Help_Index_ID, "&Index");
		oHelp.AppendItem(IDM_EmptyShellMenu_Help_Using_Help_ID, "&Using Help");
		oHelp.AppendItem(IDM_EmptyShellMenu_Help_About_ID, "&About");
		Menu oMenu = new Menu();
		oMenu.AppendItem(IDM_EmptyShellMenu_File_ID, "&File", oFile);
		oMenu.AppendItem(IDM_EmptyShellMenu_Help_ID, "&Help", oHelp);

		ShellWindow oShell = new ShellWindow(this);
		oShell.Caption = "StandardMDI";
		oShell.Menu = oMenu;
		oShell.Show();
		this.Exec();
		return default(__Usual);
	}
}
