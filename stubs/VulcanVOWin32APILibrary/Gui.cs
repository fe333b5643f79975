// Stand-in for the window, message, keyboard, shell and locale functions of the Win32 API library.
// A window handle is the handle of a Windows Forms control (Mono's), so each function works on the
// control behind it; style bits and control ids that Windows Forms has no place for are kept here
// per handle, as the window manager would keep them.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Vulcan;
using RT = QuasaTecFuncs.Functions;

namespace Vulcan.VO
{
	public struct _winRECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}
}

namespace VulcanVOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		private const int GWL_STYLE = -16;
		private const int GWL_ID = -12;
		private const int WS_DISABLED = 0x08000000;
		private const uint WM_NEXTDLGCTL = 0x28;
		private const uint DM_SETDEFID = 0x401;

		// style bits and control id of each handle, as Windows keeps them with the window
		private static readonly Dictionary<IntPtr, int[]> aWindowLongs = new Dictionary<IntPtr, int[]>();

		private static Control _Control(void* hWnd)
		{
			return hWnd == null ? null : Control.FromHandle((IntPtr)hWnd);
		}

		private static int[] _WindowLongs(Control oControl)
		{
			int[] aLongs;
			if (!aWindowLongs.TryGetValue(oControl.Handle, out aLongs))
			{
				aLongs = new int[2];
				IntPtr hWnd = oControl.Handle;
				aWindowLongs[hWnd] = aLongs;
				oControl.HandleDestroyed += (s, e) => aWindowLongs.Remove(hWnd);
			}
			return aLongs;
		}

		public static int GetSystemMetrics(int nIndex)
		{
			// SM_CXSCREEN 0 and SM_CYSCREEN 1; other metrics are not asked for
			System.Drawing.Rectangle oScreen = Screen.PrimaryScreen.Bounds;
			return nIndex == 0 ? oScreen.Width : nIndex == 1 ? oScreen.Height : 0;
		}

		public static void* GetWindow(IntPtr hWnd, uint uCmd)
		{
			return GetWindow((void*)hWnd, uCmd);
		}

		public static void* GetWindow(void* hWnd, uint uCmd)
		{
			Control oControl = _Control(hWnd);
			Control oResult = null;
			if (oControl != null && uCmd == 5u) // GW_CHILD: the first child in Z-order
			{
				if (oControl.Controls.Count > 0)
					oResult = oControl.Controls[0];
			}
			else if (oControl != null && oControl.Parent != null && (uCmd == 2u || uCmd == 3u)) // GW_HWNDNEXT, GW_HWNDPREV
			{
				int nIndex = oControl.Parent.Controls.GetChildIndex(oControl) + (uCmd == 2u ? 1 : -1);
				if (nIndex >= 0 && nIndex < oControl.Parent.Controls.Count)
					oResult = oControl.Parent.Controls[nIndex];
			}
			return oResult == null ? null : (void*)oResult.Handle;
		}

		public static int GetWindowLong(IntPtr hWnd, int nIndex)
		{
			return GetWindowLong((void*)hWnd, nIndex);
		}

		public static int GetWindowLong(void* hWnd, int nIndex)
		{
			Control oControl = _Control(hWnd);
			if (oControl == null)
				return 0;
			int[] aLongs = _WindowLongs(oControl);
			if (nIndex == GWL_ID)
				return aLongs[1];
			if (nIndex != GWL_STYLE)
				return 0;
			// WS_DISABLED is the window's own state: Enabled is also false while its form is disabled
			return aLongs[0];
		}

		public static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
		{
			return SetWindowLong((void*)hWnd, nIndex, dwNewLong);
		}

		/// <summary>Sets a style or the control id and returns the previous value.</summary>
		public static int SetWindowLong(void* hWnd, int nIndex, int dwNewLong)
		{
			Control oControl = _Control(hWnd);
			if (oControl == null || (nIndex != GWL_STYLE && nIndex != GWL_ID))
				return 0;
			int nOld = GetWindowLong(hWnd, nIndex);
			int[] aLongs = _WindowLongs(oControl);
			if (nIndex == GWL_ID)
			{
				aLongs[1] = dwNewLong;
			}
			else
			{
				aLongs[0] = dwNewLong;
				oControl.Enabled = (dwNewLong & WS_DISABLED) == 0;
			}
			return nOld;
		}

		public static int SendMessage(IntPtr hWnd, uint uMsg, uint wParam, int lParam)
		{
			return SendMessage((void*)hWnd, uMsg, wParam, lParam);
		}

		/// <summary>
		/// The messages the code sends: WM_NEXTDLGCTL moves the focus, DM_SETDEFID sets the
		/// dialog's default button, LB_GETITEMHEIGHT and LB_SETCURSEL on list boxes. Any other
		/// message is not handled by the control and gives 0.
		/// </summary>
		public static int SendMessage(void* hWnd, uint uMsg, uint wParam, int lParam)
		{
			Control oControl = _Control(hWnd);
			if (oControl == null)
				return 0;
			switch (uMsg)
			{
				case WM_NEXTDLGCTL:
					Form oForm = oControl.FindForm();
					if (oForm != null)
						oForm.SelectNextControl(oForm.ActiveControl ?? oControl, wParam == 0, true, true, true);
					return 0;
				case DM_SETDEFID:
					if (oControl is Form)
					{
						IButtonControl oDefault = null;
						foreach (Control oChild in oControl.Controls)
							if (oChild is IButtonControl && wParam != 0 && GetWindowLong((void*)oChild.Handle, GWL_ID) == (int)wParam)
								oDefault = (IButtonControl)oChild;
						((Form)oControl).AcceptButton = oDefault;
						return 1;
					}
					return 0;
				case 0x1A1: // LB_GETITEMHEIGHT
					return oControl is System.Windows.Forms.ListBox ? ((System.Windows.Forms.ListBox)oControl).ItemHeight : 0;
				case 0x186: // LB_SETCURSEL
					if (oControl is System.Windows.Forms.ListBox)
						((System.Windows.Forms.ListBox)oControl).SelectedIndex = (int)wParam < ((System.Windows.Forms.ListBox)oControl).Items.Count ? (int)wParam : -1;
					return 0;
			}
			return 0;
		}

		/// <summary>Sends the message once the current event is handled.</summary>
		public static bool PostMessage(void* hWnd, uint uMsg, uint wParam, int lParam)
		{
			Control oControl = _Control(hWnd);
			if (oControl == null)
				return false;
			IntPtr h = (IntPtr)hWnd;
			oControl.BeginInvoke((Action)(() => SendMessage((void*)h, uMsg, wParam, lParam)));
			return true;
		}

		public static int ListView_GetNextItem(IntPtr hWnd, int iStart, ushort wFlags)
		{
			System.Windows.Forms.ListView oList = _Control((void*)hWnd) as System.Windows.Forms.ListView;
			if (oList == null)
				return -1;
			// LVNI_SELECTED 2; the search always runs downwards from the item after iStart
			for (int i = Math.Max(iStart + 1, 0); i < oList.Items.Count; i++)
				if ((wFlags & 2) == 0 || oList.Items[i].Selected)
					return i;
			return -1;
		}

		/// <summary>The high bit (a negative result) is set while the key is down.</summary>
		public static short GetKeyState(int nVirtKey)
		{
			Keys eKey = nVirtKey == 16 ? Keys.Shift : nVirtKey == 17 ? Keys.Control : nVirtKey == 18 ? Keys.Alt : Keys.None;
			bool lDown = eKey != Keys.None ? (Control.ModifierKeys & eKey) == eKey
				: nVirtKey == 1 ? (Control.MouseButtons & MouseButtons.Left) != 0
				: nVirtKey == 2 ? (Control.MouseButtons & MouseButtons.Right) != 0 : false;
			return lDown ? unchecked((short)0x8000) : (short)0;
		}

		public static bool MessageBeep(uint uType)
		{
			System.Media.SystemSounds.Beep.Play();
			return true;
		}

		public static IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert)
		{
			return _Control((void*)hWnd) is Form ? hWnd : IntPtr.Zero;
		}

		/// <summary>SC_CLOSE (61536) in a window's system menu: MF_GRAYED (1) removes the close box.</summary>
		public static int EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable)
		{
			Form oForm = _Control((void*)hMenu) as Form;
			if (oForm == null || uIDEnableItem != 61536u)
				return -1;
			int nOld = oForm.ControlBox ? 0 : 1;
			oForm.ControlBox = (uEnable & 1u) == 0;
			return nOld;
		}

		/// <summary>Fails, as Windows does, when the folder already exists.</summary>
		public static bool CreateDirectory(string cPath, void* lpSecurityAttributes)
		{
			if (Directory.Exists(cPath) || File.Exists(cPath))
				return false;
			try
			{
				Directory.CreateDirectory(cPath);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Removes an empty folder only.</summary>
		public static bool RemoveDirectory(string cPath)
		{
			try
			{
				Directory.Delete(cPath, false);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// The type of the drive with the root cRoot (DRIVE_NO_ROOT_DIR 1 when there is none);
		/// the numbers of DriveType are those of Windows.
		/// </summary>
		public static uint GetDriveType(__Psz pszRoot)
		{
			string cRoot = RT.Psz2String(pszRoot) ?? "";
			foreach (DriveInfo oDrive in DriveInfo.GetDrives())
				if (String.Equals(oDrive.RootDirectory.FullName, cRoot, StringComparison.OrdinalIgnoreCase))
					return (uint)oDrive.DriveType;
			return 1u;
		}

		/// <summary>
		/// Runs the verb on the file with the system's handler (xdg-open on this platform, found
		/// on the PATH). Above 32 on success; 2 for a missing file, 31 when no handler runs.
		/// </summary>
		public static void* ShellExecute(void* hWnd, void* pOperation, void* pFile, void* pParameters, void* pDirectory, int nShowCmd)
		{
			string cFile = RT.Psz2String(new __Psz((IntPtr)pFile)) ?? "";
			string cDir = RT.Psz2String(new __Psz((IntPtr)pDirectory));
			if (!File.Exists(cFile) && !Directory.Exists(cFile))
				return (void*)2;
			try
			{
				ProcessStartInfo oInfo = new ProcessStartInfo("xdg-open", "\"" + cFile.Replace("\"", "\\\"") + "\"");
				oInfo.UseShellExecute = false;
				if (!String.IsNullOrEmpty(cDir) && Directory.Exists(cDir))
					oInfo.WorkingDirectory = cDir;
				Process.Start(oInfo);
				return (void*)42;
			}
			catch (Exception)
			{
				return (void*)31;
			}
		}

		public static uint MAKELANGID(__Usual nPrimary, __Usual nSub)
		{
			return ((uint)nSub << 10) | (uint)nPrimary;
		}

		public static uint MAKELCID(__Usual nLangId, __Usual nSortId)
		{
			return ((uint)nSortId << 16) | (uint)nLangId;
		}

		/// <summary>
		/// LOCALE_ILANGUAGE (1): the language id as four hex digits; the system default language
		/// (LANG_NEUTRAL with SUBLANG_SYS_DEFAULT) is the one of the current culture.
		/// </summary>
		public static int GetLocaleInfo(uint nLocale, uint nType, __Psz pszData, int nData)
		{
			if (nType != 1u)
				return 0;
			int nLcid = (nLocale & 0xFFFF) == 0x800 ? CultureInfo.CurrentCulture.LCID : (int)(nLocale & 0xFFFF);
			string cText = (nLcid & 0xFFFF).ToString("X4");
			if (nData < cText.Length + 1)
				return 0;
			RT.MemCopyString((void*)pszData.Address, cText + "\0", (uint)cText.Length + 1);
			return cText.Length + 1;
		}
	}
}
