// Stand-in for the control classes of the GUI class library on Windows Forms controls: Control
// (TextControl, FixedText, Button, PushButton, CheckBox, Edit, SingleLineEdit, BaseListBox,
// ListBox, ListView with ListViewColumn and ListViewItem, ProgressBar). A control is made with
// (oOwner, nId, oPoint, oDimension[, cText or kStyle]) on the owner's canvas, its origin at the
// bottom left; its name is the one of its HyperLabel. Keys, focus and mouse buttons come to the
// control's Dispatch as messages (WM_KEYDOWN, WM_KEYUP, WM_CHAR, WM_SETFOCUS, WM_KILLFOCUS,
// WM_LBUTTONUP), whose default handling calls KeyDown, KeyUp, FocusChange and MouseButtonUp.
using System;
using System.Collections.Generic;
using Vulcan;
using WF = System.Windows.Forms;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
	public class Control : EventContext
	{
		private const int GWL_STYLE = -16, GWL_ID = -12;
		internal const int WS_CHILD = 0x40000000, WS_VISIBLE = 0x10000000;

		protected __Usual oParent;
		protected HyperLabel oHyperLabel;
		protected readonly WF.Control oCtl;

		public Control(params __Usual[] a)
		{
			oParent = __Args.Get(a, 0);
			oCtl = __CreateControl();
			oCtl.Tag = this;
			Window oOwner = __Usual.ToObject(oParent) as Window;
			if (oOwner != null)
			{
				oOwner.__Form.Controls.Add(oCtl);
				oOwner.aControls.Add(this);
			}
			// the id and style go to the window when it is made (a list view made before its
			// columns are added would show no header here)
			int nId = (int)__Args.Get(a, 1);
			int nStyle = WS_CHILD | WS_VISIBLE | (RT.IsNumeric(__Args.Get(a, 4)) ? (int)__Args.Get(a, 4) : 0);
			oCtl.HandleCreated += (s, e) =>
			{
				Win32.SetWindowLong(oCtl.Handle, GWL_ID, nId);
				Win32.SetWindowLong(oCtl.Handle, GWL_STYLE, nStyle | (oCtl.Enabled ? 0 : 0x08000000));
			};
			if (__Usual.ToObject(__Args.Get(a, 3)) is Dimension)
				Size = __Args.Get(a, 3);
			if (__Usual.ToObject(__Args.Get(a, 2)) is Point)
				Origin = __Args.Get(a, 2);
			if (RT.IsString(__Args.Get(a, 4)))
				Caption = __Args.Get(a, 4);
			oCtl.KeyDown += (s, e) => e.Handled |= __Message(0x100, (uint)e.KeyValue);
			oCtl.KeyUp += (s, e) => e.Handled |= __Message(0x101, (uint)e.KeyValue);
			oCtl.KeyPress += (s, e) =>
			{
				Event oEvent = new Event(0x102, (uint)e.KeyChar, 0, oParent);
				if (__Dispatch(oEvent))
					e.Handled = true;
				else
					e.KeyChar = (char)oEvent.wParam;
			};
			oCtl.GotFocus += (s, e) => __Message(7, 0);
			oCtl.LostFocus += (s, e) => __Message(8, 0);
			// a click gives the control the keyboard focus, as on Windows (after a modal box, Mono's
			// own click leaves it where it was)
			oCtl.MouseDown += (s, e) => oCtl.Focus();
			oCtl.MouseUp += (s, e) => __Message(e.Button == WF.MouseButtons.Right ? 0x205u : 0x202u, 0);
		}

		protected virtual WF.Control __CreateControl()
		{
			return new WF.Control();
		}

		private bool __Message(uint nMessage, uint wParam)
		{
			return __Dispatch(new Event(nMessage, wParam, 0, oParent));
		}

		protected Window __Owner
		{
			get { return __Usual.ToObject(oParent) as Window; }
		}

		public virtual __Usual Owner
		{
			get { return oParent; }
		}

		public virtual IntPtr Handle(params __Usual[] a)
		{
			return oCtl.Handle;
		}

		public virtual __Usual ControlID
		{
			get { return Win32.GetWindowLong(oCtl.Handle, GWL_ID); }
		}

		public virtual __Usual HyperLabel
		{
			get { return oHyperLabel; }
			set { oHyperLabel = __Usual.ToObject(value) as HyperLabel; }
		}

		public virtual __Usual Name
		{
			get { return oHyperLabel == null ? "" : oHyperLabel.NameSym.ToString(); }
		}

		public virtual __Usual NameSym
		{
			get { return oHyperLabel == null ? default(__Usual) : oHyperLabel.NameSym; }
		}

		/// <summary>Shows the HyperLabel's description as the tool tip, when the owner has tool tips on.</summary>
		public virtual __Usual UseHLforToolTip
		{
			set
			{
				Window oOwner = __Owner;
				if (oOwner != null && oOwner.__ToolTip != null && oHyperLabel != null)
					oOwner.__ToolTip.SetToolTip(oCtl, (bool)value ? (string)oHyperLabel.Description : null);
			}
		}

		public virtual __Usual Caption
		{
			get { return oCtl.Text; }
			set { oCtl.Text = RT.AsString(value); }
		}

		public virtual __Usual TextValue
		{
			get { return oCtl.Text; }
			set { oCtl.Text = RT.AsString(value); }
		}

		public virtual __Usual Value
		{
			get { return oCtl.Text; }
			set { oCtl.Text = RT.IsNil(value) ? "" : RT.AsString(value); }
		}

		private int __CanvasHeight
		{
			get { return oCtl.Parent == null ? 0 : oCtl.Parent.ClientSize.Height; }
		}

		public virtual __Usual Origin
		{
			get { return new Point(oCtl.Left, __CanvasHeight - oCtl.Bottom); }
			set
			{
				Point oPoint = (Point)__Usual.ToObject(value);
				oCtl.Location = new System.Drawing.Point(oPoint.X, __CanvasHeight - oPoint.Y - oCtl.Height);
			}
		}

		/// <summary>A new size keeps the origin, the bottom left corner.</summary>
		public virtual __Usual Size
		{
			get { return new Dimension(oCtl.Width, oCtl.Height); }
			set
			{
				Dimension oSize = (Dimension)__Usual.ToObject(value);
				oCtl.Bounds = new System.Drawing.Rectangle(oCtl.Left, oCtl.Bottom - oSize.Height, oSize.Width, oSize.Height);
			}
		}

		public virtual __Usual Enable(params __Usual[] a)
		{
			SetStyle(0x08000000, false);
			return true;
		}

		public virtual __Usual Disable(params __Usual[] a)
		{
			SetStyle(0x08000000, true);
			return true;
		}

		public virtual __Usual SetFocus(params __Usual[] a)
		{
			return oCtl.Focus();
		}

		public virtual __Usual Show(params __Usual[] a)
		{
			oCtl.Visible = true;
			return true;
		}

		public virtual __Usual Hide(params __Usual[] a)
		{
			oCtl.Visible = false;
			return true;
		}

		/// <summary>SetStyle(kStyle, lOn): sets or clears the window style bits.</summary>
		public virtual __Usual SetStyle(params __Usual[] a)
		{
			int nStyle = (int)__Args.Get(a, 0);
			bool lOn = !RT.IsLogic(__Args.Get(a, 1)) || (bool)__Args.Get(a, 1);
			int nOld = Win32.GetWindowLong(oCtl.Handle, GWL_STYLE);
			Win32.SetWindowLong(oCtl.Handle, GWL_STYLE, lOn ? nOld | nStyle : nOld & ~nStyle);
			return this;
		}

		public virtual __Usual HasStyle(params __Usual[] a)
		{
			int nStyle = (int)__Args.Get(a, 0);
			return (Win32.GetWindowLong(oCtl.Handle, GWL_STYLE) & nStyle) == nStyle;
		}

		public override __Usual Dispatch(params __Usual[] a)
		{
			Event oEvent = __Usual.ToObject(__Args.Get(a, 0)) as Event;
			if (oEvent == null)
				return 0;
			switch (oEvent.Message)
			{
				case 0x100u:
					return KeyDown(new KeyEvent(oEvent));
				case 0x101u:
					return KeyUp(new KeyEvent(oEvent));
				case 7u:
				case 8u:
					return FocusChange(new FocusChangeEvent(oEvent));
				case 0x202u:
				case 0x205u:
					return MouseButtonUp(new MouseEvent(oEvent));
			}
			return 0;
		}

		public virtual __Usual KeyDown(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual KeyUp(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual FocusChange(params __Usual[] a) { return default(__Usual); }
		public virtual __Usual MouseButtonUp(params __Usual[] a) { return default(__Usual); }
	}

	public class TextControl : Control
	{
		public TextControl(params __Usual[] a) : base(a)
		{
		}
	}

	public class FixedText : TextControl
	{
		public FixedText(params __Usual[] a) : base(a)
		{
		}

		protected override WF.Control __CreateControl()
		{
			return new WF.Label { AutoSize = false };
		}
	}

	/// <summary>A button tells its owner when it is pressed: the method named like it, then ButtonClick.</summary>
	public class Button : TextControl
	{
		public Button(params __Usual[] a) : base(a)
		{
			oCtl.Click += (s, e) =>
			{
				if (__Owner != null)
					__Owner.__ButtonClick(this);
			};
		}
	}

	public class PushButton : Button
	{
		public PushButton(params __Usual[] a) : base(a)
		{
		}

		protected override WF.Control __CreateControl()
		{
			return new WF.Button();
		}
	}

	/// <summary>Value is the check mark, true or false.</summary>
	public class CheckBox : Button
	{
		public CheckBox(params __Usual[] a) : base(a)
		{
		}

		protected override WF.Control __CreateControl()
		{
			return new WF.CheckBox();
		}

		public override __Usual Value
		{
			get { return ((WF.CheckBox)oCtl).Checked; }
			set { ((WF.CheckBox)oCtl).Checked = RT.IsLogic(value) && (bool)value; }
		}
	}

	public class Edit : TextControl
	{
		public Edit(params __Usual[] a) : base(a)
		{
		}

		protected override WF.Control __CreateControl()
		{
			return new WF.TextBox();
		}

		public virtual __Usual CurrentText
		{
			get { return oCtl.Text; }
			set { oCtl.Text = RT.AsString(value); }
		}

		/// <summary>The most characters the user can type.</summary>
		public virtual __Usual TextLimit
		{
			get { return ((WF.TextBox)oCtl).MaxLength; }
			set { ((WF.TextBox)oCtl).MaxLength = (int)value; }
		}

		public virtual __Usual Selection
		{
			get
			{
				WF.TextBox oBox = (WF.TextBox)oCtl;
				return new Selection(oBox.SelectionStart, oBox.SelectionStart + oBox.SelectionLength);
			}
			set
			{
				Selection oSel = (Selection)__Usual.ToObject(value);
				WF.TextBox oBox = (WF.TextBox)oCtl;
				int nStart = Math.Min(Math.Max(oSel.Start, 0), oBox.TextLength);
				int nFinish = oSel.Finish < 0 ? oBox.TextLength : Math.Min(oSel.Finish, oBox.TextLength);
				oBox.Select(nStart, Math.Max(nFinish - nStart, 0));
			}
		}
	}

	/// <summary>The edit picture of a field: its type is N for a numeric template, else C.</summary>
	public class __FormattedString : VObject
	{
		public readonly string Picture;
		public readonly string Type;

		public __FormattedString(string cPicture)
		{
			Picture = cPicture;
			string cTemplate = cPicture.StartsWith("@") ? (cPicture + " ").Substring(cPicture.IndexOf(' ') < 0 ? cPicture.Length : cPicture.IndexOf(' ') + 1) : cPicture;
			Type = cTemplate.Length > 0 && cTemplate.Trim("9.,".ToCharArray()).Length == 0 ? "N" : "C";
		}
	}

	public class SingleLineEdit : Edit
	{
		protected __FormattedString oEditString;
		/// <summary>How the text is selected when the control gets the focus.</summary>
		protected int wFocusSel;
		protected int nOverWrite;

		public SingleLineEdit(params __Usual[] a) : base(a)
		{
		}

		public virtual __Usual OverWrite
		{
			get { return nOverWrite; }
			set { nOverWrite = (int)value; }
		}

		/// <summary>
		/// The edit picture: the function @! turns what is typed into capitals, a template
		/// limits the text to its length.
		/// </summary>
		public virtual __Usual Picture
		{
			get { return oEditString == null ? "" : oEditString.Picture; }
			set
			{
				string cPicture = RT.IsString(value) ? (string)value : "";
				oEditString = cPicture.Length == 0 ? null : new __FormattedString(cPicture);
				WF.TextBox oBox = (WF.TextBox)oCtl;
				string cFunction = cPicture.StartsWith("@") ? cPicture.Split(' ')[0] : "";
				string cTemplate = cPicture.Substring(cFunction.Length).TrimStart(' ');
				oBox.CharacterCasing = cFunction.Contains("!") ? WF.CharacterCasing.Upper : WF.CharacterCasing.Normal;
				if (cTemplate.Length > 0)
					oBox.MaxLength = cTemplate.Length;
				if (cFunction.Contains("!"))
					oBox.Text = oBox.Text.ToUpperInvariant();
			}
		}

		public override __Usual Value
		{
			get { return oCtl.Text; }
			set { oCtl.Text = RT.IsNil(value) ? "" : RT.IsString(value) ? (string)value : RT.AsString(value); }
		}
	}

	/// <summary>FillUsing takes strings or {cText, uValue} pairs; Value is the value of the selected entry.</summary>
	public class BaseListBox : TextControl
	{
		protected readonly List<__Usual> aValues = new List<__Usual>();

		public BaseListBox(params __Usual[] a) : base(a)
		{
			oCtl.DoubleClick += (s, e) =>
			{
				if (__Owner != null && ((WF.ListBox)oCtl).SelectedIndex >= 0)
					__Owner.ListBoxClick(new ControlEvent(new Event(0x111, ControlID, oCtl.Handle, oParent), this));
			};
		}

		protected override WF.Control __CreateControl()
		{
			return new WF.ListBox { IntegralHeight = false };
		}

		public virtual __Usual FillUsing(params __Usual[] a)
		{
			WF.ListBox oBox = (WF.ListBox)oCtl;
			oBox.Items.Clear();
			aValues.Clear();
			__Array aContents = __Usual.ToObject(__Args.Get(a, 0)) as __Array;
			for (int i = 0; aContents != null && i < aContents.Length; i++)
			{
				__Usual uEntry = aContents.__GetElement(i);
				__Array aPair = __Usual.ToObject(uEntry) as __Array;
				oBox.Items.Add(RT.AsString(aPair != null ? aPair.__GetElement(0) : uEntry));
				aValues.Add(aPair != null ? aPair.__GetElement(aPair.Length > 1 ? 1 : 0) : uEntry);
			}
			return true;
		}

		public override __Usual Value
		{
			get
			{
				int nIndex = ((WF.ListBox)oCtl).SelectedIndex;
				return nIndex < 0 ? default(__Usual) : aValues[nIndex];
			}
		}

		public virtual __Usual CurrentItemNo
		{
			get { return ((WF.ListBox)oCtl).SelectedIndex + 1; }
			set
			{
				int nItem = (int)value;
				((WF.ListBox)oCtl).SelectedIndex = nItem > 0 && nItem <= aValues.Count ? nItem - 1 : -1;
			}
		}

		public virtual __Usual ItemCount
		{
			get { return aValues.Count; }
		}
	}

	public class ListBox : BaseListBox
	{
		public ListBox(params __Usual[] a) : base(a)
		{
		}
	}

	/// <summary>ListViewColumn(nWidth, xHyperLabel): a column named by its HyperLabel (or a symbol).</summary>
	public class ListViewColumn : VObject
	{
		protected HyperLabel oHyperLabel;
		protected int nWidth;

		public ListViewColumn(params __Usual[] a)
		{
			nWidth = (int)__Args.Get(a, 0);
			oHyperLabel = __Usual.ToObject(__Args.Get(a, 1)) as HyperLabel ?? new HyperLabel(__Args.Get(a, 1));
		}

		public virtual __Usual NameSym
		{
			get { return oHyperLabel.NameSym; }
		}

		public virtual __Usual Caption
		{
			get { return oHyperLabel.Caption; }
		}

		public virtual __Usual Width
		{
			get { return nWidth; }
		}
	}

	/// <summary>A list view row: a text and a value per column, named by the column's symbol.</summary>
	public class ListViewItem : VObject
	{
		internal readonly Dictionary<string, string> aTexts = new Dictionary<string, string>();
		internal readonly Dictionary<string, __Usual> aValues = new Dictionary<string, __Usual>();
		internal WF.ListViewItem oItem;

		public ListViewItem(params __Usual[] a)
		{
		}

		public virtual __Usual SetText(params __Usual[] a)
		{
			string cColumn = RT.AsString(__Args.Get(a, 1));
			aTexts[cColumn] = RT.IsNil(__Args.Get(a, 0)) ? "" : RT.AsString(__Args.Get(a, 0));
			ListView oList = oItem == null ? null : oItem.ListView.Tag as ListView;
			if (oList != null)
				oList.__Refresh(this);
			return true;
		}

		public virtual __Usual GetText(params __Usual[] a)
		{
			string cText;
			return aTexts.TryGetValue(RT.AsString(__Args.Get(a, 0)), out cText) ? cText : "";
		}

		public virtual __Usual SetValue(params __Usual[] a)
		{
			aValues[RT.AsString(__Args.Get(a, 1))] = __Args.Get(a, 0);
			return true;
		}

		public virtual __Usual GetValue(params __Usual[] a)
		{
			__Usual uValue;
			return aValues.TryGetValue(RT.AsString(__Args.Get(a, 0)), out uValue) ? uValue : default(__Usual);
		}

		/// <summary>The 1-based position in the list, 0 outside a list.</summary>
		public virtual __Usual ItemIndex
		{
			get { return oItem == null || oItem.ListView == null ? 0 : oItem.Index + 1; }
		}
	}

	/// <summary>
	/// A report list view: columns, rows as ListViewItems, any number selected. SortItems
	/// orders the rows with the method of the list view named by SortRoutineName, which gets
	/// two rows and answers -1, 0 or 1. Column clicks and double clicks go to the owner as
	/// ListViewColumnClick and ListViewMouseButtonDoubleClick.
	/// </summary>
	public class ListView : TextControl
	{
		protected readonly List<ListViewColumn> aColumns = new List<ListViewColumn>();
		protected __Usual symSortRoutine;

		public ListView(params __Usual[] a) : base(a)
		{
			WF.ListView oList = (WF.ListView)oCtl;
			oList.ColumnClick += (s, e) =>
			{
				if (__Owner != null)
					__Owner.ListViewColumnClick(new ListViewColumnClickEvent(new Event(0x4E, ControlID, oCtl.Handle, oParent), this, aColumns[e.Column]));
			};
			oList.MouseDoubleClick += (s, e) =>
			{
				if (__Owner != null)
					__Owner.ListViewMouseButtonDoubleClick(new ListViewMouseEvent(new Event(0x203, ControlID, oCtl.Handle, oParent), this));
			};
		}

		protected override WF.Control __CreateControl()
		{
			WF.ListView oList = new WF.ListView { View = WF.View.Details, FullRowSelect = true, MultiSelect = true, HideSelection = false };
			// Mono draws no column header when the handle exists before the columns and the parent;
			// switching the view once the list is first shown lays the header out again.
			bool lShown = false;
			oList.VisibleChanged += (s, e) =>
			{
				if (!lShown && oList.Visible)
				{
					lShown = true;
					oList.View = WF.View.List;
					oList.View = WF.View.Details;
				}
			};
			return oList;
		}

		private WF.ListView __List
		{
			get { return (WF.ListView)oCtl; }
		}

		public virtual __Usual AddColumn(params __Usual[] a)
		{
			ListViewColumn oColumn = (ListViewColumn)__Usual.ToObject(__Args.Get(a, 0));
			aColumns.Add(oColumn);
			__List.Columns.Add((string)oColumn.Caption, (int)oColumn.Width);
			return true;
		}

		internal void __Refresh(ListViewItem oLvi)
		{
			for (int i = 0; i < aColumns.Count; i++)
			{
				string cText = (string)oLvi.GetText(aColumns[i].NameSym);
				if (i == 0)
					oLvi.oItem.Text = cText;
				else
					oLvi.oItem.SubItems[i].Text = cText;
			}
		}

		public virtual __Usual AddItem(params __Usual[] a)
		{
			ListViewItem oLvi = (ListViewItem)__Usual.ToObject(__Args.Get(a, 0));
			oLvi.oItem = new WF.ListViewItem { Tag = oLvi };
			for (int i = 1; i < aColumns.Count; i++)
				oLvi.oItem.SubItems.Add("");
			__Refresh(oLvi);
			__List.Items.Add(oLvi.oItem);
			return oLvi.ItemIndex;
		}

		public virtual __Usual DeleteAll(params __Usual[] a)
		{
			__List.Items.Clear();
			return true;
		}

		public virtual __Usual ItemCount
		{
			get { return __List.Items.Count; }
		}

		public virtual __Usual GetItemAttributes(params __Usual[] a)
		{
			int nItem = (int)__Args.Get(a, 0);
			return nItem > 0 && nItem <= __List.Items.Count ? new __Usual(__List.Items[nItem - 1].Tag) : default(__Usual);
		}

		/// <summary>The first selected row, NIL when none is.</summary>
		public virtual __Usual GetSelectedItem(params __Usual[] a)
		{
			return __List.SelectedItems.Count == 0 ? default(__Usual) : new __Usual(__List.SelectedItems[0].Tag);
		}

		/// <summary>SelectItem(nItem, lSelect): selects (or unselects) row nItem and makes it the focused one.</summary>
		public virtual __Usual SelectItem(params __Usual[] a)
		{
			int nItem = (int)__Args.Get(a, 0);
			if (nItem <= 0 || nItem > __List.Items.Count)
				return false;
			WF.ListViewItem oItem = __List.Items[nItem - 1];
			oItem.Selected = !RT.IsLogic(__Args.Get(a, 1)) || (bool)__Args.Get(a, 1);
			oItem.Focused = true;
			if (__List.Visible)
				oItem.EnsureVisible();
			return true;
		}

		public virtual __Usual SortRoutineName
		{
			get { return symSortRoutine; }
			set { symSortRoutine = value; }
		}

		public virtual __Usual SortItems(params __Usual[] a)
		{
			if (RT.IsNil(symSortRoutine))
				return false;
			string cMethod = RT.AsString(symSortRoutine);
			List<WF.ListViewItem> aItems = new List<WF.ListViewItem>();
			foreach (WF.ListViewItem oItem in __List.Items)
				aItems.Add(oItem);
			List<WF.ListViewItem> aSelected = aItems.FindAll(o => o.Selected);
			// a stable sort, so rows that compare equal keep their order
			List<WF.ListViewItem> aSorted = new List<WF.ListViewItem>(System.Linq.Enumerable.OrderBy(aItems,
				o => o, Comparer<WF.ListViewItem>.Create((x, y) => (int)RT.__InternalSend(this, cMethod, new __Usual(x.Tag), new __Usual(y.Tag)))));
			__List.BeginUpdate();
			__List.Items.Clear();
			__List.Items.AddRange(aSorted.ToArray());
			foreach (WF.ListViewItem oItem in aSelected)
				oItem.Selected = true;
			__List.EndUpdate();
			return true;
		}
	}

	public class ProgressBar : Control
	{
		public ProgressBar(params __Usual[] a) : base(a)
		{
		}

		protected override WF.Control __CreateControl()
		{
			return new WF.ProgressBar();
		}

		public override __Usual Value
		{
			get { return ((WF.ProgressBar)oCtl).Value; }
			set { ((WF.ProgressBar)oCtl).Value = Math.Min(Math.Max((int)value, ((WF.ProgressBar)oCtl).Minimum), ((WF.ProgressBar)oCtl).Maximum); }
		}
	}
}
