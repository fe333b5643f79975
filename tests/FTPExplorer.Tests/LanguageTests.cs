/*
 * Writes a language choice into the setup file and runs the program's own Start. It then checks
 * the status text, the connect error message box and a missing resource id in the language that
 * was chosen. The checks run in a timer tick, because Windows Forms timer ticks only come while
 * Start's message loop runs.
 */
using System;
using System.IO;
using System.Linq;
using Vulcan.VO;
using Xunit;
using WF = System.Windows.Forms;
using static FTPExplorer.Tests.Driver;

namespace FTPExplorer.Tests
{
	/// <summary>The language the saved setup names, through the program's own start.</summary>
	public class LanguageTests
	{
		[Theory]
		[InlineData("1", "Disconnesso", "Errore FTP 12015")]
		[InlineData("0", "Getrennt", "FTP Fehler 12015")]
		public void TheSavedLanguageSpeaksFromTheStart(string cItalian, string cDisconnected, string cError)
		{
			using (FtpServer s = new FtpServer())
			using (Driver d = new Driver())
			{
				// Only the window that Start opens should be on screen, so the driver's own window
				// is closed first.
				Driver.Form(d.oWin).Close();
				// The file is written after Driver's constructor, which deletes an existing setup
				// file, so Start reads this value.
				File.WriteAllText(d.cIni, "[FTP]\r\nITALIAN=" + cItalian + "\r\n");
				string cStatus = null, cText = null, cMissing = null;
				Exception oFault = null;
				WF.Timer oTimer = new WF.Timer { Interval = 300 };
				oTimer.Tick += (o, e) =>
				{
					// This picks the window that Start made: a visible form tagged with an
					// FTPWindow other than the driver's closed one.
					WF.Form oMain = WF.Application.OpenForms.Cast<WF.Form>().LastOrDefault(f => f.Visible && f.Tag is FTPWindow && f.Tag != d.oWin);
					if (oMain == null)
						return;
					oTimer.Stop();
					FTPWindow oWin = (FTPWindow)oMain.Tag;
					try
					{
						cStatus = WF.Control.FromHandle(Get<Control>(oWin, "oDCFTPStatus").Handle()).Text;
						// an id the module lacks keeps its default
						cMissing = QuasaTecFuncs.Functions.LoadResString("Vorgabe", 4711, FTP_Explorer.Exe.Functions.nPLangHandle);
						Get<SingleLineEdit>(oWin, "oDCFTPServer").Value = "127.0.0.1:" + s.nPort;
						Get<SingleLineEdit>(oWin, "oDCFTPUser").Value = "user";
						Get<SingleLineEdit>(oWin, "oDCFTPPassword").Value = "wrong";
						Answer(() => oWin.FTPConnect(), Click("OK", f => cText = Text(f)));
					}
					catch (Exception exc)
					{
						// A failure is kept here and asserted once Start returns, so it is
						// reported as this test's failure.
						oFault = exc;
					}
					// The window is closed whether the steps passed or failed, so the run that
					// Start began is left with no window open.
					oMain.Close();
				};
				oTimer.Start();
				FTP_Explorer.Exe.Functions.Start();
				Assert.Null(oFault);
				Assert.Equal(cDisconnected, cStatus);
				Assert.Contains(cError, cText);
				Assert.Equal("Vorgabe", cMissing);
			}
		}
	}
}
