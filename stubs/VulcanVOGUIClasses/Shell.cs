// Stand-in for the shell window and the menus of the GUI class library, on Windows Forms: a shell
// window is the parent form of an MDI application, its menu the form's menu bar. An item carries
// its command id; choosing it runs the method of the window named like the item.
using System;
using System.Collections.Generic;
using Vulcan;
using WF = System.Windows.Forms;
using RT = QuasaTecFuncs.Functions;

namespace Vulcan.VO
{
	/// <summary>ShellWindow(oOwner): the frame of an MDI application.</summary>
	public class ShellWindow : Window
	{
		protected Menu oMenu;

		public ShellWindow(params __Usual[] a) : base(a)
		{
			__Form.IsMdiContainer = true;
		}

		public virtual __Usual Menu
		{
			get { return oMenu; }
			set
			{
				oMenu = __Usual.ToObject(value) as Menu;
				__Form.Menu = oMenu == null ? null : new WF.MainMenu(oMenu.aItems.ToArray());
			}
		}
	}

	/// <summary>A menu: its items in the order they were appended.</summary>
	public class Menu : VObject
	{
		internal readonly List<WF.MenuItem> aItems = new List<WF.MenuItem>();

		public Menu(params __Usual[] a)
		{
		}

		/// <summary>
		/// AppendItem(nItemID, xItem, oPopup): xItem is the caption, or a HyperLabel giving the
		/// item's name and caption; oPopup, when given, is the menu the item opens.
		/// </summary>
		public virtual __Usual AppendItem(params __Usual[] a)
		{
			HyperLabel oLabel = __Usual.ToObject(__Args.Get(a, 1)) as HyperLabel;
			WF.MenuItem oItem = new WF.MenuItem(oLabel == null ? RT.AsString(__Args.Get(a, 1)) : (string)oLabel.Caption);
			oItem.Tag = (int)__Args.Get(a, 0);
			if (oLabel != null)
				oItem.Name = oLabel.NameSym.ToString();
			Menu oPopup = __Usual.ToObject(__Args.Get(a, 2)) as Menu;
			if (oPopup != null)
				oItem.MenuItems.AddRange(oPopup.aItems.ToArray());
			else
				oItem.Click += __Chosen;
			aItems.Add(oItem);
			return true;
		}

		private static void __Chosen(object oSender, EventArgs e)
		{
			WF.MenuItem oItem = (WF.MenuItem)oSender;
			WF.MainMenu oBar = oItem.GetMainMenu();
			Window oWindow = oBar == null || oBar.GetForm() == null ? null : oBar.GetForm().Tag as Window;
			if (oWindow != null && RT.IsMethod(oWindow, oItem.Name))
				RT.__InternalSend(oWindow, oItem.Name);
		}
	}
}
