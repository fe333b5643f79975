using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Vulcan;
using Vulcan.Runtime;
using QuasaTec;

namespace QuasaTecFuncs
{
	/// <summary>
	/// File attribute bits of Directory(), FAttrib() and friends.
	/// </summary>
	internal static class FC
	{
		public const uint FA_READONLY = 0x01;
		public const uint FA_HIDDEN = 0x02;
		public const uint FA_SYSTEM = 0x04;
		public const uint FA_VOLUME = 0x08;
		public const uint FA_DIRECTORY = 0x10;
		public const uint FA_ARCHIVE = 0x20;
	}

	/// <summary>
	/// The file layer under FCreate/FOpen/FRead/FWrite/FSeek/FClose. A file handle is a number
	/// that stands for an open stream (a FileStream for a file); the kernel32 calls the functions
	/// make (CloseHandle, SetFilePointer, ...) work on that table. Errors are kept as the Windows error numbers the
	/// functions report through FError() and DOSError() (2 file not found, 3 path not found,
	/// 5 access denied, 6 invalid handle, 32 sharing violation, 80 file exists).
	/// Handles are 32-bit numbers as in a 32-bit process: a pointer holding 0xFFFFFFFF and one
	/// holding -1 are the same (F_ERROR). The standard input, output and error are in the table
	/// under the numbers GetStdHandle is asked for (STD_INPUT_HANDLE -10, STD_OUTPUT_HANDLE -11,
	/// STD_ERROR_HANDLE -12), so that number is the handle of each.
	/// </summary>
	public sealed unsafe partial class Functions
	{
		private static readonly Dictionary<int, Stream> _files = new Dictionary<int, Stream> {
			{ -10, System.Console.OpenStandardInput() }, { -11, System.Console.OpenStandardOutput() }, { -12, System.Console.OpenStandardError() } };
		private static readonly Dictionary<int, FileShare> _shares = new Dictionary<int, FileShare>();
		private static int _nextFileHandle = 0x100;
		internal static uint _lastWin32Error;

		/// <summary>The value of a failed FCreate/FOpen: INVALID_HANDLE_VALUE.</summary>
		internal static readonly IntPtr F_ERROR = (IntPtr)(-1);

		private static int _Key(IntPtr h)
		{
			return unchecked((int)h.ToInt64());
		}

		private static Stream _FileOf(IntPtr h)
		{
			Stream fs;
			lock (_files)
				_files.TryGetValue(_Key(h), out fs);
			if (fs == null)
				_lastWin32Error = 6;
			return fs;
		}

		/// <summary>
		/// The Windows error number of a failed file call: the one the exception carries
		/// (HRESULT 0x8007xxxx), else one for its kind.
		/// </summary>
		private static uint _Win32ErrorOf(Exception ex)
		{
			if (((uint)ex.HResult & 0xFFFF0000u) == 0x80070000u) return (uint)ex.HResult & 0xFFFFu;
			if (ex is FileNotFoundException) return 2;
			if (ex is DirectoryNotFoundException) return 3;
			if (ex is UnauthorizedAccessException || ex is NotSupportedException) return 5;
			return 31;
		}

		/// <summary>
		/// CreateFile's share check against the files this process has open: the new access must be
		/// shared by every handle of the file, and the new share must allow their access. A clash is
		/// a sharing violation (32).
		/// </summary>
		private static void _CheckShare(string cFullPath, FileAccess access, FileShare share)
		{
			foreach (KeyValuePair<int, FileShare> e in _shares)
			{
				FileStream other = (FileStream)_files[e.Key];
				if (other.Name == cFullPath && (((access & FileAccess.Read) != 0 && (e.Value & FileShare.Read) == 0) || ((access & FileAccess.Write) != 0 && (e.Value & FileShare.Write) == 0)
					|| (other.CanRead && (share & FileShare.Read) == 0) || (other.CanWrite && (share & FileShare.Write) == 0)))
					throw new IOException("Sharing violation on path " + cFullPath, unchecked((int)0x80070020));
			}
		}

		/// <summary>Reports a failed file call through FError() and DOSError().</summary>
		private static void _SetFError(Exception ex)
		{
			_lastWin32Error = _Win32ErrorOf(ex);
			__SetFError();
		}

		/// <summary>
		/// The files (lFolders false) or folders in cDir whose names match cMask, full paths in
		/// name order. As on Windows the case is ignored, '?' is one character, '*' any run, and
		/// a trailing ".*" also matches names without an extension ("*.*" matches all).
		/// </summary>
		internal static string[] _FindEntries(string cDir, string cMask, bool lFolders)
		{
			string cPattern = "^" + Regex.Escape(cMask).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
			if (cPattern.EndsWith(@"\..*$"))
				cPattern = cPattern.Substring(0, cPattern.Length - 5) + @"(\..*)?$";
			Regex rx = new Regex(cPattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
			string[] aNames = Array.FindAll(lFolders ? System.IO.Directory.GetDirectories(cDir) : System.IO.Directory.GetFiles(cDir), s => rx.IsMatch(Path.GetFileName(s)));
			Array.Sort(aNames, StringComparer.OrdinalIgnoreCase);
			return aNames;
		}

		/// <summary>Creates (or empties) a file and opens it for reading and writing.</summary>
		public static void* FCreate(string cFile)
		{
			return FCreate(cFile, 0);
		}

		public static void* FCreate(string cFile, uint dwAttributes)
		{
			return __Open(cFile, new VulcanFileMode(0x1042u, dwAttributes));
		}

		/// <summary>Opens a file with the access, share and create mode VulcanFileMode worked out.</summary>
		internal static void* __Open(string cFile, VulcanFileMode mode)
		{
			FileAccess access = mode.dwAccess == 0xC0000000u ? FileAccess.ReadWrite : mode.dwAccess == 0x40000000u ? FileAccess.Write : FileAccess.Read;
			FileMode fileMode = mode.dwCreate == 2u ? FileMode.Create : FileMode.Open;
			FileShare share = mode.dwShare == 3u ? FileShare.ReadWrite : mode.dwShare == 1u ? FileShare.Read : mode.dwShare == 2u ? FileShare.Write : FileShare.None;
			string cPath = cFile;
			try
			{
				// An existing file is opened where it is; else it is looked for along SetDefault/SetPath.
				if (fileMode == FileMode.Open && !System.IO.File.Exists(cPath) && FindFileInPath(cFile))
					cPath = State.FPathName;
				State.FPathName = Path.GetFullPath(cPath);
				int h;
				lock (_files)
				{
					_CheckShare(State.FPathName, access, share);
					FileStream fs = new FileStream(cPath, fileMode, access, share);
					if (fileMode == FileMode.Create && (mode.dwAttributes & FC.FA_READONLY) != 0)
						System.IO.File.SetAttributes(cPath, System.IO.File.GetAttributes(cPath) | FileAttributes.ReadOnly);
					h = _nextFileHandle++;
					_files[h] = fs;
					_shares[h] = share;
				}
				FError(0);
				return (void*)(IntPtr)h;
			}
			catch (Exception ex)
			{
				_SetFError(ex);
				return (void*)F_ERROR;
			}
		}

		/// <summary>The full path of the file that was opened or found last.</summary>
		public static string FPathName()
		{
			return State.FPathName;
		}

		/// <summary>
		/// Reads dwCount bytes into c; lOem reads them as DOS code page text. Returns the count
		/// read.
		/// </summary>
		internal static uint FReadInternal(void* pHandle, ref string c, uint dwCount, bool lOem)
		{
			byte[] buffer = new byte[dwCount];
			uint nRead = _Read((IntPtr)pHandle, buffer, dwCount);
			Encoding enc = lOem ? Encoding.GetEncoding((int)State.DosCodePage) : _AnsiEncoding;
			c = enc.GetString(buffer, 0, (int)nRead);
			return nRead;
		}

		/// <summary>Writes dwCount characters of c (at most its length); lOem writes DOS code page text.</summary>
		internal static uint FWriteInternal(void* pHandle, string c, uint dwCount, bool lOem)
		{
			Encoding enc = lOem ? Encoding.GetEncoding((int)State.DosCodePage) : _AnsiEncoding;
			if (c == null)
				c = "";
			byte[] bytes = enc.GetBytes(c.Length > dwCount ? c.Substring(0, (int)dwCount) : c);
			return _Write((IntPtr)pHandle, bytes, (uint)bytes.Length);
		}

		/// <summary>Reads dwCount bytes to the memory at pBuffer.</summary>
		public static uint FRead3(void* pHandle, void* pBuffer, uint dwCount)
		{
			byte[] buffer = new byte[dwCount];
			uint nRead = _Read((IntPtr)pHandle, buffer, dwCount);
			Marshal.Copy(buffer, 0, (IntPtr)pBuffer, (int)nRead);
			return nRead;
		}

		/// <summary>Writes dwCount bytes from the memory at pBuffer.</summary>
		public static uint FWrite3(void* pHandle, void* pBuffer, uint dwCount)
		{
			byte[] buffer = new byte[dwCount];
			Marshal.Copy((IntPtr)pBuffer, buffer, 0, (int)dwCount);
			return _Write((IntPtr)pHandle, buffer, dwCount);
		}

		/// <summary>
		/// The next line, without its CR/LF, read in pieces of at most dwCount bytes (256 for
		/// 0); the file pointer is left after the line end.
		/// </summary>
		public static string FReadLine(void* pHandle, uint dwCount)
		{
			Stream fs = _FileOf((IntPtr)pHandle);
			if (fs == null)
			{
				__SetFError();
				return "";
			}
			if (dwCount == 0)
				dwCount = 256;
			List<byte> line = new List<byte>();
			int b;
			try
			{
				while ((b = fs.ReadByte()) >= 0)
				{
					if (b == '\n')
						break;
					if (b == '\r')
					{
						int next = fs.ReadByte();
						if (next >= 0 && next != '\n' && fs.CanSeek)
							fs.Seek(-1, SeekOrigin.Current);
						break;
					}
					line.Add((byte)b);
					if (line.Count >= dwCount)
						break;
				}
				FError(0);
			}
			catch (Exception ex)
			{
				_SetFError(ex);
			}
			return _AnsiEncoding.GetString(line.ToArray());
		}

		private static uint _Read(IntPtr h, byte[] buffer, uint dwCount)
		{
			Stream fs = _FileOf(h);
			if (fs == null)
			{
				__SetFError();
				return 0;
			}
			try
			{
				int nTotal = 0, n;
				while (nTotal < dwCount && (n = fs.Read(buffer, nTotal, (int)dwCount - nTotal)) > 0)
					nTotal += n;
				FError(0);
				return (uint)nTotal;
			}
			catch (Exception ex)
			{
				_SetFError(ex);
				return 0;
			}
		}

		private static uint _Write(IntPtr h, byte[] buffer, uint dwCount)
		{
			Stream fs = _FileOf(h);
			if (fs == null)
			{
				__SetFError();
				return 0;
			}
			try
			{
				fs.Write(buffer, 0, (int)dwCount);
				FError(0);
				return dwCount;
			}
			catch (Exception ex)
			{
				_SetFError(ex);
				return 0;
			}
		}

		#region The kernel32 calls of the file functions, on the handle table
		internal static bool CloseHandle(IntPtr h)
		{
			Stream fs;
			lock (_files)
			{
				if (_files.TryGetValue(_Key(h), out fs))
				{
					_files.Remove(_Key(h));
					_shares.Remove(_Key(h));
				}
			}
			if (fs == null)
			{
				_lastWin32Error = 6;
				return false;
			}
			fs.Dispose();
			return true;
		}

		internal static bool FlushFileBuffers(IntPtr h)
		{
			Stream fs = _FileOf(h);
			if (fs == null)
				return false;
			if (fs is FileStream)
				((FileStream)fs).Flush(true);
			else
				fs.Flush();
			return true;
		}

		/// <summary>Moves the file pointer (0 start, 1 current, 2 end); 0xFFFFFFFF on error.</summary>
		internal static uint SetFilePointer(IntPtr h, int lDistance, IntPtr pDistanceHigh, uint dwMoveMethod)
		{
			Stream fs = _FileOf(h);
			if (fs == null)
				return UInt32.MaxValue;
			try
			{
				return (uint)fs.Seek(lDistance, dwMoveMethod == 1 ? SeekOrigin.Current : dwMoveMethod == 2 ? SeekOrigin.End : SeekOrigin.Begin);
			}
			catch (Exception ex)
			{
				_lastWin32Error = ex is IOException ? 131u : _Win32ErrorOf(ex);
				return UInt32.MaxValue;
			}
		}

		/// <summary>Cuts or extends the file at the file pointer.</summary>
		internal static bool SetEndOfFile(IntPtr h)
		{
			Stream fs = _FileOf(h);
			if (fs == null)
				return false;
			try
			{
				fs.SetLength(fs.Position);
				return true;
			}
			catch (Exception ex)
			{
				_lastWin32Error = _Win32ErrorOf(ex);
				return false;
			}
		}

		internal static bool UnlockFile(IntPtr h, uint dwOffsetLow, uint dwOffsetHigh, uint dwLengthLow, uint dwLengthHigh)
		{
			FileStream fs = _FileOf(h) as FileStream;
			if (fs == null)
				return false;
			try
			{
				fs.Unlock(((long)dwOffsetHigh << 32) | dwOffsetLow, ((long)dwLengthHigh << 32) | dwLengthLow);
				return true;
			}
			catch (Exception ex)
			{
				_lastWin32Error = ex is IOException ? 158u : _Win32ErrorOf(ex);
				return false;
			}
		}
		#endregion
	}
}
