/*
 * Wraps the CFtp base class in an FTP client that lists remote folders and reports each WinInet
 * status step to an owner object. The owner, passed first to the constructor, receives a status
 * text in its FTPStatus variable from InternetStatus. The connect methods also call InternetStatus
 * directly when they fail. ConnectRemoteEx and ConnectRemoteX both leave a nonzero error code
 * behind when no connection handle results. Directory returns an empty array until hConnect is
 * set, so a connect call must come first. The Passive setting affects only ConnectRemoteEx.
 */
#pragma warning disable RCS1036, IDE1006, RCS1110
using System.Collections.Generic;
using System;
using Vulcan;
using Vulcan.VO;
using FTP_Explorer.Exe;
using static Vulcan.VO.Globals;
using static FTP_Explorer.Exe.Functions;

public class FTPEx : CFtp
{
	#region Methods
	/// <summary>
	/// Receives the status texts; null when the constructor gets no arguments.
	/// </summary>
	protected object oOwner;
	protected bool lWindows;
	/// <summary>
	/// Holds the last reply fetched by GetRemoteStatus.
	/// </summary>
	protected string cStatus;
	/// <summary>
	/// Changed only through the Passive property.
	/// </summary>
	protected bool lPassive;
	// FTPEx(oOwner, cCaption, nPort): the owner is told the status of each step.
	public FTPEx(params __Usual[] a) : base(a.Length > 1 ? a[1] : __Usual.NIL, a.Length > 2 ? a[2] : __Usual.NIL)
	{
		// Caption and port go to the base class; the owner is stored as a plain object, or null if
		// it is missing.
		this.oOwner = a.Length > 0 ? __Usual.ToObject(a[0]) : null;
	}
	public virtual __Usual Passive
	{
	get
	{
		return lPassive;
	}
	set
	{
		var uValue = value;
		// Values that are not logical are ignored, so assigning NIL or a number keeps the previous
		// setting.
		if (uValue.IsLogic)
		{
			this.lPassive = (bool)uValue;
		}
	}
	}
	public virtual unsafe __Usual ConnectRemoteEx(params __Usual[] a)
	{	__Usual cIP = a.Length > 0 ? a[0] :	__Usual.NIL, cID = a.Length > 1 ? a[1] :
	__Usual.NIL, cPw = a.Length > 2 ? a[2] :	__Usual.NIL;
		// A missing user name or password becomes an empty string before it is stored and passed
		// on.
		QuasaTecFuncs.Functions.Default(ref cID, "");
		QuasaTecFuncs.Functions.Default(ref cPw, "");
		this.PassWord = cPw;
		this.UserName = cID;
		// The fourth argument is the inverse of Passive: true when Passive is false, false when it
		// is true.
		__Usual ret = base.ConnectRemote(cIP, cID, cPw, lPassive ? false : true, __GetStatusContext());
		if ((IntPtr)hConnect == IntPtr.Zero)
		{
			// Pushes the connection-closed text to the owner, so its status does not stay at an
			// earlier step after a failed connect.
			InternetStatus(__GetStatusContext(), INTERNET_STATUS_CONNECTION_CLOSED, IntPtr.Zero, 0);
			this.Error = VulcanVOWin32APILibrary.Functions.GetLastError();
			// Error is forced to 12007 when WinInet's error is zero, so a failed connect never
			// leaves Error at 0.
			if (__Usual.__InexactEquals(this.Error, 0))
			{
				this.Error = 12007;
			}
		}
		return ret;
	}
	public virtual unsafe __Usual ConnectRemoteX(params __Usual[] a)
	{
		__Usual cIP = a.Length >= 1 ? a[0] : __Usual.NIL;
		__Usual nService = a.Length >= 2 ? a[1] : __Usual.NIL;
		__Usual nFlags = a.Length >= 3 ? a[2] : __Usual.NIL;
		__Usual nContext = a.Length >= 4 ? a[3] : __Usual.NIL;
		var pszList = new List<IntPtr>();
		try
		{
			// Only a string replaces RemoteHost; otherwise the host already set is used.
			if (QuasaTecFuncs.Functions.IsString(cIP))
			{
				this.RemoteHost = cIP;
			}
			bool lOk;
			// A session is opened only when none exists, using the stored proxy settings.
			if ((IntPtr)hSession == IntPtr.Zero)
			{
				lOk = (bool)this.Open(__Usual.NIL, cProxy, cProxyBypass);
			}
			else
			{
				lOk = true;
			}
			// An existing connection is kept as it is, and the method then returns true without
			// connecting again.
			if (lOk && (IntPtr)hConnect == IntPtr.Zero)
			{
				this.__SetStatusObject();
				// Port 0 is passed unless the port is fixed.
				ushort nPortNumber = lFixPortNumber ? nPort : (ushort)0;
				// Each converted string is recorded in pszList and released in the finally block,
				// on a normal return as well as on an exception.
				hConnect = VulcanVOWin32APILibrary.Functions.InternetConnect(hSession,
					new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cHostAddress, pszList)), nPortNumber,
					new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cUserName, pszList)),
					new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cPassWord, pszList)),
					(uint)nService, (uint)nFlags, (uint)nContext);
				if ((IntPtr)hConnect == IntPtr.Zero)
				{
					// On failure, the server's last response text (up to 512 bytes) is shown in an
					// error box, and the buffer is freed before the error code is read.
					void* pBuffer = QuasaTecFuncs.Functions.MemAlloc(512u);
					uint nResponseError;
					uint nBufferLength = 512u;
					InternetGetLastResponseInfo(&nResponseError, pBuffer, &nBufferLength);
					ErrBox(null, QuasaTecFuncs.Functions.Mem2String(pBuffer, nBufferLength));
					QuasaTecFuncs.Functions.MemFree(pBuffer);
					lOk = false;
					// The code comes from WSAGetLastError here rather than GetLastError, with the
					// same 12007 fallback as ConnectRemoteEx.
					nError = (uint)VulcanVOWin32APILibrary.Functions.WSAGetLastError();
					if (nError == 0u)
					{
						nError = 12007u;
					}
				}
				else
				{
					this.__SetStatus((__Usual)hConnect);
				}
				// The status object registered before the connect is removed afterwards, whether
				// or not the connect succeeded.
				this.__DelStatusObject();
			}
			QuasaTecFuncs.Functions._DebOut32(new __Psz(Vulcan.Internal.CompilerServices.String2Psz("  --> CSession:ConnectRemote() - END", pszList)));
			return lOk;
		}
		finally
		{
			Vulcan.Internal.CompilerServices.String2PszRelease(pszList);
		}
	}
	public override __Usual Directory(params __Usual[] a)
{
	__Usual cFile = a.Length >= 1 ? a[0] : __Usual.NIL;
	__Usual nFlags = a.Length >= 2 ? a[1] : __Usual.NIL;
	// Called without arguments, the method lists every entry matching *.* with the default flag
	// value shown.
	QuasaTecFuncs.Functions.Default(ref cFile, "*.*");
	QuasaTecFuncs.Functions.Default(ref nFlags, 0x80000800u);
	unsafe
	{
		// The result holds one entry per file, each built by __wGetFileData. It is empty when
		// there is no connection or the first lookup fails.
		var aRet = new __Array(new __Usual[0]{});
	if ((IntPtr)hConnect == IntPtr.Zero)
{
		return aRet;
	}
		// One find-data buffer is reused for every entry and freed once at the end.
		var pWFD = (_WINWIN32_FIND_DATA*)QuasaTecFuncs.Functions.MemAlloc((uint)sizeof(_WINWIN32_FIND_DATA));
		void* hFind;
		__Array aFileData;
	uint ctx = (uint) __GetStatusContext();
	hFind = wIFXFtpFindFirstFile(hConnect, (__Psz)cFile, pWFD, (uint)nFlags, ctx);
	// When the first lookup fails, no handle is registered, so nothing needs closing or
	// deregistering.
	if ((IntPtr)hFind == IntPtr.Zero)
{
		this.Error = VulcanVOWin32APILibrary.Functions.GetLastError();
		// An empty folder ends the listing at once with error 18, which is no failure either.
		if ((this.Error == 18))
		{
			this.Error = 0;
		}
	}
	else
{
		__SetStatus((__Usual)hFind);
		// The loop ends only when the first failed FindNextFile sets hFind to null, after closing
		// and deregistering the handle. Any error other than 18 stays in Error, yet the entries
		// read so far are still returned.
		while ((IntPtr)hFind != IntPtr.Zero)
{
			aFileData = __wGetFileData(pWFD);
			QuasaTecFuncs.Functions.AAdd(aRet, aFileData);
			if (!VulcanVOInternetClasses.Functions.IFXInternetFindNextFile(hFind, pWFD))
{
				this.Error = VulcanVOWin32APILibrary.Functions.GetLastError();
				if ((this.Error == 18))
				{
						//--> no more files
					this.Error = 0;
				}
				VulcanVOWin32APILibrary.Functions.InternetCloseHandle(hFind);
				__DelStatus((__Usual)hFind);
				hFind = null;
			}
		}
	}
	QuasaTecFuncs.Functions.MemFree(pWFD);
	return aRet;
	}
}
	public virtual __Usual GetRemoteStatus(params __Usual[] a)
	{
		// Sends the rstatus command; the reply is kept in cStatus as well as returned.
		this.cStatus = (string)this.FtpCommand("rstatus", 1);
		return this.cStatus;
	}
public override unsafe __Usual InternetStatus(params __Usual[] a)
{
	__Usual nContext = a.Length >= 1 ? a[0] : default;
	__Usual nStatus = a.Length >= 2 ? a[1] : default;
	__Usual pStatusInfo = a.Length >= 3 ? a[2] : default;
	__Usual nStatusLength = a.Length >= 4 ? a[3] : default;
	string cFTPStatus = "";
// Each WinInet status code maps to a resource string number with a German text passed alongside.
// Any code not listed gets the unknown-status text.
if (nStatus == INTERNET_STATUS_RESOLVING_NAME)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Namen auflösen...", 1052, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_NAME_RESOLVED)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Name aufgelöst", 1051, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_CONNECTING_TO_SERVER)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Verbinde mit dem Server ...", 1036, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_CONNECTED_TO_SERVER)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Verbunden mit dem Server", 1061, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_SENDING_REQUEST)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Schicke Anforderung...", 1055, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_REQUEST_SENT)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Anforderung geschickt", 1041, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_RECEIVING_RESPONSE)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Empfangen der Antwort...", 1046, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_RESPONSE_RECEIVED)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Antwort empfangen", 1042, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_CTL_RESPONSE_RECEIVED)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("CTL Antwort empfangen", 1044, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_PREFETCH)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Prefetch", 1054, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_CLOSING_CONNECTION)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Schließen der Verbindung...", 1056, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_CONNECTION_CLOSED)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Verbindung geschlossen", 1060, nPLangHandle);
}
else
{
	if (nStatus == INTERNET_STATUS_HANDLE_CREATED)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Handle erstellt", 1048, nPLangHandle);
	// Handle creation returns before the owner is updated, so this step never reaches the owner.
	return __Usual.Nil;
}
else
{
if (nStatus == INTERNET_STATUS_HANDLE_CLOSING)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Schließen des Handles...", 1057, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_REQUEST_COMPLETE)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Anforderung abgeschlossen", 1040, nPLangHandle);
}
else
{
if (nStatus == INTERNET_STATUS_REDIRECT)
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Umgeleitet", 1058, nPLangHandle);
}
else
{
	cFTPStatus = QuasaTecFuncs.Functions.LoadResString("Unbekannter FTP-Status", 1059, nPLangHandle);
}}}}}}}}}}}}}}}}
// After the owner's FTPStatus variable is set, ogApp.Exec(1) is called on every status update
// except handle creation.
QuasaTecFuncs.Functions.IVarPut(oOwner, "FTPStatus", cFTPStatus);
ogApp.Exec(1);
return __Usual.Nil;
}
	#endregion
}
