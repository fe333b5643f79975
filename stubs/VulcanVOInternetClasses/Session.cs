// Stand-in for the internet classes (CSession, CFtp, CHttp) and their functions class: the members
// the FTP program (FTPEx, HttpEx, FTPWindow) calls, over the WinInet functions of the Win32 API
// library stand-in. Each call leaves its WinInet error in Error (0 when it worked); the status of
// the object's handles comes to its InternetStatus method.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using Vulcan;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
	public static class Globals
	{
		public const uint INTERNET_STATUS_RESOLVING_NAME = 10;
		public const uint INTERNET_STATUS_NAME_RESOLVED = 11;
		public const uint INTERNET_STATUS_CONNECTING_TO_SERVER = 20;
		public const uint INTERNET_STATUS_CONNECTED_TO_SERVER = 21;
		public const uint INTERNET_STATUS_SENDING_REQUEST = 30;
		public const uint INTERNET_STATUS_REQUEST_SENT = 31;
		public const uint INTERNET_STATUS_RECEIVING_RESPONSE = 40;
		public const uint INTERNET_STATUS_RESPONSE_RECEIVED = 41;
		public const uint INTERNET_STATUS_CTL_RESPONSE_RECEIVED = 42;
		public const uint INTERNET_STATUS_PREFETCH = 43;
		public const uint INTERNET_STATUS_CLOSING_CONNECTION = 50;
		public const uint INTERNET_STATUS_CONNECTION_CLOSED = 51;
		public const uint INTERNET_STATUS_HANDLE_CREATED = 60;
		public const uint INTERNET_STATUS_HANDLE_CLOSING = 70;
		public const uint INTERNET_STATUS_REQUEST_COMPLETE = 100;
		public const uint INTERNET_STATUS_REDIRECT = 110;
	}

	public unsafe class CSession : VObject
	{
		protected void* hSession;
		protected void* hConnect;
		protected string cProxy = "";
		protected string cProxyBypass = "";
		protected string cHostAddress = "";
		protected string cUserName = "";
		protected string cPassWord = "";
		protected string cCaption = "";
		protected bool lFixPortNumber;
		protected ushort nPort;
		protected uint nError;

		// The objects that get the status of their handles, by their context.
		private static readonly Dictionary<uint, CSession> aStatusObjects = new Dictionary<uint, CSession>();
		private static uint nLastContext;
		private readonly uint nContext;
		private readonly List<IntPtr> aHandles = new List<IntPtr>();

		/// <summary>CSession(cCaption, nPort): a port given is the one used for every connection.</summary>
		public CSession(params __Usual[] a)
		{
			cCaption = a != null && a.Length > 0 && RT.IsString(a[0]) ? (string)a[0] : "";
			lFixPortNumber = a != null && a.Length > 1 && RT.IsNumeric(a[1]);
			nPort = lFixPortNumber ? (ushort)a[1] : (ushort)0;
			lock (aStatusObjects)
			{
				nContext = ++nLastContext;
			}
		}

		public virtual __Usual UserName { get { return cUserName; } set { cUserName = RT.AsString(value); } }
		public virtual __Usual PassWord { get { return cPassWord; } set { cPassWord = RT.AsString(value); } }
		public virtual __Usual RemoteHost { get { return cHostAddress; } set { cHostAddress = RT.AsString(value); } }
		public virtual __Usual Proxy { get { return cProxy; } set { cProxy = RT.AsString(value); } }
		public virtual __Usual Error { get { return nError; } set { nError = (uint)value; } }
		public virtual __Usual Connected { get { return hConnect != null; } }
		/// <summary>The connection's handle, for the WinInet file functions.</summary>
		public virtual __Usual ConnectHandle { get { return (IntPtr)hConnect; } }

		/// <summary>The text of Error, with the server's reply or the socket's error where they tell more.</summary>
		public virtual __Usual ErrorMsg
		{
			get
			{
				string cText;
				switch (nError)
				{
					case 0: return "";
					case 12002: cText = "The operation timed out"; break;
					case 12003: return "The server returned an error:\r\n" + Win32.__LastResponse;
					case 12007: cText = "The server name could not be resolved"; break;
					case 12015: return "The login was refused:\r\n" + Win32.__LastResponse;
					case 12029: cText = "A connection with the server could not be established"; break;
					case 12030: cText = "The connection with the server was ended"; break;
					case 12110: cText = "A transfer is already in progress on this connection"; break;
					default: return new Win32Exception((int)nError).Message;
				}
				int nSocketError = Win32.WSAGetLastError();
				return nSocketError == 0 ? cText : cText + ":\r\n" + new SocketException(nSocketError).Message;
			}
		}

		/// <summary>Open(uAgent, cProxy, cProxyBypass): the session (a proxy is kept, not used).</summary>
		public virtual __Usual Open(params __Usual[] a)
		{
			if (a.Length > 1 && RT.IsString(a[1]))
			{
				cProxy = (string)a[1];
			}
			if (a.Length > 2 && RT.IsString(a[2]))
			{
				cProxyBypass = (string)a[2];
			}
			hSession = Win32.__InternetOpen(StatusCallback);
			return SetError(hSession != null);
		}

		/// <summary>ConnectRemote(cIP, cID, cPw, lActive, nContext): connects and logs in; passive unless lActive.</summary>
		public virtual __Usual ConnectRemote(params __Usual[] a)
		{
			if (a.Length > 0 && RT.IsString(a[0]))
			{
				cHostAddress = (string)a[0];
			}
			if (a.Length > 1 && RT.IsString(a[1]))
			{
				cUserName = (string)a[1];
			}
			if (a.Length > 2 && RT.IsString(a[2]))
			{
				cPassWord = (string)a[2];
			}
			bool lOk = hSession != null || (bool)Open();
			if (lOk && hConnect == null)
			{
				uint nFlags = a.Length > 3 && RT.IsLogic(a[3]) && (bool)a[3] ? 0u : 0x08000000u;
				uint nUseContext = a.Length > 4 && RT.IsNumeric(a[4]) ? (uint)a[4] : nContext;
				__Psz pszHost = new __Psz(cHostAddress), pszUser = new __Psz(cUserName), pszPassWord = new __Psz(cPassWord);
				__SetStatusObject();
				hConnect = Win32.InternetConnect(hSession, pszHost, lFixPortNumber ? nPort : (ushort)0, pszUser, pszPassWord, 1u, nFlags, nUseContext);
				pszHost.Free();
				pszUser.Free();
				pszPassWord.Free();
				lOk = SetError(hConnect != null);
				if (lOk)
				{
					__SetStatus((IntPtr)hConnect);
				}
				__DelStatusObject();
			}
			return lOk;
		}

		/// <summary>Closes what is left open of this object, says QUIT and ends the session.</summary>
		public virtual __Usual CloseRemote(params __Usual[] a)
		{
			foreach (IntPtr h in aHandles.ToArray())
			{
				if (h != (IntPtr)hConnect)
				{
					Win32.InternetCloseHandle((void*)h);
					__DelStatus(h);
				}
			}
			if (hConnect != null)
			{
				Win32.InternetCloseHandle(hConnect);
				__DelStatus((IntPtr)hConnect);
				hConnect = null;
			}
			if (hSession != null)
			{
				Win32.InternetCloseHandle(hSession);
				hSession = null;
			}
			nError = 0;
			return true;
		}

		public virtual __Usual InternetStatus(params __Usual[] a)
		{
			return default(__Usual);
		}

		public virtual uint __GetStatusContext()
		{
			return nContext;
		}

		/// <summary>The status of a connection that has no handle yet comes to this object.</summary>
		public virtual void __SetStatusObject()
		{
			lock (aStatusObjects)
			{
				aStatusObjects[nContext] = this;
			}
		}

		public virtual void __DelStatusObject()
		{
			lock (aStatusObjects)
			{
				if (aHandles.Count == 0)
				{
					aStatusObjects.Remove(nContext);
				}
			}
		}

		/// <summary>A handle of this object: its status comes here, and CloseRemote closes it if it is left open.</summary>
		public virtual void __SetStatus(__Usual hHandle)
		{
			lock (aStatusObjects)
			{
				aHandles.Add((IntPtr)hHandle);
				aStatusObjects[nContext] = this;
			}
		}

		public virtual void __DelStatus(__Usual hHandle)
		{
			lock (aStatusObjects)
			{
				aHandles.Remove((IntPtr)hHandle);
			}
			__DelStatusObject();
		}

		/// <summary>A found file as the runtime's Directory() gives it: { cName, nSize, dDate, cTime, cAttr }.</summary>
		public virtual __Array __wGetFileData(_WINWIN32_FIND_DATA* pData)
		{
			DateTime dTime = DateTime.FromFileTimeUtc(((long)pData->ftLastWriteTime.dwHighDateTime << 32) | pData->ftLastWriteTime.dwLowDateTime);
			uint nAttr = pData->dwFileAttributes;
			string cAttr = ((nAttr & 0x10) != 0 ? "D" : "") + ((nAttr & 0x01) != 0 ? "R" : "") + ((nAttr & 0x02) != 0 ? "H" : "")
				+ ((nAttr & 0x04) != 0 ? "S" : "") + ((nAttr & 0x20) != 0 ? "A" : "");
			return new __Array(new __Usual[] { RT.Psz2String(new __Psz((IntPtr)pData->cFileName)), ((long)pData->nFileSizeHigh << 32) | pData->nFileSizeLow,
				new __VODate(dTime), RT.ConTime((uint)dTime.Hour, (uint)dTime.Minute, (uint)dTime.Second), cAttr });
		}

		protected bool SetError(bool lOk)
		{
			nError = lOk ? 0 : Win32.GetLastError();
			return lOk;
		}

		private static void StatusCallback(IntPtr hInternet, uint nStatusContext, uint nStatus)
		{
			CSession oObject;
			lock (aStatusObjects)
			{
				aStatusObjects.TryGetValue(nStatusContext, out oObject);
			}
			if (oObject != null)
			{
				oObject.InternetStatus(nStatusContext, nStatus, IntPtr.Zero, 0);
			}
		}
	}

	/// <summary>The FTP session; its listing, Directory, is the one of the class derived from it.</summary>
	public abstract unsafe class CFtp : CSession
	{
		public CFtp(params __Usual[] a) : base(a)
		{
		}

		public abstract __Usual Directory(params __Usual[] a);

		public virtual __Usual SetCurDir(params __Usual[] a)
		{
			string cDir = RT.AsString(a.Length > 0 ? a[0] : default(__Usual));
			return Call(f => f.SetCurrentDirectory(cDir));
		}

		/// <summary>The server's current folder, "" when it could not be had.</summary>
		public virtual __Usual GetCurDir(params __Usual[] a)
		{
			string cDir = null;
			return Call(f => (cDir = f.GetCurrentDirectory()) != null) ? cDir : "";
		}

		public virtual __Usual CreateDir(params __Usual[] a)
		{
			string cDir = RT.AsString(a.Length > 0 ? a[0] : default(__Usual));
			return Call(f => f.CreateDirectory(cDir));
		}

		public virtual __Usual RemoveDir(params __Usual[] a)
		{
			string cDir = RT.AsString(a.Length > 0 ? a[0] : default(__Usual));
			return Call(f => f.RemoveDirectory(cDir));
		}

		public virtual __Usual DeleteFile(params __Usual[] a)
		{
			string cFile = RT.AsString(a.Length > 0 ? a[0] : default(__Usual));
			return Call(f => f.DeleteFile(cFile));
		}

		/// <summary>
		/// FtpCommand(cCommand, nFlags): sends the command as it is and gives the server's reply. As
		/// WinInet's FtpCommand, which takes a context of its own, is given none, it reports no status.
		/// </summary>
		public virtual __Usual FtpCommand(params __Usual[] a)
		{
			string cCommand = RT.AsString(a.Length > 0 ? a[0] : default(__Usual));
			string cReply = "";
			Call(f =>
			{
				bool lOk = f.Command(cCommand);
				cReply = f.Response;
				return lOk;
			}, false);
			return cReply;
		}

		private bool Call(Func<VulcanVOWin32APILibrary.FtpClient, bool> bCall, bool lContext = true)
		{
			return SetError(Win32.__FtpCall(hConnect, lContext, bCall));
		}
	}

	public class CHttp : CSession
	{
		public CHttp(params __Usual[] a) : base(a)
		{
		}
	}
}

namespace VulcanVOInternetClasses
{
	public static unsafe class Functions
	{
		public static bool IFXInternetFindNextFile(void* hFind, Vulcan.VO._WINWIN32_FIND_DATA* pFindData)
		{
			return VulcanVOWin32APILibrary.Functions.InternetFindNextFile(hFind, pFindData);
		}
	}
}
