// Stand-in for the internet classes (CSession, CFtp, CHttp) and their functions class: for now
// only the members the FTP program (FTPEx, HttpEx, FTPWindow) needs to compile, with the state
// they keep; the calls that reach a server say so when they run, until the remote pane is wired
// over FtpClient in a later step.
using System;
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;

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

		/// <summary>CSession(cCaption, nPort): a port given is the one used for every connection.</summary>
		public CSession(params __Usual[] a)
		{
			cCaption = a != null && a.Length > 0 && RT.IsString(a[0]) ? (string)a[0] : "";
			lFixPortNumber = a != null && a.Length > 1 && RT.IsNumeric(a[1]);
			nPort = lFixPortNumber ? (ushort)a[1] : (ushort)0;
		}

		public virtual __Usual UserName { get { return cUserName; } set { cUserName = RT.AsString(value); } }
		public virtual __Usual PassWord { get { return cPassWord; } set { cPassWord = RT.AsString(value); } }
		public virtual __Usual RemoteHost { get { return cHostAddress; } set { cHostAddress = RT.AsString(value); } }
		public virtual __Usual Proxy { get { return cProxy; } set { cProxy = RT.AsString(value); } }
		public virtual __Usual Error { get { return nError; } set { nError = (uint)value; } }
		public virtual __Usual Connected { get { return hConnect != null; } }

		public virtual __Usual ErrorMsg
		{
			get { return nError == 0 ? "" : new System.ComponentModel.Win32Exception((int)nError).Message; }
		}

		protected static Exception __NotWired(string cMember)
		{
			return new NotImplementedException("CFtp:" + cMember + ": the remote pane is not wired yet");
		}

		public virtual __Usual Open(params __Usual[] a) { throw __NotWired("Open"); }
		public virtual __Usual ConnectRemote(params __Usual[] a) { throw __NotWired("ConnectRemote"); }
		public virtual __Usual CloseRemote(params __Usual[] a) { throw __NotWired("CloseRemote"); }
		public virtual __Usual InternetStatus(params __Usual[] a) { return default(__Usual); }
		public virtual uint __GetStatusContext() { return (uint)GetHashCode(); }
		public virtual void __SetStatusObject() { }
		public virtual void __DelStatusObject() { }
		public virtual void __SetStatus(__Usual hHandle) { }
		public virtual void __DelStatus(__Usual hHandle) { }
		public virtual __Array __wGetFileData(_WINWIN32_FIND_DATA* pData) { throw __NotWired("__wGetFileData"); }
	}

	public unsafe class CFtp : CSession
	{
		public CFtp(params __Usual[] a) : base(a)
		{
		}

		public virtual __Usual Directory(params __Usual[] a) { throw __NotWired("Directory"); }
		public virtual __Usual SetCurDir(params __Usual[] a) { throw __NotWired("SetCurDir"); }
		public virtual __Usual GetCurDir(params __Usual[] a) { throw __NotWired("GetCurDir"); }
		public virtual __Usual CreateDir(params __Usual[] a) { throw __NotWired("CreateDir"); }
		public virtual __Usual RemoveDir(params __Usual[] a) { throw __NotWired("RemoveDir"); }
		public virtual __Usual DeleteFile(params __Usual[] a) { throw __NotWired("DeleteFile"); }
		public virtual __Usual FtpCommand(params __Usual[] a) { throw __NotWired("FtpCommand"); }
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
			throw new NotImplementedException("InternetFindNextFile: the FTP functions are not wired yet");
		}

		public static int WSAGetLastError()
		{
			return VulcanVOWin32APILibrary.Functions.WSAGetLastError();
		}
	}
}
