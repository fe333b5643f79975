using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Vulcan;
using Vulcan.VO;
using WF = System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FTPExplorer.Tests
{
	/// <summary>
	/// Runs the program's main window on a fresh folder and answers its modal dialogs the way a
	/// user would: by filling in and clicking the controls of the dialog that is open.
	/// </summary>
	internal sealed class Driver : IDisposable
	{
		internal readonly string cDir;
		internal readonly string cIni;
		private readonly string cOldDir;
		internal FTPWindow oWin;
		private WF.Form oForm;

		internal Driver(bool lIniKept = false)
		{
			cOldDir = Directory.GetCurrentDirectory();
			cDir = Path.Combine(Path.GetTempPath(), "ftpx-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(cDir, "docs"));
			Directory.CreateDirectory(Path.Combine(cDir, "alpha"));
			File.WriteAllText(Path.Combine(cDir, "zeta.txt"), "zzz");
			File.WriteAllText(Path.Combine(cDir, "Beta.md"), "b");
			File.WriteAllText(Path.Combine(cDir, "[odd].txt"), "oddity");
			cIni = Path.Combine(Path.GetDirectoryName(typeof(FTPWindow).Assembly.Location), "FTPExplorer.ini");
			if (!lIniKept && File.Exists(cIni))
				File.Delete(cIni);
			Directory.SetCurrentDirectory(cDir);
			Open();
		}

		internal void Open()
		{
			VulcanApp oApp = new VulcanApp();
			// as Start does: the FTP object's status callback runs the application's queue
			FTP_Explorer.Exe.Functions.ogApp = oApp;
			oWin = new FTPWindow(oApp);
			oWin.Show();
			oForm = Form(oWin);
		}

		public void Dispose()
		{
			Directory.SetCurrentDirectory(cOldDir);
			if (!oForm.IsDisposed)
				oForm.Close();
			Directory.Delete(cDir, true);
		}

		internal static T Get<T>(object o, string cField)
		{
			for (Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo fi = t.GetField(cField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (fi != null)
					return (T)fi.GetValue(o);
			}
			throw new ArgumentException(cField);
		}

		internal static WF.Form Form(Window oWindow)
		{
			return (WF.Form)WF.Control.FromHandle(oWindow.Handle());
		}

		/// <summary>The Windows Forms control of the window's control in the field.</summary>
		internal WF.Control FormControl(string cField)
		{
			return WF.Control.FromHandle(Get<Control>(oWin, cField).Handle());
		}

		internal FileListView Local
		{
			get { return Get<FileListView>(oWin, "oDCLocalBox"); }
		}

		/// <summary>The names in a list view, top to bottom.</summary>
		internal static string[] Names(FileListView oList)
		{
			return Enumerable.Range(1, (int)oList.ItemCount)
				.Select(i => (string)((Vulcan.VO.ListViewItem)__Usual.ToObject(oList.GetItemAttributes(i))).GetValue(new __Symbol("NAME"))).ToArray();
		}

		internal FileListView Remote
		{
			get { return Get<FileListView>(oWin, "oDCFileBox"); }
		}

		internal static void Select(FileListView oView, params string[] aNames)
		{
			WF.ListView oList = (WF.ListView)WF.Control.FromHandle(oView.Handle());
			foreach (WF.ListViewItem oItem in oList.Items)
				oItem.Selected = aNames.Contains(oItem.Text);
		}

		internal void SelectLocal(params string[] aNames)
		{
			Select(Local, aNames);
		}

		internal void DoubleClick(FileListView oView, string cName)
		{
			Select(oView, cName);
			oWin.ListViewMouseButtonDoubleClick(new ListViewMouseEvent(new Event(0x203, 0, IntPtr.Zero, oWin), oView));
		}

		internal void DoubleClickLocal(string cName)
		{
			DoubleClick(Local, cName);
		}

		/// <summary>
		/// Runs the actions one after the other on the modal forms that open while cCall runs;
		/// each action gets the form that is open at its turn. An action that fails closes its
		/// form, and its error comes out of Answer.
		/// </summary>
		internal static void Answer(Action cCall, params Action<WF.Form>[] aActions)
		{
			int nNext = 0;
			WF.Form oLast = null;
			Exception oError = null;
			// the forms whose action runs: the next action on one waits until that one is done
			System.Collections.Generic.List<WF.Form> aBusy = new System.Collections.Generic.List<WF.Form>();
			WF.Timer oTimer = new WF.Timer { Interval = 150 };
			oTimer.Tick += (s, e) =>
			{
				WF.Form oOpen = WF.Application.OpenForms.Cast<WF.Form>().LastOrDefault(f => f.Visible && f.Modal);
				if (oOpen == null || oOpen == oLast || aBusy.Contains(oOpen) || nNext >= aActions.Length)
					return;
				oLast = oOpen;
				// run from the form's queue, not inside the tick: a dialog that the action opens
				// gets ticks of its own
				Action<WF.Form> bAction = aActions[nNext++];
				oOpen.BeginInvoke((Action)(() =>
				{
					aBusy.Add(oOpen);
					try
					{
						bAction(oOpen);
					}
					catch (Exception oException)
					{
						oError = oError ?? oException;
						oOpen.Close();
					}
					finally
					{
						aBusy.Remove(oOpen);
					}
				}));
			};
			oTimer.Start();
			try
			{
				cCall();
			}
			finally
			{
				oTimer.Stop();
			}
			if (oError != null)
				throw oError;
			if (nNext < aActions.Length)
				throw new Exception("only " + nNext + " of " + aActions.Length + " dialogs came up");
		}

		internal static WF.Control Find(WF.Form oForm, Func<WF.Control, bool> bTest)
		{
			return oForm.Controls.Cast<WF.Control>().First(bTest);
		}

		/// <summary>Handles the events that come in until bDone is true, for 5 seconds at most.</summary>
		internal static bool Pump(Func<bool> bDone)
		{
			for (int i = 0; i < 250 && !bDone(); i++)
			{
				WF.Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return bDone();
		}

		/// <summary>Clicks the control with the mouse on the display and waits until the click is handled.</summary>
		internal static void Press(WF.Control oControl)
		{
			if (!oControl.Enabled)
				throw new InvalidOperationException(oControl.Text + " is disabled");
			bool lDone = false;
			WF.MouseEventHandler bDone = (s, e) => lDone = true;
			oControl.MouseUp += bDone;
			System.Drawing.Point oAt = oControl.PointToScreen(new System.Drawing.Point(oControl.Width / 2, Math.Min(oControl.Height / 2, 30)));
			System.Diagnostics.Process.Start("xdotool", "mousemove " + oAt.X + " " + oAt.Y + " click 1").WaitForExit();
			bool lHandled = Pump(() => lDone);
			oControl.MouseUp -= bDone;
			if (!lHandled)
				throw new TimeoutException("a click on " + oControl.Text + " was not handled");
		}

		/// <summary>Clicks the button with the caption (message boxes: Yes, No, OK) with the mouse.</summary>
		internal static Action<WF.Form> Click(string cCaption, Action<WF.Form> bCheck = null)
		{
			return f =>
			{
				if (bCheck != null)
					bCheck(f);
				Press(Find(f, c => c is WF.Button && c.Text.Replace("&", "") == cCaption));
			};
		}

		/// <summary>Types the text into the dialog's edit and presses OK.</summary>
		internal static Action<WF.Form> Type(string cText)
		{
			return f =>
			{
				Find(f, c => c is WF.TextBox).Text = cText;
				Click("OK")(f);
			};
		}

		/// <summary>The text a message box shows (which Mono's message box draws itself).</summary>
		internal static string Text(WF.Form oForm)
		{
			FieldInfo fi = oForm.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
			return String.Join("\n", oForm.Controls.Cast<WF.Control>().Select(c => c.Text)) + "\n" + oForm.Text + (fi != null ? "\n" + fi.GetValue(oForm) : "");
		}
	}
}
