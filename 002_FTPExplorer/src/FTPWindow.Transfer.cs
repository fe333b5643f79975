using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;

/// <summary>
/// The transfer of one file between the local folder and the server's current folder, which
/// FtpGetFile and FtpPutFile call for each selected file: binary, in blocks through the WinInet
/// file functions on the FTP object's connection, the progress bar showing the part of nSize
/// done. A failure is left in the FTP object's Error, which RaiseFTPError then shows.
/// </summary>
public partial class FTPWindow
{
	private const uint nBlockSize = 8192;

	[ClipperCallingConvention(new string[] { "cRemote", "nSize" })]
	public virtual __Usual GetLowLevel(params __Usual[] args)
	{
		return __Transfer(false, (string)args[0], (long)args[1]);
	}

	[ClipperCallingConvention(new string[] { "cLocal", "nSize" })]
	public virtual __Usual PutLowLevel(params __Usual[] args)
	{
		return __Transfer(true, (string)args[0], (long)args[1]);
	}

	private unsafe bool __Transfer(bool lPut, string cName, long nSize)
	{
		string cLocal = _cLocalDir + cPathSep + cName;
		void* hLocal = lPut ? RT.FOpen2(cLocal, 0) : null;
		uint nError = hLocal == (void*)-1 ? RT.FError() : 0;
		void* hFile = null;
		if (nError == 0)
		{
			__Psz pszName = new __Psz(cName);
			// GENERIC_WRITE or GENERIC_READ, FTP_TRANSFER_TYPE_BINARY
			hFile = Win32.FtpOpenFile((void*)RT.IVarGet(_oFTP, "ConnectHandle"), pszName, lPut ? 0x40000000u : 0x80000000u, 2u,
				(uint)RT.__InternalSend(_oFTP, "__GetStatusContext", new __Usual[0]));
			pszName.Free();
			nError = hFile == null ? Win32.GetLastError() : 0;
		}
		if (nError == 0 && !lPut)
		{
			hLocal = RT.FCreate(cLocal);
			nError = hLocal == (void*)-1 ? RT.FError() : 0;
		}

		void* pBuffer = RT.MemAlloc(nBlockSize);
		long nDone = 0;
		uint nCount = 0;
		oDCFTPBar.Value = 0;
		while (nError == 0)
		{
			if (lPut)
			{
				nCount = RT.FRead3(hLocal, pBuffer, nBlockSize);
				uint nWritten;
				if (nCount != 0 && !Win32.InternetWriteFile(hFile, pBuffer, nCount, &nWritten))
				{
					nError = Win32.GetLastError();
				}
			}
			else if (!Win32.InternetReadFile(hFile, pBuffer, nBlockSize, &nCount))
			{
				nError = Win32.GetLastError();
			}
			else if (nCount != 0 && RT.FWrite3(hLocal, pBuffer, nCount) != nCount)
			{
				nError = RT.FError();
			}
			if (nError != 0 || nCount == 0)
			{
				break;
			}
			nDone += nCount;
			// The part done in percent, the whole bar for a file listed with no size.
			oDCFTPBar.Value = nSize > 0 ? (int)(System.Math.Min(nDone, nSize) * 100 / nSize) : 100;
		}
		RT.MemFree(pBuffer);

		// Closing the remote file ends the transfer; the server's answer to it counts too.
		if (hFile != null && !Win32.InternetCloseHandle(hFile) && nError == 0)
		{
			nError = Win32.GetLastError();
		}
		if (hLocal != null && hLocal != (void*)-1)
		{
			RT.FClose(hLocal);
		}
		RT.IVarPut(_oFTP, "Error", nError);
		return nError == 0;
	}
}
