/*
 * Runs the MDI program's Start on the real message loop and drives it from timer callbacks,
 * because Start does not return until that loop ends. One test reads the shell's menus and clicks
 * Exit; the other throws inside the loop and reads the error box Start shows. The assembly
 * attribute keeps tests from running side by side, since they share Application.OpenForms and one
 * loop.
 */
using System;
using System.Linq;
using System.Reflection;
using Vulcan.VO;
using Xunit;
using WF = System.Windows.Forms;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace StandardMDI.Tests
{
	public class StartTests
	{
		/// <summary>Runs bStep on each tick of the application's loop until it returns true.</summary>
		private static WF.Timer Every(Func<bool> bStep)
		{
			// A Windows Forms timer ticks on the UI thread only while a message loop runs, so
			// Every is set up before Start and its step runs inside that loop.
			WF.Timer oTimer = new WF.Timer { Interval = 200 };
			oTimer.Tick += (s, e) =>
			{
				if (bStep())
					oTimer.Stop();
			};
			oTimer.Start();
			return oTimer;
		}

		private static WF.Form Shell()
		{
			return WF.Application.OpenForms.Cast<WF.Form>().LastOrDefault(f => f.Visible && f.Tag is ShellWindow);
		}

		[Fact]
		public void StartOpensTheShellAndFileExitEndsIt()
		{
			string[] aBar = null, aFile = null;
			bool lMdi = false, lExited = false;
			Every(() =>
			{
				WF.Form oShell = Shell();
				if (oShell == null)
					return false;
				lMdi = oShell.IsMdiContainer;
				aBar = oShell.Menu.MenuItems.Cast<WF.MenuItem>().Select(m => m.Text).ToArray();
				WF.MenuItem oFile = oShell.Menu.MenuItems[0];
				aFile = oFile.MenuItems.Cast<WF.MenuItem>().Select(m => m.Text).ToArray();
				oFile.MenuItems.Cast<WF.MenuItem>().Single(m => (int)m.Tag == StandardMDI.Exe.Functions.IDM_EmptyShellMenu_File_Exit_ID).PerformClick();
				lExited = !oShell.Visible;
				// Closing the shell if Exit left it open still ends the loop, so Start returns and
				// the assertions can report the failure.
				if (!lExited)
					oShell.Close();
				return true;
			});
			Assert.Equal(0, StandardMDI.Exe.Functions.Start());
			Assert.True(lExited);
			Assert.True(lMdi);
			Assert.Equal(new[] { "&File", "&Help" }, aBar);
			Assert.Equal(new[] { "&Open", "&Print Setup", "E&xit" }, aFile);
		}

		[Fact]
		public void AFailureWhileStartingShowsTheMessagesOfTheExceptionChain()
		{
			string cShown = null;
			WF.Form oShell = null;
			Every(() =>
			{
				oShell = Shell();
				if (oShell == null)
					return false;
				Every(() =>
				{
					WF.Form oBox = WF.Application.OpenForms.Cast<WF.Form>().LastOrDefault(f => f.Visible && f.Modal);
					if (oBox == null)
						return false;
					cShown = oBox.Text + ": " + oBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oBox);
					oBox.Close();
					return true;
				});
				// Thrown on the UI thread, the exception reaches Start, which shows each message
				// of the chain on its own line under the title Error and still returns 0.
				throw new InvalidOperationException("cannot start", new ArgumentException("no workspace"));
			});
			try
			{
				Assert.Equal(0, StandardMDI.Exe.Functions.Start());
				Assert.Equal("Error: cannot start\r\nno workspace", cShown);
			}
			finally
			{
				if (oShell != null)
					oShell.Close();
			}
		}
	}
}
