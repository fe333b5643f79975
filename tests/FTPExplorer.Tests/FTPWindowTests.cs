/*
 * Tests of the FTP explorer's main window, run through Driver: each test gets a fresh temporary
 * folder (folders docs and alpha, files zeta.txt, Beta.md and [odd].txt) with the window opened on
 * it, and disposing the driver closes the window and deletes the folder. Modal dialogs are
 * answered with Answer, whose actions run in the order the dialogs open. Settings tests read
 * FTPExplorer.ini next to the program, which the driver deletes first. Some tests click or press
 * keys on the display with xdotool, and tests that change PATH or PRINTINGDEVICE_FILE put the old
 * value back in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using Vulcan;
using Vulcan.VO;
using Xunit;
using WF = System.Windows.Forms;
using static FTPExplorer.Tests.Driver;

namespace FTPExplorer.Tests
{
	/// <summary>The jobs of the main window's local side and settings, through its own handlers.</summary>
	public class FTPWindowTests
	{
		[Fact]
		public void LocalPaneListsEntersLeavesAndRefreshes()
		{
			using (Driver d = new Driver())
			{
				// Folders are listed in brackets; "[odd].txt" is a file whose name starts with a
				// bracket.
				Assert.Equal(new[] { "Beta.md", "zeta.txt", "[..]", "[alpha]", "[docs]", "[odd].txt" }, Names(d.Local));
				Assert.Equal(d.cDir, (string)d.oWin.LocalDir);
				File.WriteAllText(Path.Combine(d.cDir, "docs", "inner.txt"), "i");

				// Entering a folder lists its files and "[..]", which leads back up.
				d.DoubleClickLocal("[docs]");
				Assert.Equal(Path.Combine(d.cDir, "docs"), (string)d.oWin.LocalDir);
				Assert.Equal(new[] { "inner.txt", "[..]" }, Names(d.Local));

				// F5 on the pane (key up) reads the folder again
				File.WriteAllText(Path.Combine(d.cDir, "docs", "added.txt"), "a");
				d.Local.Dispatch(new Event(257, 116, IntPtr.Zero, d.oWin));
				Assert.Equal(new[] { "added.txt", "inner.txt", "[..]" }, Names(d.Local));

				d.DoubleClickLocal("[..]");
				Assert.Equal(d.cDir, (string)d.oWin.LocalDir);
				// a file with a bracket in its name is no folder
				d.SelectLocal("[odd].txt");
				Assert.Equal("", (string)d.oWin.CurrentLocalFile(true));
				Assert.Equal("[odd].txt", (string)d.oWin.CurrentLocalFile(false));
			}
		}

		[Fact]
		public void LocalDeleteAsksFirst()
		{
			using (Driver d = new Driver())
			{
				d.SelectLocal("zeta.txt");
				// Answer fails if a dialog does not come up, and a second box would stay
				// unanswered and block DeleteFile, so one Click also shows that one question is
				// asked.
				Answer(() => d.oWin.DeleteFile(), Click("No"));
				Assert.True(File.Exists(Path.Combine(d.cDir, "zeta.txt")));
				Answer(() => d.oWin.DeleteFile(), Click("Yes"));
				Assert.False(File.Exists(Path.Combine(d.cDir, "zeta.txt")));
				d.SelectLocal("Beta.md", "[odd].txt");
				// Both files go after a single Yes, leaving only the folders and "[..]".
				Answer(() => d.oWin.DeleteFile(), Click("Yes"));
				Assert.Equal(new[] { "[..]", "[alpha]", "[docs]" }, Names(d.Local));
				// a file gone since it was listed, with no connection made: the local error is shown
				string cText = null;
				File.WriteAllText(Path.Combine(d.cDir, "gone.txt"), "g");
				// The pane now lists gone.txt, which is then deleted on disk, so DeleteFile works
				// on a stale entry.
				d.oWin.RefreshLB();
				File.Delete(Path.Combine(d.cDir, "gone.txt"));
				d.SelectLocal("gone.txt");
				// Two dialogs: the confirmation and then the error box, whose text Text collects.
				Answer(() => d.oWin.DeleteFile(), Click("Yes"), Click("OK", f => cText = Text(f)));
				Assert.Contains("Cannot find the specified file", cText);
			}
		}

		[Fact]
		public void LocalMakeFolderRefusesADuplicateName()
		{
			using (Driver d = new Driver())
			{
				// with the buttons, which are enabled again after each box
				WF.Control oCreate = d.FormControl("oCCCreateDir");
				// "DOCS" clashes with the existing docs folder despite the case; the error box has
				// "Fehler" in its caption, and then the name dialog opens again for "fresh".
				Answer(() => Press(oCreate), Type("DOCS"), Click("OK", f => Assert.Contains("Fehler", f.Text)), Type("fresh"));
				Assert.True(Directory.Exists(Path.Combine(d.cDir, "fresh")));
				Assert.Contains("[fresh]", Names(d.Local));
				// A second press only works if the button was enabled again after the first
				// dialog.
				Answer(() => Press(oCreate), Type("second"));
				Assert.True(Directory.Exists(Path.Combine(d.cDir, "second")));
			}
		}

		[Fact]
		public void ClickOnTheLocalPaneAndF5ReadItAgain()
		{
			using (Driver d = new Driver())
			{
				// after a dialog, which leaves the focus on the button that opened it
				Answer(() => Press(d.FormControl("oCCCreateDir")), Click("Cancel"));
				// The click moves the focus to the local pane so the F5 key from xdotool reaches
				// it; Pump then waits up to 5 seconds for the new file.
				Press(d.FormControl("oDCLocalBox"));
				File.WriteAllText(Path.Combine(d.cDir, "behind.txt"), "b");
				System.Diagnostics.Process.Start("xdotool", "key F5").WaitForExit();
				Assert.True(Pump(() => Names(d.Local).Contains("behind.txt")));
			}
		}

		[Fact]
		public void PrintScreenOnAButtonPrintsTheWindowAsShown()
		{
			using (Driver d = new Driver())
			{
				string cPage = Path.Combine(d.cDir, "page.png");
				// The printing device writes its page to this file, which the test checks for.
				Environment.SetEnvironmentVariable("PRINTINGDEVICE_FILE", cPage);
				try
				{
					// a device handed in is printed as it is
					Assert.True((bool)d.oWin.Print(new PrintingDevice()));
					Assert.True(File.Exists(cPage));
					File.Delete(cPage);
					// Gives a button the focus, so the Print key is handled while the focus is on
					// a button rather than on a pane.
					Press(d.FormControl("oCCSaveSetup"));
					System.Diagnostics.Process.Start("xdotool", "key Print").WaitForExit();
					Assert.True(Pump(() => File.Exists(cPage)));
				}
				finally
				{
					Environment.SetEnvironmentVariable("PRINTINGDEVICE_FILE", null);
				}
				WF.Form oForm = Driver.Form(d.oWin);
				using (System.Drawing.Bitmap oPage = new System.Drawing.Bitmap(cPage))
				{
					// The page has the window's client size, and its bottom-right pixel has the
					// window's background colour.
					Assert.Equal(oForm.ClientSize, oPage.Size);
					Assert.Equal(oForm.BackColor.ToArgb(), oPage.GetPixel(oPage.Width - 1, oPage.Height - 1).ToArgb());
				}
			}
		}

		[Fact]
		public void LocalRemoveFolderAsksFirst()
		{
			using (Driver d = new Driver())
			{
				d.SelectLocal("[alpha]");
				Answer(() => d.oWin.RemoveDir(), Click("Yes"));
				Assert.False(Directory.Exists(Path.Combine(d.cDir, "alpha")));
				Assert.DoesNotContain("[alpha]", Names(d.Local));
				// a folder that is not empty stays
				d.SelectLocal("[docs]");
				File.WriteAllText(Path.Combine(d.cDir, "docs", "keep.txt"), "k");
				// docs holds keep.txt, so it stays even after Yes.
				Answer(() => d.oWin.RemoveDir(), Click("Yes"));
				Assert.True(Directory.Exists(Path.Combine(d.cDir, "docs")));
			}
		}

		/// <summary>
		/// Fills the connection fields; the password is "pw-" plus the user name, so the tests can
		/// check that it is not stored as plain text and that it comes back.
		/// </summary>
		private static void Fill(FTPWindow oWin, string cServer, string cUser, bool lPassive)
		{
			Get<SingleLineEdit>(oWin, "oDCFTPServer").Value = cServer;
			Get<SingleLineEdit>(oWin, "oDCFTPUser").Value = cUser;
			Get<SingleLineEdit>(oWin, "oDCFTPPassword").Value = "pw-" + cUser;
			Get<SingleLineEdit>(oWin, "oDCFTPProxy").Value = "";
			Get<CheckBox>(oWin, "oDCUsePassive").Value = lPassive;
		}

		[Fact]
		public void SaveSetupWritesTheIniAndTheFieldsComeBack()
		{
			using (Driver d = new Driver())
			{
				Fill(d.oWin, "ftp.example.org", "anna", true);
				d.oWin.SaveSetup();
				string cIni = File.ReadAllText(d.cIni);
				Assert.Contains("[FTP]", cIni);
				Assert.Contains("[ftp.example.org]", cIni);
				Assert.Contains("USER=anna", cIni);
				Assert.Contains("USEPASSIVE=1", cIni);
				Assert.Contains("LOCALDIR=" + d.cDir, cIni);
				// the password is not readable in the file
				Assert.DoesNotContain("pw-anna", cIni);

				// The window is closed and opened again from another current folder, so the local
				// folder that comes back must come from LOCALDIR in the ini file, which Open does
				// not delete.
				Driver.Form(d.oWin).Close();
				Directory.SetCurrentDirectory(Path.GetTempPath());
				d.Open();
				Assert.Equal("ftp.example.org", (string)Get<SingleLineEdit>(d.oWin, "oDCFTPServer").Value);
				Assert.Equal("anna", (string)Get<SingleLineEdit>(d.oWin, "oDCFTPUser").Value);
				Assert.Equal("pw-anna", (string)Get<SingleLineEdit>(d.oWin, "oDCFTPPassword").Value);
				Assert.True((bool)Get<CheckBox>(d.oWin, "oDCUsePassive").Value);
				Assert.Equal(d.cDir, (string)d.oWin.LocalDir);
			}
		}

		[Fact]
		public void ServerSearchFiltersAndPicksAProfile()
		{
			using (Driver d = new Driver())
			{
				foreach (string[] p in new[] { new[] { "alpha.example.org", "al" }, new[] { "beta.example.org", "be" }, new[] { "alpha.test.net", "at" } })
				{
					// Each SaveSetup stores a profile under the server's name.
					Fill(d.oWin, p[0], p[1], false);
					d.oWin.SaveSetup();
				}
				// Empty fields with passive on, so picking a profile is seen to set all three.
				Fill(d.oWin, "", "", true);
				string[] aListed = null, aFirst = null, aFiltered = null;
				// Five dialogs in turn: the server list, the filter text "ALPHA" (matched without
				// regard to case), the list again, "alpha -net" (which leaves out names containing
				// "net"), and the list, where the first row is picked.
				Answer(() => d.oWin.SearchServer(),
					f => { aListed = ((WF.ListBox)Find(f, c => c is WF.ListBox)).Items.Cast<string>().ToArray(); Click("Filter")(f); },
					Type("ALPHA"),
					// the button is enabled again after its dialog
					f => { aFirst = ((WF.ListBox)Find(f, c => c is WF.ListBox)).Items.Cast<string>().ToArray(); Click("Filter")(f); },
					Type("alpha -net"),
					f =>
					{
						WF.ListBox oGrid = (WF.ListBox)Find(f, c => c is WF.ListBox);
						aFiltered = oGrid.Items.Cast<string>().ToArray();
						oGrid.SelectedIndex = 0;
						Click("OK")(f);
					});
				Assert.Equal(new[] { "alpha.example.org", "beta.example.org", "alpha.test.net" }, aListed);
				Assert.Equal(new[] { "alpha.example.org", "alpha.test.net" }, aFirst);
				Assert.Equal(new[] { "alpha.example.org" }, aFiltered);
				Assert.Equal("alpha.example.org", (string)Get<SingleLineEdit>(d.oWin, "oDCFTPServer").Value);
				Assert.Equal("al", (string)Get<SingleLineEdit>(d.oWin, "oDCFTPUser").Value);
				Assert.False((bool)Get<CheckBox>(d.oWin, "oDCUsePassive").Value);
			}
		}

		[Fact]
		public void DoubleClickOnALocalFileOpensItWithTheSystemHandler()
		{
			using (Driver d = new Driver())
			{
				string cBin = Path.Combine(d.cDir, "bin"), cLog = Path.Combine(d.cDir, "opened.log");
				Directory.CreateDirectory(cBin);
				File.WriteAllText(Path.Combine(cBin, "xdg-open"), "#!/bin/sh\necho \"$1\" > '" + cLog + "'\n");
				System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(cBin, "xdg-open")).WaitForExit();
				string cPath = Environment.GetEnvironmentVariable("PATH");
				Environment.SetEnvironmentVariable("PATH", cBin + ":" + cPath);
				try
				{
					// No opens nothing; Yes hands the file to xdg-open.
					Answer(() => d.DoubleClickLocal("zeta.txt"), Click("No"));
					Answer(() => d.DoubleClickLocal("zeta.txt"), Click("Yes"));
					// Waits up to 5 seconds for the log, then 200 ms more so the script can finish
					// writing it.
					for (int i = 0; i < 50 && !File.Exists(cLog); i++)
						System.Threading.Thread.Sleep(100);
					System.Threading.Thread.Sleep(200);
				}
				finally
				{
					Environment.SetEnvironmentVariable("PATH", cPath);
				}
				Assert.Equal(Path.Combine(d.cDir, "zeta.txt"), File.ReadAllText(cLog).Trim());
			}
		}

		[Fact]
		public void ItalianShowsTheRestartMessageAndIsSaved()
		{
			using (Driver d = new Driver())
			{
				// The Windows Forms check box behind the window's control.
				WF.CheckBox oBox = (WF.CheckBox)WF.Control.FromHandle(Get<CheckBox>(d.oWin, "oDCItalian").Handle());
				string cCaption = null;
				// a click on the box, as the mouse gives it
				Action click = () => typeof(WF.CheckBox).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(oBox, new object[] { EventArgs.Empty });
				// OnClick is called through reflection, so the box toggles and its handler runs as
				// it does on a mouse click.
				Answer(click, Click("OK", f => cCaption = f.Text));
				Assert.True(oBox.Checked);
				Assert.Equal("Cambio lingua", cCaption);
				d.oWin.SaveSetup();
				Assert.Contains("ITALIAN=1", File.ReadAllText(d.cIni));
				// the texts stay the German defaults
				Assert.Equal("Getrennt", (string)d.oWin.FTPStatus);
			}
		}

		[Fact]
		public void InfoShowsTheInfoDialog()
		{
			using (Driver d = new Driver())
			{
				string cCaption = null;
				Answer(() => d.oWin.InfoButton(), Click("OK", f => cCaption = f.Text));
				Assert.Equal("Info", cCaption);
			}
		}

		[Fact]
		public void ColumnClickSortsAndAgainReverses()
		{
			using (Driver d = new Driver())
			{
				ListViewColumn oSize = new ListViewColumn(70, new HyperLabel(new __Symbol("Size"), "Size"));
				// One click on the Size column of the local pane; the column passed in names the
				// column to sort by.
				Action click = () => d.oWin.ListViewColumnClick(new ListViewColumnClickEvent(new Event(0x4E, 0, IntPtr.Zero, d.oWin), d.Local, oSize));
				click();
				// Ascending by size: the folders first, then Beta.md (1 byte), zeta.txt (3) and
				// [odd].txt (6).
				Assert.Equal(new[] { "[..]", "[alpha]", "[docs]", "Beta.md", "zeta.txt", "[odd].txt" }, Names(d.Local));
				// again: the other way round, rows of equal size keep their order
				click();
				// Descending: 6, 3 and 1 bytes, then the folders in their earlier order.
				Assert.Equal(new[] { "[odd].txt", "zeta.txt", "Beta.md", "[..]", "[alpha]", "[docs]" }, Names(d.Local));
			}
		}

		[Fact]
		public void ResizeRelaysTheRowsAndKeepsTheMinimumSize()
		{
			using (Driver d = new Driver())
			{
				// The starting size is taken as the minimum size.
				Dimension oMin = (Dimension)__Usual.ToObject(d.oWin.Size);
				d.oWin.Size = new Dimension(oMin.Width + 200, oMin.Height + 100);
				WF.Application.DoEvents();
				BoundingBox oCanvas = (BoundingBox)__Usual.ToObject(d.oWin.CanvasArea);
				Control oFiles = Get<Control>(d.oWin, "oDCFileBox");
				Control oServer = Get<Control>(d.oWin, "oDCSC_Server");
				Control oBar = Get<Control>(d.oWin, "oDCFTPBar");
				// After growing by 200x100, the remote pane starts 2 past the middle of the
				// canvas, the server control ends 4 above the bottom, the bar is 20 narrower than
				// the canvas and sits 16 above the status text.
				Assert.Equal(oCanvas.Width / 2 + 2, ((Point)__Usual.ToObject(oFiles.Origin)).X);
				Assert.Equal(oCanvas.Height - 4, ((Point)__Usual.ToObject(oServer.Origin)).Y + ((Dimension)__Usual.ToObject(oServer.Size)).Height);
				Assert.Equal(oCanvas.Width - 20, ((Dimension)__Usual.ToObject(oBar.Size)).Width);
				Assert.Equal(((Point)__Usual.ToObject(Get<Control>(d.oWin, "oDCSC_Status").Origin)).Y - 16, ((Point)__Usual.ToObject(oBar.Origin)).Y);

				// A size below the minimum comes back as the minimum.
				d.oWin.Size = new Dimension(300, 200);
				WF.Application.DoEvents();
				Dimension oNow = (Dimension)__Usual.ToObject(d.oWin.Size);
				Assert.Equal(oMin.Width, oNow.Width);
				Assert.Equal(oMin.Height, oNow.Height);
			}
		}

		[Fact]
		public void StartOpensTheWindowAndEndsWhenItCloses()
		{
			using (Driver d = new Driver())
			{
				string cCaption = null;
				bool lPanes = false;
				WF.Timer oTimer = new WF.Timer { Interval = 300 };
				// Start blocks until its window closes, so this timer finds the new FTPWindow form
				// (not the driver's), records its caption and list view count, and closes it.
				oTimer.Tick += (s, e) =>
				{
					WF.Form oMain = WF.Application.OpenForms.Cast<WF.Form>().LastOrDefault(f => f.Visible && f.Tag is FTPWindow && f.Tag != d.oWin);
					if (oMain == null)
						return;
					oTimer.Stop();
					cCaption = oMain.Text;
					lPanes = oMain.Controls.OfType<WF.ListView>().Count() == 2;
					oMain.Close();
				};
				oTimer.Start();
				// the program's own window only
				Driver.Form(d.oWin).Close();
				FTP_Explorer.Exe.Functions.Start();
				Assert.Equal("FTP Explorer", cCaption);
				Assert.True(lPanes);
				// Start clears the application reference once its window has closed.
				Assert.Null(FTP_Explorer.Exe.Functions.ogApp);
			}
		}

		[Fact]
		public void ClosingWritesTheCurrentServer()
		{
			using (Driver d = new Driver())
			{
				Get<SingleLineEdit>(d.oWin, "oDCFTPServer").Value = "last.example.org";
				// Closing the window writes the current server under [Defaults].
				Driver.Form(d.oWin).Close();
				Assert.Contains("CurrentServer=last.example.org", File.ReadAllText(d.cIni));
				Assert.Contains("[Defaults]", File.ReadAllText(d.cIni));
			}
		}
	}
}
