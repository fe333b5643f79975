// Stand-in for the WinInet (Windows Internet) FTP functions of the Win32 API library, over FtpClient.
// A handle is a number in a table (session, FTP connection, find, open remote file), never a pointer;
// closing a handle closes the handles opened under it. The last error, socket error and server reply
// are kept per thread, as WinInet keeps them, and each step's INTERNET_STATUS_* code goes to the
// status callback of the session, with the context the handle was opened with.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Vulcan;
using RT = QuasaTecFuncs.Functions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("VulcanVOInternetClasses")]

namespace Vulcan.VO
{
	public struct _winFILETIME
	{
		public uint dwLowDateTime;
		public uint dwHighDateTime;
	}

	/// <summary>WIN32_FIND_DATAA.</summary>
	public unsafe struct _WINWIN32_FIND_DATA
	{
		public uint dwFileAttributes;
		public _winFILETIME ftCreationTime;
		public _winFILETIME ftLastAccessTime;
		public _winFILETIME ftLastWriteTime;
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
	/// <summary>What a WinInet handle stands for.</summary>
	internal sealed class InternetHandle
	{
		internal InternetHandle Parent;
		internal uint Context;
		/// <summary>(handle, context, status), set on the session and passed down.</summary>
		internal Action<IntPtr, uint, uint> Callback;
		internal FtpClient Ftp;
		internal List<FtpEntry> Found;
		internal int Next;
		internal Stream File;
	}

	public static unsafe partial class Functions
	{
		private const uint ERROR_INVALID_HANDLE = 6;
		private const uint ERROR_NO_MORE_FILES = 18;
		private const uint ERROR_INVALID_PARAMETER = 87;
		private const uint INTERNET_STATUS_SENDING_REQUEST = 30, INTERNET_STATUS_REQUEST_SENT = 31;
		private const uint INTERNET_STATUS_RECEIVING_RESPONSE = 40, INTERNET_STATUS_RESPONSE_RECEIVED = 41;
		private const uint INTERNET_STATUS_HANDLE_CREATED = 60, INTERNET_STATUS_HANDLE_CLOSING = 70;

		private static readonly Dictionary<IntPtr, InternetHandle> aHandles = new Dictionary<IntPtr, InternetHandle>();
		private static long nLastHandle = 0xFFC;
		[ThreadStatic]
		internal static uint nLastError;
		[ThreadStatic]
		internal static int nLastWsaError;
		[ThreadStatic]
		private static string cLastResponse;
		[ThreadStatic]
		private static uint nLastReplyCode;

		/// <summary>The error of the last call of this thread that failed.</summary>
		public static uint GetLastError()
		{
			return nLastError;
		}

		public static int WSAGetLastError()
		{
			return nLastWsaError;
		}

		/// <summary>The server's last reply on this thread.</summary>
		internal static string __LastResponse
		{
			get { return cLastResponse ?? ""; }
		}

		/// <summary>InternetOpen with InternetSetStatusCallback: a session handle.</summary>
		internal static void* __InternetOpen(Action<IntPtr, uint, uint> bCallback)
		{
			nLastError = 0;
			return (void*)Add(new InternetHandle { Callback = bCallback });
		}

		/// <summary>FTP only: connects and logs in at once, passive with INTERNET_FLAG_PASSIVE; port 0 is 21.</summary>
		public static void* InternetConnect(void* hSession, __Psz pszServer, ushort nPort, __Psz pszUser, __Psz pszPassword, uint dwService, uint dwFlags, uint dwContext)
		{
			InternetHandle oSession = Get(hSession);
			if (oSession == null)
			{
				return null;
			}
			if (dwService != 1)
			{
				nLastError = ERROR_INVALID_PARAMETER;
				return null;
			}
			var oConnect = new InternetHandle { Parent = oSession, Context = dwContext, Callback = oSession.Callback, Ftp = new FtpClient { Passive = (dwFlags & 0x08000000) != 0 } };
			IntPtr h = Add(oConnect);
			oConnect.Ftp.Status = n => Status(h, oConnect, n);
			if (Done(oConnect.Ftp, oConnect.Ftp.Connect(RT.Psz2String(pszServer) ?? "", nPort == 0 ? 21 : nPort, RT.Psz2String(pszUser) ?? "", RT.Psz2String(pszPassword) ?? "")))
			{
				return (void*)h;
			}
			uint nError = nLastError;
			InternetCloseHandle((void*)h);
			nLastError = nError;
			return null;
		}

		/// <summary>LIST at once; an empty result is no handle with ERROR_NO_MORE_FILES.</summary>
		public static void* FtpFindFirstFile(void* hConnect, __Psz pszSearchFile, Vulcan.VO._WINWIN32_FIND_DATA* pFindData, uint dwFlags, uint dwContext)
		{
			InternetHandle oConnect = Get(hConnect);
			if (oConnect == null || oConnect.Ftp == null)
			{
				return null;
			}
			List<FtpEntry> aFound = oConnect.Ftp.List(RT.Psz2String(pszSearchFile) ?? "");
			if (!Done(oConnect.Ftp, aFound != null))
			{
				return null;
			}
			if (aFound.Count == 0)
			{
				nLastError = ERROR_NO_MORE_FILES;
				return null;
			}
			Fill(pFindData, aFound[0]);
			return (void*)Add(new InternetHandle { Parent = oConnect, Context = dwContext, Callback = oConnect.Callback, Ftp = oConnect.Ftp, Found = aFound, Next = 1 });
		}

		internal static bool InternetFindNextFile(void* hFind, Vulcan.VO._WINWIN32_FIND_DATA* pFindData)
		{
			InternetHandle oFind = Get(hFind);
			if (oFind == null || oFind.Found == null)
			{
				nLastError = ERROR_INVALID_HANDLE;
				return false;
			}
			if (oFind.Next >= oFind.Found.Count)
			{
				nLastError = ERROR_NO_MORE_FILES;
				return false;
			}
			Fill(pFindData, oFind.Found[oFind.Next++]);
			nLastError = 0;
			return true;
		}

		/// <summary>RETR (GENERIC_READ) or STOR (GENERIC_WRITE 0x40000000); FTP_TRANSFER_TYPE_ASCII (1) or binary.</summary>
		public static void* FtpOpenFile(void* hConnect, __Psz pszFileName, uint dwAccess, uint dwFlags, uint dwContext)
		{
			InternetHandle oConnect = Get(hConnect);
			if (oConnect == null || oConnect.Ftp == null)
			{
				return null;
			}
			string cFile = RT.Psz2String(pszFileName) ?? "";
			bool lBinary = (dwFlags & 3) != 1;
			Stream oFile = (dwAccess & 0x40000000) != 0 ? oConnect.Ftp.OpenWrite(cFile, lBinary) : oConnect.Ftp.OpenRead(cFile, lBinary);
			if (!Done(oConnect.Ftp, oFile != null))
			{
				return null;
			}
			return (void*)Add(new InternetHandle { Parent = oConnect, Context = dwContext, Callback = oConnect.Callback, Ftp = oConnect.Ftp, File = oFile });
		}

		/// <summary>Reads up to dwCount bytes of an open remote file; 0 read means its end.</summary>
		public static bool InternetReadFile(void* hFile, void* pBuffer, uint dwCount, uint* pdwRead)
		{
			*pdwRead = 0;
			return Transfer(hFile, INTERNET_STATUS_RECEIVING_RESPONSE, INTERNET_STATUS_RESPONSE_RECEIVED, o =>
			{
				byte[] aBytes = new byte[dwCount];
				int n = o.Read(aBytes, 0, aBytes.Length);
				Marshal.Copy(aBytes, 0, (IntPtr)pBuffer, n);
				*pdwRead = (uint)n;
			});
		}

		public static bool InternetWriteFile(void* hFile, void* pBuffer, uint dwCount, uint* pdwWritten)
		{
			*pdwWritten = 0;
			return Transfer(hFile, INTERNET_STATUS_SENDING_REQUEST, INTERNET_STATUS_REQUEST_SENT, o =>
			{
				byte[] aBytes = new byte[dwCount];
				Marshal.Copy((IntPtr)pBuffer, aBytes, 0, aBytes.Length);
				o.Write(aBytes, 0, aBytes.Length);
				*pdwWritten = dwCount;
			});
		}

		/// <summary>
		/// Closes the handle and those opened under it: a connection says QUIT, an open remote file
		/// ends its transfer (false when the server refuses it).
		/// </summary>
		public static bool InternetCloseHandle(void* hInternet)
		{
			InternetHandle oHandle = Get(hInternet);
			if (oHandle == null)
			{
				return false;
			}
			List<IntPtr> aChildren;
			lock (aHandles)
			{
				aChildren = new List<IntPtr>();
				foreach (KeyValuePair<IntPtr, InternetHandle> e in aHandles)
				{
					if (e.Value.Parent == oHandle)
					{
						aChildren.Add(e.Key);
					}
				}
			}
			foreach (IntPtr h in aChildren)
			{
				InternetCloseHandle((void*)h);
			}
			Status((IntPtr)hInternet, oHandle, INTERNET_STATUS_HANDLE_CLOSING);
			lock (aHandles)
			{
				aHandles.Remove((IntPtr)hInternet);
			}
			nLastError = 0;
			if (oHandle.File != null)
			{
				oHandle.File.Dispose();
				return Done(oHandle.Ftp, oHandle.Ftp.EndTransfer());
			}
			if (oHandle.Found == null && oHandle.Ftp != null)
			{
				oHandle.Ftp.Close();
			}
			return true;
		}

		/// <summary>
		/// The server's last reply on this thread and its code. The text is cut to fit the buffer
		/// with its zero, and *lpdwBufferLength comes back as the bytes written without the zero.
		/// </summary>
		public static bool InternetGetLastResponseInfo(uint* lpdwError, void* lpszBuffer, uint* lpdwBufferLength)
		{
			byte[] aBytes = System.Text.Encoding.GetEncoding((int)Vulcan.Runtime.State.WinCodePage).GetBytes(__LastResponse);
			uint n = *lpdwBufferLength == 0 ? 0 : Math.Min((uint)aBytes.Length, *lpdwBufferLength - 1);
			if (lpszBuffer != null && *lpdwBufferLength != 0)
			{
				Marshal.Copy(aBytes, 0, (IntPtr)lpszBuffer, (int)n);
				((byte*)lpszBuffer)[n] = 0;
			}
			*lpdwError = nLastReplyCode;
			*lpdwBufferLength = n;
			return true;
		}

		/// <summary>
		/// Runs one command of the internet classes on the connection and keeps its errors; with no
		/// context (as a call of WinInet given none) it reports no status.
		/// </summary>
		internal static bool __FtpCall(void* hConnect, bool lContext, Func<FtpClient, bool> bCall)
		{
			InternetHandle oConnect = Get(hConnect);
			if (oConnect == null || oConnect.Ftp == null)
			{
				return false;
			}
			Action<uint> bStatus = oConnect.Ftp.Status;
			oConnect.Ftp.Status = lContext ? bStatus : null;
			try
			{
				return Done(oConnect.Ftp, bCall(oConnect.Ftp));
			}
			finally
			{
				oConnect.Ftp.Status = bStatus;
			}
		}

		private static bool Transfer(void* hFile, uint nBefore, uint nAfter, Action<Stream> bMove)
		{
			InternetHandle oFile = Get(hFile);
			if (oFile == null || oFile.File == null)
			{
				nLastError = ERROR_INVALID_HANDLE;
				return false;
			}
			try
			{
				Status((IntPtr)hFile, oFile, nBefore);
				bMove(oFile.File);
				Status((IntPtr)hFile, oFile, nAfter);
				nLastError = 0;
				return true;
			}
			catch (IOException e)
			{
				SocketException oSocket = e.InnerException as SocketException;
				bool lTimeout = oSocket != null && (oSocket.SocketErrorCode == SocketError.TimedOut || oSocket.SocketErrorCode == SocketError.WouldBlock);
				nLastWsaError = oSocket == null ? 0 : lTimeout ? (int)SocketError.TimedOut : (int)oSocket.SocketErrorCode;
				nLastError = lTimeout ? FtpClient.ERROR_INTERNET_TIMEOUT : FtpClient.ERROR_INTERNET_CONNECTION_ABORTED;
				return false;
			}
		}

		// Keeps the client's error, socket error and last reply as this thread's.
		private static bool Done(FtpClient oFtp, bool lOk)
		{
			nLastError = lOk ? 0 : oFtp.Error;
			nLastWsaError = lOk ? 0 : oFtp.WsaError;
			cLastResponse = oFtp.Response;
			nLastReplyCode = (uint)oFtp.ReplyCode;
			return lOk;
		}

		private static void Fill(Vulcan.VO._WINWIN32_FIND_DATA* p, FtpEntry oEntry)
		{
			*p = default(Vulcan.VO._WINWIN32_FIND_DATA);
			p->dwFileAttributes = oEntry.IsDirectory ? 0x10u : 0x80u;
			p->nFileSizeHigh = (uint)(oEntry.Size >> 32);
			p->nFileSizeLow = (uint)oEntry.Size;
			// The time the server shows, taken as it is (no zone).
			long nTime = DateTime.SpecifyKind(oEntry.Time, DateTimeKind.Utc).ToFileTimeUtc();
			p->ftLastWriteTime = new Vulcan.VO._winFILETIME { dwLowDateTime = (uint)nTime, dwHighDateTime = (uint)(nTime >> 32) };
			p->ftCreationTime = p->ftLastAccessTime = p->ftLastWriteTime;
			RT.MemCopyString(p->cFileName, oEntry.Name, 259);
		}

		private static InternetHandle Get(void* h)
		{
			InternetHandle oHandle;
			lock (aHandles)
			{
				aHandles.TryGetValue((IntPtr)h, out oHandle);
			}
			if (oHandle == null)
			{
				nLastError = ERROR_INVALID_HANDLE;
			}
			return oHandle;
		}

		private static IntPtr Add(InternetHandle oHandle)
		{
			IntPtr h;
			lock (aHandles)
			{
				h = (IntPtr)(nLastHandle += 4);
				aHandles[h] = oHandle;
			}
			Status(h, oHandle, INTERNET_STATUS_HANDLE_CREATED);
			return h;
		}

		// As in WinInet, only a handle with a context reports its status.
		private static void Status(IntPtr h, InternetHandle oHandle, uint nStatus)
		{
			if (oHandle.Callback != null && oHandle.Context != 0)
			{
				oHandle.Callback(h, oHandle.Context, nStatus);
			}
		}
	}
}
