// Stand-in for the WinInet FTP functions of the Win32 API library: for now only what the FTP
// program needs to compile (the remote pane is wired in a later step over FtpClient, see
// VulcanVOInternetClasses/FtpClient.cs). The FTP calls say so when they are reached.
using System;
using Vulcan;

namespace Vulcan.VO
{
	/// <summary>WIN32_FIND_DATAA.</summary>
	public unsafe struct _WINWIN32_FIND_DATA
	{
		public uint dwFileAttributes;
		public ulong ftCreationTime;
		public ulong ftLastAccessTime;
		public ulong ftLastWriteTime;
		public uint nFileSizeHigh;
		public uint nFileSizeLow;
		public uint dwReserved0;
		public uint dwReserved1;
		public fixed byte cFileName[260];
		public fixed byte cAlternateFileName[14];
	}
}

namespace VulcanVOWin32APILibrary
{
	public static unsafe partial class Functions
	{
		[ThreadStatic]
		internal static uint nLastError;
		[ThreadStatic]
		internal static int nLastWsaError;

		/// <summary>The error of the last call of this thread that failed.</summary>
		public static uint GetLastError()
		{
			return nLastError;
		}

		public static int WSAGetLastError()
		{
			return nLastWsaError;
		}

		public static void* InternetConnect(void* hSession, __Psz pszServer, ushort nPort, __Psz pszUser, __Psz pszPassword, uint dwService, uint dwFlags, uint dwContext)
		{
			throw new NotImplementedException("InternetConnect: the FTP functions are not wired yet");
		}

		public static void* FtpFindFirstFile(void* hConnect, __Psz pszSearchFile, Vulcan.VO._WINWIN32_FIND_DATA* pFindData, uint dwFlags, uint dwContext)
		{
			throw new NotImplementedException("FtpFindFirstFile: the FTP functions are not wired yet");
		}

		public static bool InternetCloseHandle(void* hInternet)
		{
			throw new NotImplementedException("InternetCloseHandle: the FTP functions are not wired yet");
		}
	}
}
