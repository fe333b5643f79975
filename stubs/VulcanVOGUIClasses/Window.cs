// Stand-in for the window classes of the GUI class library (EventContext, Window, DialogWindow,
// App) and its functions class, on Windows Forms: a window is a Form whose client area is the
// canvas. The library's coordinates have their origin at the bottom left: of the screen for a
// window owned by the application, of the owner's canvas for a window owned by a window.
// Windows Forms events come to the window as the library's event objects; the messages the code
// inspects go through Dispatch first (WM_SIZING with the proposed rectangle, WM_SIZE, WM_CLOSE).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.Internal;
using WF = System.Windows.Forms;
using RT = QuasaTecFuncs.Functions;

namespace Vulcan.VO
{
	public class EventContext : VObject
	{
		/// <summary>Set by an event handler to mark the message as handled.</summary>
		public __Usual EventReturnValue;

		public virtual __Usual Override(params __Usual[] a)
		{
			return this;
		}

		public virtual __Usual Dispatch(params __Usual[] a)
		{
			return 0;
		}

		/// <summary>Runs Dispatch for a message; true when a handler marked it as handled.</summary>
		internal bool __Dispatch(Event oEvent)
		{
			EventReturnValue = default(__Usual);
			Dispatch(oEvent);
			return !RT.Empty(EventReturnValue);
		}
	}

	public class Window : EventContext
	{
		internal const uint WM_SIZE = 5, WM_CLOSE = 0x10, WM_SIZING = 532;

		protected __Usual oParent;
		protected HyperLabel oHyperLabel;
		protected __Usual uResult = 0;
		protected bool lModal;
		protected WF.ToolTip oToolTip;
		protected Dimension oMinSize;
		internal readonly List<Control> aControls = new List<Control>();
		private readonly __WindowForm oForm;
		private bool lClosed;
		internal bool lCounted;
		private bool lPlaced;

		/// <summary>Window(oOwner); the form gets its handle when first shown or asked for it.</summary>
		public Window(params __Usual[] a)
		{
			oParent = __Args.Get(a, 0);
			oForm = new __WindowForm(this);
			oForm.StartPosition = WF.FormStartPosition.Manual;
			oForm.KeyPreview = true;
			oForm.Tag = this;
		}

		internal WF.Form __Form
		{
			get { return oForm; }
		}

		internal WF.Form __OwnerForm
		{
			get
			{
				Window oOwner = __Usual.ToObject(oParent) as Window;
				return oOwner == null ? null : oOwner.__Form;
			}
		}

		public virtual __Usual Owner
		{
			get { return oParent; }
		}

		public virtual IntPtr Handle(params __Usual[] a)
		{
			return oForm.Handle;
		}

		public virtual __Usual Caption
		{
			get { return oForm.Text; }
			set { oForm.Text = RT.AsString(value); }
		}

		public virtual __Usual HyperLabel
		{
			get { return oHyperLabel; }
			set { oHyperLabel = __Usual.ToObject(value) as HyperLabel; }
		}

		public virtual __Usual NameSym
		{
			get { return oHyperLabel == null ? default(__Usual) : oHyperLabel.NameSym; }
		}

		public virtual __Usual Pointer
		{
			set
			{
				Pointer oPointer = __Usual.ToObject(value) as Pointer;
				oForm.Cursor = oPointer == null ? WF.Cursors.Default : oPointer.oCursor;
				WF.Cursor.Current = oForm.Cursor;
			}
		}

		/// <summary>The screen rectangle whose bottom left is the origin of this window's coordinates.</summary>
		private Rectangle __Frame
		{
			get
			{
				WF.Form oOwner = __OwnerForm;
				return oOwner == null ? WF.Screen.PrimaryScreen.Bounds : oOwner.RectangleToScreen(oOwner.ClientRectangle);
			}
		}

		public virtual __Usual Origin
		{
			get
			{
				Rectangle oFrame = __Frame;
				return new Point(oForm.Left - oFrame.Left, oFrame.Bottom - oForm.Bottom);
			}
			set
			{
				Point oPoint = (Point)__Usual.ToObject(value);
				Rectangle oFrame = __Frame;
				lPlaced = true;
				oForm.Location = new System.Drawing.Point(oFrame.Left + oPoint.X, oFrame.Bottom - oPoint.Y - oForm.Height);
			}
		}

		/// <summary>The size of the window with its frame; a new size keeps the top left corner.</summary>
		public virtual __Usual Size
		{
			get { return new Dimension(oForm.Width, oForm.Height); }
			set
			{
				Dimension oSize = (Dimension)__Usual.ToObject(value);
				oForm.Size = new System.Drawing.Size(oSize.Width, oSize.Height);
			}
		}

		public virtual __Usual CanvasArea
		{
			get { return new BoundingBox(new Point(0, 0), new Dimension(oForm.ClientSize.Width, oForm.ClientSize.Height)); }
		}

		public virtual __Usual MinSize
		{
			get { return oMinSize; }
			set { oMinSize = __Usual.ToObject(value) as Dimension; }
		}

		/// <summary>
		/// Show(kShowState): 3 centres the window over its owner (or the screen) before showing
		/// it; a modal dialog runs until EndDialog.
		/// </summary>
		public virtual __Usual Show(params __Usual[] a)
		{
			int nState = RT.IsNumeric(__Args.Get(a, 0)) ? (int)__Args.Get(a, 0) : 1;
			if (!lPlaced && nState != 3 && __OwnerForm != null && !oForm.Visible)
			{
				// a window never placed opens at the top left of its owner's canvas
				oForm.Location = __OwnerForm.PointToScreen(System.Drawing.Point.Empty);
			}
			if (nState == 3)
			{
				Rectangle oArea = __OwnerForm != null && __OwnerForm.Visible ? __OwnerForm.Bounds : WF.Screen.PrimaryScreen.WorkingArea;
				oForm.Location = new System.Drawing.Point(oArea.Left + (oArea.Width - oForm.Width) / 2, oArea.Top + (oArea.Height - oForm.Height) / 2);
			}
			if (oForm.Visible)
			{
				oForm.WindowState = nState == 2 ? WF.FormWindowState.Minimized : WF.FormWindowState.Normal;
				oForm.Activate();
			}
			else if (lModal)
			{
				oForm.ShowDialog(__OwnerForm);
				// as on Windows, the window of a modal dialog is destroyed when the dialog ends
				oForm.Dispose();
			}
			else
			{
				lCounted = true;
				App.__Opened();
				oForm.Show(__OwnerForm);
			}
			return uResult;
		}

		/// <summary>SetStyle(kStyle, lOn): WS_THICKFRAME gives a frame the user can size, WS_MINIMIZEBOX and WS_MAXIMIZEBOX their boxes.</summary>
		public virtual __Usual SetStyle(params __Usual[] a)
		{
			int nStyle = (int)__Args.Get(a, 0);
			bool lOn = !RT.IsLogic(__Args.Get(a, 1)) || (bool)__Args.Get(a, 1);
			if ((nStyle & 0x40000) != 0)
				oForm.FormBorderStyle = lOn ? WF.FormBorderStyle.Sizable : WF.FormBorderStyle.FixedDialog;
			if ((nStyle & 0x20000) != 0)
				oForm.MinimizeBox = lOn;
			if ((nStyle & 0x10000) != 0)
				oForm.MaximizeBox = lOn;
			return this;
		}

		public virtual __Usual Center(params __Usual[] a)
		{
			return Show(3);
		}

		/// <summary>Closes the window, as the user's close does.</summary>
		public virtual __Usual EndWindow(params __Usual[] a)
		{
			oForm.Close();
			return true;
		}

		public virtual __Usual EnableToolTips(params __Usual[] a)
		{
			bool lEnable = !RT.IsLogic(__Args.Get(a, 0)) || (bool)__Args.Get(a, 0);
			if (oToolTip == null)
				oToolTip = new WF.ToolTip();
			oToolTip.Active = lEnable;
			return true;
		}

		internal WF.ToolTip __ToolTip
		{
			get { return oToolTip; }
		}

		/// <summary>Print(oDevice): the window's picture as the page of the printing device.</summary>
		public virtual __Usual Print(params __Usual[] a)
		{
			PrintingDevice oDevice = __Usual.ToObject(__Args.Get(a, 0)) as PrintingDevice;
			if (oDevice == null)
				return false;
			using (Bitmap oPage = new Bitmap(oForm.ClientSize.Width, oForm.ClientSize.Height))
			{
				// the canvas as the screen shows it (Mono's DrawToBitmap leaves the controls out); the
				// frame is the window manager's, where there is one
				using (Graphics oGraphics = Graphics.FromImage(oPage))
					oGraphics.CopyFromScreen(oForm.PointToScreen(System.Drawing.Point.Empty), System.Drawing.Point.Empty, oForm.ClientSize);
				if ((int)oDevice.Orientation == 2 && oPage.Height > oPage.Width)
					oPage.RotateFlip(RotateFlipType.Rotate90FlipNone);
				oPage.Save((string)oDevice.FileName, System.Drawing.Imaging.ImageFormat.Png);
			}
			return true;
		}

		public virtual __Usual PostInit(params __Usual[] a)
		{
			return this;
		}

		// event handlers: the library calls them, the classes of the program override them
		public virtual __Usual ButtonClick(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual ListBoxClick(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual ListViewColumnClick(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual ListViewMouseButtonDoubleClick(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual Resize(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual Close(params __Usual[] a) { return true; }

		/// <summary>WM_SIZE brings Resize, WM_CLOSE brings Close.</summary>
		public override __Usual Dispatch(params __Usual[] a)
		{
			Event oEvent = __Usual.ToObject(__Args.Get(a, 0)) as Event;
			if (oEvent == null)
				return 0;
			if (oEvent.Message == WM_SIZE)
				return Resize(new ResizeEvent(oEvent));
			if (oEvent.Message == WM_CLOSE)
				return Close(oEvent);
			return 0;
		}

		/// <summary>A push button or check box was pressed: the window method named like it, then ButtonClick.</summary>
		internal void __ButtonClick(Control oControl)
		{
			string cName = (string)oControl.Name;
			if (!String.IsNullOrEmpty(cName) && RT.IsMethod(this, cName))
				RT.__InternalSend(this, cName);
			ButtonClick(new ControlEvent(new Event(0x111, oControl.ControlID, oControl.Handle(), this), oControl));
		}

		/// <summary>The proposed size goes through Dispatch as WM_SIZING, then the new canvas size as WM_SIZE.</summary>
		private unsafe void __Sizing()
		{
			_winRECT* pRect = (_winRECT*)Marshal.AllocHGlobal(sizeof(_winRECT));
			try
			{
				Rectangle oBounds = oForm.Bounds;
				*pRect = new _winRECT { left = oBounds.Left, top = oBounds.Top, right = oBounds.Right, bottom = oBounds.Bottom };
				// WMSZ_BOTTOMRIGHT: the top left corner stays where it is
				__Dispatch(new Event(WM_SIZING, 8, (IntPtr)pRect, this));
				Rectangle oWanted = Rectangle.FromLTRB(pRect->left, pRect->top, pRect->right, pRect->bottom);
				if (oWanted != oBounds)
				{
					oForm.Bounds = oWanted;
					return;
				}
			}
			finally
			{
				Marshal.FreeHGlobal((IntPtr)pRect);
			}
			System.Drawing.Size oCanvas = oForm.ClientSize;
			__Dispatch(new Event(WM_SIZE, 0, (IntPtr)((oCanvas.Height << 16) | (oCanvas.Width & 0xFFFF)), this));
		}

		private void __Closed()
		{
			if (lClosed)
				return;
			lClosed = true;
			__Dispatch(new Event(WM_CLOSE, 0, IntPtr.Zero, this));
			App.__Closed(this);
		}

		/// <summary>The form of a window.</summary>
		private sealed class __WindowForm : WF.Form
		{
			private readonly Window oWindow;
			private bool lInSizing;

			public __WindowForm(Window oOwner)
			{
				oWindow = oOwner;
			}

			protected override void OnSizeChanged(EventArgs e)
			{
				base.OnSizeChanged(e);
				__Sized();
			}

			protected override void OnClientSizeChanged(EventArgs e)
			{
				base.OnClientSizeChanged(e);
				__Sized();
			}

			private void __Sized()
			{
				if (lInSizing)
					return;
				lInSizing = true;
				try
				{
					oWindow.__Sizing();
				}
				finally
				{
					lInSizing = false;
				}
			}

			protected override void OnFormClosed(WF.FormClosedEventArgs e)
			{
				base.OnFormClosed(e);
				oWindow.__Closed();
			}
		}
	}

	/// <summary>DialogWindow(oOwner, xResourceID, lModal): modal unless lModal is false.</summary>
	public class DialogWindow : Window
	{
		public DialogWindow(params __Usual[] a) : base(a)
		{
			lModal = !RT.IsLogic(__Args.Get(a, 2)) || (bool)__Args.Get(a, 2);
			__Form.FormBorderStyle = WF.FormBorderStyle.FixedDialog;
			__Form.MaximizeBox = false;
			__Form.MinimizeBox = false;
			__Form.ShowInTaskbar = __OwnerForm == null;
		}

		public virtual __Usual Result
		{
			get { return uResult; }
		}

		/// <summary>Ends the dialog with the result nResult (0 when not given).</summary>
		public virtual __Usual EndDialog(params __Usual[] a)
		{
			uResult = RT.IsNumeric(__Args.Get(a, 0)) ? __Args.Get(a, 0) : 0;
			__Form.Close();
			return uResult;
		}
	}

	/// <summary>
	/// The application: Exec runs the event loop until the last window closes; Exec(1)
	/// handles the events waiting and returns.
	/// </summary>
	public class App : VObject
	{
		private static App oApp;
		private static int nOpen;
		private static WF.ApplicationContext oLoop;

		public App(params __Usual[] a)
		{
			oApp = this;
		}

		internal static App __App
		{
			get { return oApp; }
		}

		public virtual __Usual Start(params __Usual[] a)
		{
			return default(__Usual);
		}

		public virtual __Usual Exec(params __Usual[] a)
		{
			if (RT.IsNumeric(__Args.Get(a, 0)) && (int)__Args.Get(a, 0) != 0)
			{
				WF.Application.DoEvents();
			}
			else if (nOpen > 0)
			{
				oLoop = new WF.ApplicationContext();
				try
				{
					WF.Application.Run(oLoop);
				}
				finally
				{
					// a loop left by an exception is not ended again by a later window's close
					oLoop = null;
				}
			}
			return true;
		}

		internal static void __Opened()
		{
			nOpen++;
		}

		internal static void __Closed(Window oWindow)
		{
			if (oWindow.lCounted && --nOpen == 0 && oLoop != null)
				oLoop.ExitThread();
		}
	}
}

namespace VulcanVOGUIClasses
{
	public static class Functions
	{
		/// <summary>The object of the library behind a window handle.</summary>
		public static unsafe object GetObjectByHandle(void* hWnd)
		{
			WF.Control oControl = hWnd == null ? null : WF.Control.FromHandle((IntPtr)hWnd);
			return oControl == null ? null : oControl.Tag;
		}

		public static Vulcan.VO.App GetAppObject()
		{
			return Vulcan.VO.App.__App;
		}

		[ClipperCallingConvention(new string[] { "nMode" })]
		public static __Usual ApplicationExec(params __Usual[] a)
		{
			if (Vulcan.VO.App.__App != null)
				return Vulcan.VO.App.__App.Exec(a);
			WF.Application.DoEvents();
			return true;
		}
	}
}
