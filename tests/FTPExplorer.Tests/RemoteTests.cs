/*
 * Drives the main window's FTP handlers against a local FtpServer and a temporary local folder
 * made by Driver. Each test then checks the server's files, its command log, the listings of both
 * panes and the state of the setup controls. Dialogs the handlers open are answered through
 * Answer, and clicks and the Shift key go through xdotool on the display. Every test makes its own
 * server and driver and disposes of both at the end.
 */
using System;
using System.IO;
using System.Linq;
using Vulcan;
using Vulcan.VO;
using Xunit;
using WF = System.Windows.Forms;
using static FTPExplorer.Tests.Driver;
using RT = QuasaTecFuncs.Functions;

namespace FTPExplorer.Tests
{
	/// <summary>The jobs of the main window's remote pane against a local FTP server, through its own handlers.</summary>
	public class RemoteTests
	{
		/// <summary>
		/// Fills in the setup fields and connects. lPassive sets the passive check box, whose
		/// effect the tests read as PASV or PORT in the server's log. cPassword lets a test log in
		/// with the wrong password.
		/// </summary>
		private static void Connect(Driver d, FtpServer s, bool lPassive = true, string cPassword = "pass")
		{
			Get<SingleLineEdit>(d.oWin, "oDCFTPServer").Value = "127.0.0.1:" + s.nPort;
			Get<SingleLineEdit>(d.oWin, "oDCFTPUser").Value = "user";
			Get<SingleLineEdit>(d.oWin, "oDCFTPPassword").Value = cPassword;
			Get<CheckBox>(d.oWin, "oDCUsePassive").Value = lPassive;
			d.oWin.FTPConnect();
		}

		private static bool Enabled(Driver d, string cControl)
		{
			// This reads the Enabled state of the Windows Forms control behind the window's
			// control.
			return d.FormControl(cControl).Enabled;
		}

		[Fact]
		public void ConnectListsTheStartFolderAndLocksTheSetup()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				File.WriteAllText(s.At("readme.txt"), "hello");
				Directory.CreateDirectory(s.At("pub"));
				Connect(d, s);
				Assert.Equal("Verbunden", (string)d.oWin.FTPStatus);
				// The listing shows files first, then [..], then folder names in brackets.
				Assert.Equal(new[] { "readme.txt", "[..]", "[pub]" }, Names(d.Remote));
				Assert.Equal("/", (string)d.oWin.CurDir);
				foreach (string c in new[] { "oDCFTPServer", "oCCFTPConnect", "oDCFTPUser", "oDCFTPPassword", "oDCFTPProxy", "oDCUsePassive", "oCCSearchServer" })
					Assert.False(Enabled(d, c), c);
				Assert.True(Enabled(d, "oCCFTPDisconnect"));
				Assert.True(Enabled(d, "oCCFTPGetFile"));
				// passive data connections, and the raw status command got the server's answer
				Assert.Contains("PASV", s.Log);
				Assert.DoesNotContain("PORT", s.Log);
				// The FTP object's private cStatus field holds the text of the last status
				// callback.
				Assert.Contains("RSTATUS", Get<string>(Get<object>(d.oWin, "_oFTP"), "cStatus"));
			}
		}

		/// <summary>Runs cCall with the Shift key held down on the display.</summary>
		private static void WithShift(Action cCall)
		{
			// xdotool holds the key on the display, and Windows Forms only sees it once the event
			// arrives. The loop therefore pumps events for at most 50 × 20 ms = 1 s until
			// ModifierKeys reports Shift.
			System.Diagnostics.Process.Start("xdotool", "keydown shift").WaitForExit();
			try
			{
				for (int i = 0; i < 50 && (WF.Control.ModifierKeys & WF.Keys.Shift) == 0; i++)
				{
					WF.Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
				cCall();
			}
			finally
			{
				// The key is always released, and the loop waits until it is seen as up, so later
				// steps and tests do not run with Shift held.
				System.Diagnostics.Process.Start("xdotool", "keyup shift").WaitForExit();
				for (int i = 0; i < 50 && (WF.Control.ModifierKeys & WF.Keys.Shift) != 0; i++)
				{
					WF.Application.DoEvents();
					System.Threading.Thread.Sleep(20);
				}
			}
		}

		[Fact]
		public void DoubleClickEntersARemoteFolderAndShiftTakesTheLocalPaneAlong()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				Directory.CreateDirectory(s.At("pub"));
				File.WriteAllText(s.At("pub/inner.txt"), "i");
				Directory.CreateDirectory(s.At("docs"));
				Directory.CreateDirectory(s.At("empty"));
				Connect(d, s);
				d.DoubleClick(d.Remote, "[pub]");
				Assert.Equal("/pub", (string)d.oWin.CurDir);
				Assert.Equal(new[] { "inner.txt", "[..]" }, Names(d.Remote));
				// A plain double-click moves only the remote pane, so the local folder stays the
				// driver's start folder.
				Assert.Equal(d.cDir, (string)d.oWin.LocalDir);
				d.DoubleClick(d.Remote, "[..]");
				Assert.Equal("/", (string)d.oWin.CurDir);

				WithShift(() => d.DoubleClick(d.Remote, "[docs]"));
				Assert.Equal("/docs", (string)d.oWin.CurDir);
				// With Shift held, the local pane enters the folder of the same name, which Driver
				// made in its folder.
				Assert.Equal(Path.Combine(d.cDir, "docs"), (string)d.oWin.LocalDir);

				// an empty folder lists no error
				d.DoubleClick(d.Remote, "[..]");
				d.DoubleClick(d.Remote, "[empty]");
				Assert.Equal(new[] { "[..]" }, Names(d.Remote));
				Assert.Equal(0, (int)RT.IVarGet(Get<object>(d.oWin, "_oFTP"), "Error"));
			}
		}

		[Fact]
		public void UploadSendsTheSelectedFilesAndMakesAFolderForAFolderName()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				// false turns off passive mode, so data connections are active and the log shows
				// PORT instead of PASV.
				Connect(d, s, false);
				d.SelectLocal("zeta.txt", "Beta.md");
				d.oWin.FtpPutFile();
				Assert.Equal("zzz", File.ReadAllText(s.At("zeta.txt")));
				Assert.Equal("b", File.ReadAllText(s.At("Beta.md")));
				Assert.Equal(new[] { "Beta.md", "zeta.txt", "[..]" }, Names(d.Remote));
				// active data connections
				Assert.Contains("PORT", s.Log);
				Assert.DoesNotContain("PASV", s.Log);

				// Uploading a selected folder name makes that folder on the server and enters it
				// in both panes.
				d.SelectLocal("[alpha]");
				d.oWin.FtpPutFile();
				Assert.True(Directory.Exists(s.At("alpha")));
				Assert.Equal("/alpha", (string)d.oWin.CurDir);
				Assert.Equal(Path.Combine(d.cDir, "alpha"), (string)d.oWin.LocalDir);
			}
		}

		[Fact]
		public void DownloadFetchesTheSelectedFilesAndMovesTheBar()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				// The file is large enough to need many reads, so the bar has several steps before
				// it reaches 100.
				byte[] aBig = Enumerable.Range(0, 100000).Select(i => (byte)(i * 7)).ToArray();
				File.WriteAllBytes(s.At("big.bin"), aBig);
				File.WriteAllText(s.At("small.txt"), "line 1\r\nline 2\r\n");
				File.WriteAllText(s.At("left.txt"), "stays");
				Connect(d, s);
				Select(d.Remote, "big.bin", "small.txt");
				d.oWin.FtpGetFile();
				Assert.Equal(aBig, File.ReadAllBytes(Path.Combine(d.cDir, "big.bin")));
				Assert.Equal("line 1\r\nline 2\r\n", File.ReadAllText(Path.Combine(d.cDir, "small.txt")));
				// left.txt was not selected, so it must not be fetched.
				Assert.False(File.Exists(Path.Combine(d.cDir, "left.txt")));
				Assert.Equal(100, (int)d.oWin.FTPBar);
				Assert.Contains("big.bin", Names(d.Local));
			}
		}

		[Fact]
		public void RemoteDeleteAsksFirst()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				foreach (string c in new[] { "a.txt", "b.txt", "c.txt", "d.txt" })
					File.WriteAllText(s.At(c), c);
				Connect(d, s);
				// with the button, which is enabled again after each box
				WF.Control oDelete = d.FormControl("oCCFTPDeleteFile");
				Select(d.Remote, "a.txt");
				// Press clicks the real button with the mouse, so the button must be enabled.
				// Answer fails if the box never comes up.
				Answer(() => Press(oDelete), Click("No"));
				Assert.True(File.Exists(s.At("a.txt")));
				Select(d.Remote, "a.txt");
				Answer(() => Press(oDelete), Click("Yes"));
				Assert.False(File.Exists(s.At("a.txt")));
				Select(d.Remote, "b.txt");
				Answer(() => Press(oDelete), Click("Yes"));
				Assert.False(File.Exists(s.At("b.txt")));
				Select(d.Remote, "c.txt", "d.txt");
				// Only one answer is given for two selected files, so a single box must cover both
				// deletions, or Answer would have nothing to close a second one.
				Answer(() => Press(oDelete), Click("Yes"));
				Assert.Equal(new[] { "[..]" }, Names(d.Remote));
				Assert.Empty(Directory.GetFiles(s.cRoot));
			}
		}

		[Fact]
		public void RemoteMakeAndRemoveFolder()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				Directory.CreateDirectory(s.At("full"));
				File.WriteAllText(s.At("full/keep.txt"), "k");
				Connect(d, s);
				// Type fills in the dialog's text box with the new folder name and presses OK.
				Answer(() => d.oWin.FtpCreateDir(), Type("fresh"));
				Assert.True(Directory.Exists(s.At("fresh")));
				Assert.Contains("[fresh]", Names(d.Remote));

				Select(d.Remote, "[fresh]");
				d.oWin.FtpRemoveDir();
				Assert.False(Directory.Exists(s.At("fresh")));
				Assert.DoesNotContain("[fresh]", Names(d.Remote));
				// a folder that is not empty stays, and the server says why
				string cText = null;
				Select(d.Remote, "[full]");
				// The message box's text is read before OK is pressed, while the box is still
				// open.
				Answer(() => d.oWin.FtpRemoveDir(), Click("OK", f => cText = Text(f)));
				Assert.True(Directory.Exists(s.At("full")));
				Assert.Contains("FTP Fehler 12003", cText);
				Assert.Contains("550", cText);
			}
		}

		[Fact]
		public void DisconnectClearsThePaneAndTheRootFolder()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				// not connected yet: nothing to close
				d.oWin.FTPDisconnect();
				Directory.CreateDirectory(s.At("user/sub"));
				// the user's own folder as the start folder is the root: no way above it
				Get<SingleLineEdit>(d.oWin, "oDCCurDir").Value = "/user";
				Connect(d, s);
				Assert.Equal("/user", (string)d.oWin.CurDir);
				d.DoubleClick(d.Remote, "[..]");
				Assert.Equal("/user", (string)d.oWin.CurDir);

				d.oWin.FTPDisconnect();
				Assert.Empty(Names(d.Remote));
				Assert.Equal("", (string)Get<SingleLineEdit>(d.oWin, "oDCCurDir").Value);
				Assert.True(Enabled(d, "oDCFTPServer"));
				Assert.Contains("QUIT", s.Log);

				// connected again at the top, the folder is an ordinary one
				Connect(d, s);
				d.DoubleClick(d.Remote, "[user]");
				d.DoubleClick(d.Remote, "[..]");
				Assert.Equal("/", (string)d.oWin.CurDir);
			}
		}

		[Fact]
		public void WrongPasswordShowsTheServersErrorAndStaysDisconnected()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				File.WriteAllText(s.At("readme.txt"), "hello");
				string cText = null;
				// Answer wraps the connect itself because the failed login opens its message box
				// before Connect returns.
				Answer(() => Connect(d, s, true, "wrong"), Click("OK", f => cText = Text(f)));
				Assert.Contains("FTP Fehler 12015", cText);
				Assert.Contains("530", cText);
				Assert.True(Enabled(d, "oDCFTPUser"));
				Assert.False(Enabled(d, "oCCFTPDisconnect"));
				Assert.Empty(Names(d.Remote));
			}
		}

		[Fact]
		public void FailuresShowTheirErrorCodeAndText()
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				// no server on the port
				string cText = null;
				// FreePort gives a port with no server listening, so the connect is refused.
				Get<SingleLineEdit>(d.oWin, "oDCFTPServer").Value = "127.0.0.1:" + FtpServer.FreePort();
				Get<SingleLineEdit>(d.oWin, "oDCFTPUser").Value = "user";
				Answer(() => d.oWin.FTPConnect(), Click("OK", f => cText = Text(f)));
				Assert.Contains("FTP Fehler 12029", cText);
				Assert.Contains("refused", cText);

				// a file gone from the server since it was listed: nothing is written here
				File.WriteAllText(s.At("gone.txt"), "g");
				Connect(d, s);
				// The file was listed at connect and is deleted only now, so the download asks for
				// a name that the pane still shows.
				File.Delete(s.At("gone.txt"));
				Select(d.Remote, "gone.txt");
				Answer(() => d.oWin.FtpGetFile(), Click("OK", f => cText = Text(f)));
				Assert.Contains("FTP Fehler 12003", cText);
				Assert.Contains("550", cText);
				Assert.False(File.Exists(Path.Combine(d.cDir, "gone.txt")));

				// a listing the server refuses: its reply is shown
				Directory.CreateDirectory(s.At("pub"));
				// A refresh lists the new folder so that it can be double-clicked.
				d.oWin.RefreshFB();
				d.DoubleClick(d.Remote, "[pub]");
				// The folder is removed after it was entered, so the next refresh asks for a
				// listing of a folder that no longer exists.
				Directory.Delete(s.At("pub"));
				Answer(() => d.oWin.RefreshFB(), Click("OK", f => cText = Text(f)));
				Assert.Contains("550", cText);

				// a local file that cannot be read
				File.WriteAllText(Path.Combine(d.cDir, "locked.txt"), "l");
				// The local pane is refreshed so the file can be selected. It is then deleted, so
				// the upload's read of it fails.
				d.oWin.RefreshLB();
				File.Delete(Path.Combine(d.cDir, "locked.txt"));
				d.SelectLocal("locked.txt");
				Answer(() => d.oWin.FtpPutFile(), Click("OK", f => cText = Text(f)));
				Assert.Contains("FTP Fehler 2", cText);
				Assert.False(File.Exists(s.At("locked.txt")));
			}
		}
	}
}
