// Stand-in for the value classes of the GUI class library (Point, Dimension, BoundingBox,
// Selection, Pointer, FileSpec, Clipboard), its message boxes (TextBox, InfoBox, ErrorBox), its
// printing device and its event objects, on Windows Forms. Points have their origin at the bottom
// left, as the library's coordinates do. Windows and controls are named by the system classes'
// HyperLabel.
using System;
using System.IO;
using Vulcan;
using Vulcan.Internal;
using WF = System.Windows.Forms;
using RT = QuasaTecFuncs.Functions;

namespace Vulcan.VO
{
	internal static class __Args
	{
		public static __Usual Get(__Usual[] a, int n)
		{
			return a != null && a.Length > n ? a[n] : default(__Usual);
		}
	}

	public class Point : VObject
	{
		public int X;
		public int Y;

		public Point(params __Usual[] a)
		{
			X = (int)__Args.Get(a, 0);
			Y = (int)__Args.Get(a, 1);
		}
	}

	public class Dimension : VObject
	{
		public int Width;
		public int Height;

		public Dimension(params __Usual[] a)
		{
			Width = (int)__Args.Get(a, 0);
			Height = (int)__Args.Get(a, 1);
		}
	}

	public class BoundingBox : VObject
	{
		public int Left, Bottom, Width, Height;

		/// <summary>BoundingBox(oPoint, oDimension).</summary>
		public BoundingBox(params __Usual[] a)
		{
			Point oPoint = __Usual.ToObject(__Args.Get(a, 0)) as Point;
			Dimension oSize = __Usual.ToObject(__Args.Get(a, 1)) as Dimension;
			if (oPoint != null)
			{
				Left = oPoint.X;
				Bottom = oPoint.Y;
			}
			if (oSize != null)
			{
				Width = oSize.Width;
				Height = oSize.Height;
			}
		}

		public virtual __Usual Origin
		{
			get { return new Point(Left, Bottom); }
		}

		public virtual __Usual Size
		{
			get { return new Dimension(Width, Height); }
		}
	}

	/// <summary>A text selection: Finish -1 runs to the end of the text.</summary>
	public class Selection : VObject
	{
		public int Start;
		public int Finish;

		public Selection(params __Usual[] a)
		{
			Start = (int)__Args.Get(a, 0);
			Finish = (int)__Args.Get(a, 1);
		}
	}

	/// <summary>A mouse pointer: 5 the hourglass shown while the code works, 6 the arrow.</summary>
	public class Pointer : VObject
	{
		internal readonly WF.Cursor oCursor;

		public Pointer(params __Usual[] a)
		{
			int nType = (int)__Args.Get(a, 0);
			oCursor = nType == 5 ? WF.Cursors.WaitCursor : nType == 2 ? WF.Cursors.Cross : nType == 4 ? WF.Cursors.IBeam : WF.Cursors.Default;
		}
	}

	/// <summary>A file name taken apart: FullPath and the name without its extension.</summary>
	public class FileSpec : VObject
	{
		protected string cFullPath;

		public FileSpec(params __Usual[] a)
		{
			cFullPath = RT.IsString(__Args.Get(a, 0)) ? Path.GetFullPath((string)__Args.Get(a, 0)) : "";
		}

		public virtual __Usual FullPath
		{
			get { return cFullPath; }
		}

		public virtual __Usual FileName
		{
			get { return Path.GetFileNameWithoutExtension(cFullPath); }
		}
	}

	public class Clipboard : VObject
	{
		public virtual __Usual RetrieveString(params __Usual[] a)
		{
			return WF.Clipboard.ContainsText() ? WF.Clipboard.GetText() : "";
		}

		public virtual __Usual Insert(params __Usual[] a)
		{
			WF.Clipboard.SetText(RT.AsString(__Args.Get(a, 0)));
			return true;
		}
	}

	/// <summary>
	/// A printer: the page goes to the image file named by the setting (environment variable)
	/// PRINTINGDEVICE_FILE, by default PrintingDevice.png in the temporary folder.
	/// </summary>
	public class PrintingDevice : VObject
	{
		public __Usual Orientation = 1;

		public PrintingDevice(params __Usual[] a)
		{
		}

		public virtual __Usual FileName
		{
			get
			{
				string cFile = Environment.GetEnvironmentVariable("PRINTINGDEVICE_FILE");
				return String.IsNullOrEmpty(cFile) ? Path.Combine(Path.GetTempPath(), "PrintingDevice.png") : cFile;
			}
		}

		/// <summary>The printer set-up: the device is the file, so it is ready.</summary>
		public virtual __Usual Setup(params __Usual[] a)
		{
			return true;
		}
	}

	/// <summary>A message box: TextBox(oOwner, cCaption, cText); TYPE holds the MB_* flags, Show gives the ID* of the button.</summary>
	public class TextBox : VObject
	{
		protected __Usual oOwner;
		protected string cCaption;
		protected string cText;
		protected int nType;

		public TextBox(params __Usual[] a)
		{
			oOwner = __Args.Get(a, 0);
			cCaption = RT.AsString(__Args.Get(a, 1));
			cText = __Usual.ToObject(__Args.Get(a, 2)) is Exception ? ((Exception)__Usual.ToObject(__Args.Get(a, 2))).Message : RT.AsString(__Args.Get(a, 2));
		}

		public virtual __Usual TYPE
		{
			get { return nType; }
			set { nType = (int)value; }
		}

		public virtual __Usual Show(params __Usual[] a)
		{
			WF.MessageBoxButtons eButtons = (WF.MessageBoxButtons)(nType & 0xF);
			int nIcon = nType & 0xF0;
			WF.MessageBoxIcon eIcon = nIcon == 0x10 ? WF.MessageBoxIcon.Error : nIcon == 0x20 ? WF.MessageBoxIcon.Question
				: nIcon == 0x30 ? WF.MessageBoxIcon.Warning : nIcon == 0x40 ? WF.MessageBoxIcon.Information : WF.MessageBoxIcon.None;
			WF.MessageBoxDefaultButton eDefault = (WF.MessageBoxDefaultButton)(nType & 0x300);
			Window oWindow = __Usual.ToObject(oOwner) as Window;
			WF.DialogResult eResult = oWindow != null && oWindow.__Form.Visible
				? WF.MessageBox.Show(oWindow.__Form, cText, cCaption, eButtons, eIcon, eDefault)
				: WF.MessageBox.Show(cText, cCaption, eButtons, eIcon, eDefault);
			// the numbers of DialogResult are the IDOK ... IDNO of Windows
			return (int)eResult;
		}
	}

	public class InfoBox : TextBox
	{
		public InfoBox(params __Usual[] a) : base(a)
		{
			nType = 0x40;
		}
	}

	/// <summary>ErrorBox(oOwner, cText or oError).</summary>
	public class ErrorBox : TextBox
	{
		public ErrorBox(params __Usual[] a) : base(__Args.Get(a, 0), "Error", __Args.Get(a, 1))
		{
			nType = 0x10;
		}
	}

	/// <summary>A window message as the library hands it on: Message, wParam, lParam.</summary>
	public class Event : VObject
	{
		public uint Message;
		public uint wParam;
		public IntPtr lParam;
		public __Usual Window;

		public Event(params __Usual[] a)
		{
			Message = (uint)__Args.Get(a, 0);
			wParam = (uint)__Args.Get(a, 1);
			lParam = (IntPtr)__Args.Get(a, 2);
			Window = __Args.Get(a, 3);
		}

		protected Event(Event oEvent)
		{
			Message = oEvent.Message;
			wParam = oEvent.wParam;
			lParam = oEvent.lParam;
			Window = oEvent.Window;
		}
	}

	public class ControlEvent : Event
	{
		protected Control oControl;

		public ControlEvent(Event oEvent, Control oCtl) : base(oEvent)
		{
			oControl = oCtl;
		}

		public virtual __Usual Control
		{
			get { return oControl; }
		}

		public virtual __Usual NameSym
		{
			get { return oControl == null ? default(__Usual) : oControl.NameSym; }
		}
	}

	public class KeyEvent : Event
	{
		public KeyEvent(Event oEvent) : base(oEvent)
		{
		}

		public virtual __Usual KeyCode
		{
			get { return wParam; }
		}
	}

	public class FocusChangeEvent : Event
	{
		public FocusChangeEvent(Event oEvent) : base(oEvent)
		{
		}

		public virtual __Usual GotFocus
		{
			get { return Message == 7u; }
		}
	}

	public class MouseEvent : Event
	{
		public MouseEvent(Event oEvent) : base(oEvent)
		{
		}

		/// <summary>1 for the left button, 2 for the right one.</summary>
		public virtual __Usual ButtonId
		{
			get { return Message == 0x202u ? 1 : Message == 0x205u ? 2 : 0; }
		}
	}

	/// <summary>The new size of the canvas.</summary>
	public class ResizeEvent : Event
	{
		public ResizeEvent(Event oEvent) : base(oEvent)
		{
		}

		public virtual __Usual Width
		{
			get { return (int)((long)lParam & 0xFFFF); }
		}

		public virtual __Usual Height
		{
			get { return (int)(((long)lParam >> 16) & 0xFFFF); }
		}
	}

	public class ListViewColumnClickEvent : ControlEvent
	{
		protected ListViewColumn oColumn;

		public ListViewColumnClickEvent(Event oEvent, Control oCtl, ListViewColumn oCol) : base(oEvent, oCtl)
		{
			oColumn = oCol;
		}

		public virtual __Usual ListViewColumn
		{
			get { return oColumn; }
		}
	}

	public class ListViewMouseEvent : ControlEvent
	{
		public ListViewMouseEvent(Event oEvent, Control oCtl) : base(oEvent, oCtl)
		{
		}

		public virtual __Usual ListViewItem
		{
			get { return ((ListView)oControl).GetSelectedItem(); }
		}
	}
}
