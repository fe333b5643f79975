// Stand-in for the profile (INI file) functions of the Win32 API library, on managed code: the
// file is read and written as Windows does it, in the ANSI code page, with section and key names
// compared without regard to case. GetProfile*/WriteProfile* work on win.ini in the home folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Vulcan;
using RT = QuasaTecFuncs.Functions;

namespace VulcanVOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		private static Encoding _ProfileEncoding
		{
			get { return Encoding.GetEncoding((int)Vulcan.Runtime.State.WinCodePage); }
		}

		private static string _WinIni
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "win.ini"); }
		}

		private static List<string> _ReadProfile(string cFile)
		{
			return File.Exists(cFile) ? new List<string>(File.ReadAllLines(cFile, _ProfileEncoding)) : new List<string>();
		}

		private static string _SectionOf(string cLine)
		{
			cLine = cLine.Trim();
			return cLine.StartsWith("[") && cLine.IndexOf(']') > 0 ? cLine.Substring(1, cLine.IndexOf(']') - 1).Trim() : null;
		}

		private static string _KeyOf(string cLine)
		{
			int nPos = cLine.IndexOf('=');
			return nPos > 0 && !cLine.TrimStart().StartsWith(";") ? cLine.Substring(0, nPos).Trim() : null;
		}

		/// <summary>The line numbers of a section: its header and the end (exclusive); -1 when absent.</summary>
		private static int _FindSection(List<string> aLines, string cSection, out int nEnd)
		{
			int nStart = -1;
			nEnd = aLines.Count;
			for (int i = 0; i < aLines.Count; i++)
			{
				string cName = _SectionOf(aLines[i]);
				if (cName == null)
					continue;
				if (nStart >= 0)
				{
					nEnd = i;
					break;
				}
				if (String.Equals(cName, cSection, StringComparison.OrdinalIgnoreCase))
					nStart = i;
			}
			return nStart;
		}

		/// <summary>Copies the text into the buffer, cut to its size, and gives the characters copied.</summary>
		private static uint _CopyToBuffer(string cText, __Psz pszBuffer, uint nSize)
		{
			if (nSize == 0 || pszBuffer.IsNull)
				return 0;
			byte[] aBytes = _ProfileEncoding.GetBytes(cText);
			int nCopy = Math.Min(aBytes.Length, (int)nSize - 1);
			// a list of names ends with two zero bytes even when cut short
			if (cText.EndsWith("\0") && nCopy < aBytes.Length && nCopy > 0)
				aBytes[nCopy - 1] = 0;
			System.Runtime.InteropServices.Marshal.Copy(aBytes, 0, pszBuffer.Address, nCopy);
			((byte*)pszBuffer.Address)[nCopy] = 0;
			return cText.EndsWith("\0") ? (uint)Math.Max(nCopy - 1, 0) : (uint)nCopy;
		}

		/// <summary>
		/// A value (trimmed, quotes removed), or with a NULL key the key names of the section, or
		/// with a NULL section the section names, each ending in a zero byte.
		/// </summary>
		public static uint GetPrivateProfileString(__Psz pszSection, __Psz pszKey, __Psz pszDefault, __Psz pszBuffer, uint nSize, __Psz pszFile)
		{
			List<string> aLines = _ReadProfile(RT.Psz2String(pszFile));
			StringBuilder sb = new StringBuilder();
			if (pszSection.IsNull)
			{
				foreach (string cLine in aLines)
					if (_SectionOf(cLine) != null)
						sb.Append(_SectionOf(cLine)).Append('\0');
				return _CopyToBuffer(sb.Append('\0').ToString(), pszBuffer, nSize);
			}
			int nEnd;
			int nStart = _FindSection(aLines, RT.Psz2String(pszSection), out nEnd);
			string cKey = RT.Psz2String(pszKey);
			for (int i = nStart + 1; nStart >= 0 && i < nEnd; i++)
			{
				string cName = _KeyOf(aLines[i]);
				if (cName == null)
					continue;
				if (cKey == null)
				{
					sb.Append(cName).Append('\0');
				}
				else if (String.Equals(cName, cKey, StringComparison.OrdinalIgnoreCase))
				{
					string cValue = aLines[i].Substring(aLines[i].IndexOf('=') + 1).Trim();
					if (cValue.Length > 1 && (cValue[0] == '"' || cValue[0] == '\'') && cValue[cValue.Length - 1] == cValue[0])
						cValue = cValue.Substring(1, cValue.Length - 2);
					return _CopyToBuffer(cValue, pszBuffer, nSize);
				}
			}
			if (cKey == null)
				return _CopyToBuffer(sb.Append('\0').ToString(), pszBuffer, nSize);
			return _CopyToBuffer((RT.Psz2String(pszDefault) ?? "").TrimEnd(' '), pszBuffer, nSize);
		}

		/// <summary>
		/// Writes a value; a NULL value removes the key, a NULL key the whole section. The file
		/// and the section are made when missing.
		/// </summary>
		public static bool WritePrivateProfileString(__Psz pszSection, __Psz pszKey, __Psz pszValue, __Psz pszFile)
		{
			string cFile = RT.Psz2String(pszFile);
			string cSection = RT.Psz2String(pszSection);
			if (cFile == null || cSection == null)
				return false;
			List<string> aLines = _ReadProfile(cFile);
			int nEnd;
			int nStart = _FindSection(aLines, cSection, out nEnd);
			string cKey = RT.Psz2String(pszKey);
			string cValue = RT.Psz2String(pszValue);
			if (cKey == null)
			{
				if (nStart >= 0)
					aLines.RemoveRange(nStart, nEnd - nStart);
			}
			else
			{
				int nLine = -1;
				for (int i = nStart + 1; nStart >= 0 && i < nEnd && nLine < 0; i++)
					if (String.Equals(_KeyOf(aLines[i]), cKey, StringComparison.OrdinalIgnoreCase))
						nLine = i;
				if (cValue == null)
				{
					if (nLine >= 0)
						aLines.RemoveAt(nLine);
				}
				else if (nLine >= 0)
				{
					aLines[nLine] = cKey + "=" + cValue;
				}
				else
				{
					if (nStart < 0)
					{
						aLines.Add("[" + cSection + "]");
						nEnd = aLines.Count;
					}
					// after the section's last entry, before any blank lines that close it
					while (nEnd > nStart + 1 && aLines[nEnd - 1].Trim().Length == 0)
						nEnd--;
					aLines.Insert(nEnd, cKey + "=" + cValue);
				}
			}
			try
			{
				File.WriteAllLines(cFile, aLines.ToArray(), _ProfileEncoding);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public static uint GetProfileInt(__Psz pszSection, __Psz pszKey, int nDefault)
		{
			return GetPrivateProfileInt(pszSection, pszKey, nDefault, new __Psz(_WinIni));
		}

		public static uint GetPrivateProfileInt(__Psz pszSection, __Psz pszKey, int nDefault, __Psz pszFile)
		{
			byte* pBuffer = stackalloc byte[64];
			GetPrivateProfileString(pszSection, pszKey, new __Psz(IntPtr.Zero), new __Psz((IntPtr)pBuffer), 64, pszFile);
			string cValue = RT.Psz2String(new __Psz((IntPtr)pBuffer)).Trim();
			int nLen = 0;
			while (nLen < cValue.Length && (Char.IsDigit(cValue[nLen]) || (nLen == 0 && cValue[0] == '-')))
				nLen++;
			int nValue;
			return unchecked((uint)(Int32.TryParse(cValue.Substring(0, nLen), out nValue) ? nValue : cValue.Length == 0 ? nDefault : 0));
		}

		public static int GetProfileString(__Psz pszSection, __Psz pszKey, __Psz pszDefault, __Psz pszBuffer, int nSize)
		{
			return (int)GetPrivateProfileString(pszSection, pszKey, pszDefault, pszBuffer, (uint)nSize, new __Psz(_WinIni));
		}

		public static bool WriteProfileString(__Psz pszSection, __Psz pszKey, __Psz pszValue)
		{
			return WritePrivateProfileString(pszSection, pszKey, pszValue, new __Psz(_WinIni));
		}
	}
}
