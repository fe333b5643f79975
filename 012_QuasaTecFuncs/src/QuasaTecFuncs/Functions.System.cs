using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Vulcan;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	/// <summary>
	/// The init procedure, console and debug output, and the work of the Windows calls the
	/// functions make (module handles, string tables, OEM conversion) done in managed code.
	/// </summary>
	public sealed unsafe partial class Functions
	{
		/// <summary>The runtime's init procedure, called by the programs at start.</summary>
		public static void __n9f7b49565799606c48825301()
		{
			Initialize();
		}

		public static uint SetCPU()
		{
			return State.CPU;
		}

		/// <summary>Waits for a key; returns at once when the input is redirected.</summary>
		public static void _wait()
		{
			if (!Console.IsInputRedirected)
				Console.ReadKey(true);
		}

		public static void _DebOut32(__Psz pszText)
		{
			OutputDebugStringW(Psz2String(pszText));
		}

		internal static void OutputDebugStringW(string cText)
		{
			System.Diagnostics.Debug.WriteLine(cText);
		}

		/// <summary>A handle of the named loaded module, or of the program itself for null.</summary>
		internal static IntPtr GetModuleHandleW(string cModule)
		{
			Assembly asm = cModule == null ? (Assembly.GetEntryAssembly() ?? typeof(Functions).Assembly) : null;
			if (asm == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if (String.Equals(a.GetName().Name, System.IO.Path.GetFileNameWithoutExtension(cModule), StringComparison.OrdinalIgnoreCase))
						asm = a;
			return asm == null ? IntPtr.Zero : Marshal.GetHINSTANCE(asm.ManifestModule);
		}

		/// <summary>
		/// Copies the string uID of the module's string table into sb, at most nBufferMax - 1
		/// characters, and gives their count; 0 when the module has no such string. A string table
		/// module (LoadLibrary of the Win32 API library) is UTF-8 text in memory up to a zero byte,
		/// one "id=text" line a string; managed modules carry none.
		/// </summary>
		internal static int LoadStringW(IntPtr hModule, uint uID, StringBuilder sb, int nBufferMax)
		{
			byte* pImage = (byte*)hModule;
			int nLen = 0;
			while (pImage[nLen] != 0)
				nLen++;
			foreach (string cLine in Encoding.UTF8.GetString(pImage, nLen).Split('\n'))
			{
				int nPos = cLine.IndexOf('=');
				if (nPos > 0 && cLine.Substring(0, nPos).Trim() == uID.ToString())
				{
					string cText = cLine.Substring(nPos + 1).TrimEnd('\r');
					int nCount = Math.Min(cText.Length, nBufferMax - 1);
					sb.Append(cText, 0, nCount);
					return nCount;
				}
			}
			return 0;
		}

		/// <summary>
		/// Shows a bitmap file in the window hWnd, at its size or stretched to the window, and
		/// sets the window's title.
		/// </summary>
		internal static bool ShowBitmapFile(void* hWnd, string cFileName, string cTitle, bool lStretch)
		{
			System.Windows.Forms.Control oWindow = System.Windows.Forms.Control.FromHandle((IntPtr)hWnd);
			if (oWindow == null || !System.IO.File.Exists(cFileName))
				return false;
			System.Drawing.Image oImage = System.Drawing.Image.FromFile(cFileName);
			if (cTitle != null)
				oWindow.Text = cTitle;
			oWindow.BackgroundImage = oImage;
			oWindow.BackgroundImageLayout = lStretch ? System.Windows.Forms.ImageLayout.Stretch : System.Windows.Forms.ImageLayout.None;
			return true;
		}

		/// <summary>Converts dwCount bytes from the Windows to the DOS code page.</summary>
		internal static bool CharToOemBuffA(void* pSource, void* pDest, uint dwCount)
		{
			return _ConvertBuffer(pSource, pDest, dwCount, (int)State.WinCodePage, (int)State.DosCodePage);
		}

		/// <summary>Converts dwCount bytes from the DOS to the Windows code page.</summary>
		internal static bool OemToCharBuffA(void* pSource, void* pDest, uint dwCount)
		{
			return _ConvertBuffer(pSource, pDest, dwCount, (int)State.DosCodePage, (int)State.WinCodePage);
		}

		private static bool _ConvertBuffer(void* pSource, void* pDest, uint dwCount, int nFrom, int nTo)
		{
			byte[] bytes = new byte[dwCount];
			Marshal.Copy((IntPtr)pSource, bytes, 0, (int)dwCount);
			byte[] result = Encoding.GetEncoding(nTo).GetBytes(Encoding.GetEncoding(nFrom).GetString(bytes));
			Marshal.Copy(result, 0, (IntPtr)pDest, (int)Math.Min(dwCount, (uint)result.Length));
			return true;
		}
	}
}
