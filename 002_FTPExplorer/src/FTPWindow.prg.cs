/*
 * Runs a two-pane window that shows a local folder on one side and a remote server folder on the
 * other, and copies, deletes, creates and removes files and folders between them. The remote side
 * works through a late-bound FTP object held in _oFTP, and the _lConnected flag decides whether
 * remote lists are filled and remote commands run. The two fill methods rebuild each list from a
 * raw directory listing kept in _aLocal or _aRemote, and the selection and size helpers read those
 * arrays back. Connection settings are read from and written to an INI file in one section per
 * server, with the password encrypted for the current Windows user. Window sizing is handled
 * twice: WM_SIZING enforces a minimum size, and ResizeWindow lays every control out again from the
 * new size.
 */
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;
using Win32 = VulcanVOWin32APILibrary.Functions;
using FTP_Explorer;
#pragma warning disable RCS1138, RCS1163

public partial class FTPWindow : _FTPWindow
{
	/// <summary>
	/// Win32 WM_SIZING message and the WMSZ edge codes it passes in wParam, which Dispatch uses to
	/// tell which edge of the window is being dragged.
	/// </summary>
	private const int WM_SIZING = 532;
	private const uint WMSZ_RIGHT = 2;
	private const uint WMSZ_TOP = 3;
	private const uint WMSZ_TOPLEFT = 4;
	private const uint WMSZ_TOPRIGHT = 5;
	private const uint WMSZ_BOTTOMRIGHT = 8;

	/// <summary>
	/// Late-bound FTP session created by FTPConnect; every remote call goes through
	/// RT.__InternalSend or IVarGet on this object, so the method names are only checked at run
	/// time.
	/// </summary>
	protected object _oFTP = null;

	/// <summary>
	/// True only between a successful ConnectRemoteEx and FTPDisconnect; __FillFileBox and the Ftp*
	/// commands check it before touching _oFTP.
	/// </summary>
	protected bool _lConnected = false;

	/// <summary>
	/// Path of the INI file read by ReadSetup and SearchServer and written by SaveSetup and Close.
	/// </summary>
	protected string _cIni = "";

	/// <summary>
	/// Full local path, unshortened; the edit control shows a shortened copy, so paths are always
	/// built from this field and not from the control.
	/// </summary>
	protected string _cLocalDir = "";

	/// <summary>
	/// Full remote path as last reported by the server; the edit control holds a shortened copy.
	/// </summary>
	protected string _cCurDir = "";

	/// <summary>
	/// Raw remote listing from the last __FillFileBox, one row per entry with the name at index 0
	/// and the size at index 1; __GetSize looks file sizes up here.
	/// </summary>
	protected __Array _aRemote = null;

	/// <summary>
	/// Raw local listing from the last __FillLocalBox, laid out the same way as _aRemote.
	/// </summary>
	protected __Array _aLocal = null;

	/// <summary>
	/// Remote home folder detected at connect time; when set, double-clicking "[..]" there does
	/// nothing. FTPDisconnect clears it.
	/// </summary>
	protected string _cRootDir = "";

	/// <summary>
	/// Minimum window size that Dispatch enforces while the window is dragged; with null, WM_SIZING
	/// goes to the base class.
	/// </summary>
	protected Dimension _oMinimSize = null;

	/// <summary>
	/// Re-entry guard for ResizeWindow, because moving and sizing controls can raise Resize again.
	/// </summary>
	protected bool _lInResize = false;

	/// <summary>
	/// The getter returns the full stored path, while the setter also shows it in the edit control
	/// shortened to the control's TextLimit; values that are not strings are ignored.
	/// </summary>
	public virtual __Usual CurDir
	{
		get
		{
			return _cCurDir;
		}
		set
		{
			__Usual aValue = value;
			if (RT.IsString(aValue))
			{
				_cCurDir = (string)aValue;
				uint nTextLimit = (uint)oDCCurDir.TextLimit;
				// __AdjustName keeps the end of the path, e.g. a deep path shows as "..." followed
				// by its last folders.
				oDCCurDir.Value = __AdjustName((string)aValue, nTextLimit);
			}
		}
	}

	/// <summary>
	/// Read-only view of the value of the FTPBar control.
	/// </summary>
	public virtual __Usual FTPBar
	{
		get
		{
			return oDCFTPBar.Value;
		}
	}

	public virtual __Usual FTPStatus
	{
		get
		{
			return oDCFTPStatus.Value;
		}
		set
		{
			__Usual aValue = value;
			// A value that is not a string leaves the status text unchanged.
			if (RT.IsString(aValue))
			{
				oDCFTPStatus.Value = aValue;
			}
		}
	}

	/// <summary>
	/// Same pattern as CurDir: the full local path is kept in _cLocalDir and a shortened copy is
	/// shown in the edit control.
	/// </summary>
	public virtual __Usual LocalDir
	{
		get
		{
			return _cLocalDir;
		}
		set
		{
			__Usual aValue = value;
			if (RT.IsString(aValue))
			{
				_cLocalDir = (string)aValue;
				uint nTextLimit = (uint)oDCLocalDir.TextLimit;
				oDCLocalDir.Value = __AdjustName((string)aValue, nTextLimit);
			}
		}
	}

	/// <summary>
	/// Rebuilds the remote list. When connected it first changes to cDir if that is a non-empty
	/// string, reads the current folder back, lists it and turns the listing into display rows with
	/// __GetDir. When disconnected the list is emptied. lTop selects the first row; otherwise the
	/// old row number is kept, clamped to the new row count.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cDir", "lTop" })]
	public virtual __Usual __FillFileBox(params __Usual[] args)
	{
		__Usual cDir = default(__Usual);
		__Usual lTop = default(__Usual);
		if (args != null && args.Length != 0)
		{
			cDir = args[0];
			if (args.Length > 1)
			{
				lTop = args[1];
			}
		}

		// Variables declaration

		int nItem = 0;
		__Array aTemp;

		// Variables assignment

		RT.Default(ref lTop, false);
		this.Pointer = new Pointer(5);

		if (_lConnected)
		{
			nItem = (int)oDCFileBox.CurrentItemNo;
			// An empty or missing cDir only refreshes the current remote folder.
			if (RT.IsString(cDir) && ((string)cDir).Length != 0)
			{
				RT.__InternalSend(_oFTP, "SetCurDir", new __Usual[] { cDir });
			}

			// The server's answer is stored through the CurDir property, so the edit control shows
			// it too; an empty answer is taken as a failed command and its error is shown.
			CurDir = RT.__InternalSend(_oFTP, "GetCurDir", new __Usual[0]);
			if (((string)CurDir).Length == 0)
			{
				RaiseFTPError();
			}

			_aRemote = (__Array)__Usual.ToObject(RT.__InternalSend(_oFTP, "Directory", new __Usual[0]));
			aTemp = (__Array)__Usual.ToObject(__GetDir(_aRemote));
			// E.g. row 12 was selected and the new folder has 5 rows: without lTop row 5 is
			// selected, with lTop row 1.
			if ((bool)lTop)
			{
				nItem = 1;
			}
			else
			{
				int nCount = (int)RT.ALen(aTemp);
				if (nItem > nCount)
				{
					nItem = nCount;
				}
			}
		}
		else
		{
			// Without a connection the list is emptied and no row is selected, which is how
			// FTPDisconnect clears the remote pane.
			aTemp = new __Array(new __Usual[0]);
			nItem = 0;
		}

		// Sorts by upper-cased display name; folders start with "[", so their place among files
		// follows from that character's position in the string comparison.
		RT.ASort(aTemp, default(__Usual), default(__Usual), new NameOrderBlock());

		oDCFileBox.FillUsing(aTemp);
		oDCFileBox.CurrentItemNo = nItem;
		this.Pointer = new Pointer(6);
		// The status text is set after every fill, including the disconnected case.
		this.FTPStatus = RT.LoadResString("Operation abgeschlossen", 1075, FTP_Explorer.Exe.Functions.nPLangHandle);
		return default(__Usual);
	}

	/// <summary>
	/// Rebuilds the local list. It changes the process's current drive and folder to the target,
	/// reads the real path back, lists it including folders and fills the sorted display rows. With
	/// no usable name it refreshes the current folder.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cDirectory", "lTop" })]
	public virtual __Usual __FillLocalBox(params __Usual[] args)
	{
		__Usual cDirectory = default(__Usual);
		__Usual lTop = default(__Usual);
		if (args != null && args.Length != 0)
		{
			cDirectory = args[0];
			if (args.Length > 1)
			{
				lTop = args[1];
			}
		}

		// Variables declaration

		uint nItem;
		uint nEntries;

		// Variables assignment

		if (!RT.IsLogic(lTop))
		{
			lTop = false;
		}

		this.Pointer = new Pointer(5);

		nItem = (uint)oDCLocalBox.CurrentItemNo;
		if (!RT.IsString(cDirectory) || ((string)cDirectory).Length == 0)
		{
			cDirectory = System.IO.Directory.GetCurrentDirectory();
		}

		// Going up from a drive root, where RT.CurDir() is empty, shows the drive list instead of
		// a folder and returns without changing the current folder or LocalDir.
		if (cDirectory == ".." && RT.Empty(RT.CurDir()))
		{
			oDCLocalBox.FillUsing(FTP_Explorer.Exe.Functions.GetDriveList());
			return default(__Usual);
		}

		// A four-character entry with a colon as its third character is taken as a drive entry:
		// the drive is switched and cDirectory is cleared before DirChange.
		if (((string)cDirectory).Length == 4 && RT.SubStr(cDirectory, 3) == ":")
		{
			RT.DiskChange(RT.SubStr2((string)cDirectory, 3));
			cDirectory = "";
		}

		RT.DirChange((string)cDirectory);
		// The path is read back after DirChange so that relative names such as ".." become a full
		// path in LocalDir.
		cDirectory = System.IO.Directory.GetCurrentDirectory();
		LocalDir = cDirectory;
		// A trailing separator is added only when missing, so a root path that already ends with
		// one does not get a second.
		if (RT.Right((string)cDirectory, 1) != cPathSep)
		{
			cDirectory = (string)cDirectory + cPathSep;
		}

		// The "D" attribute makes the listing include folders as well as files.
		_aLocal = RT.Directory((string)cDirectory + "*.*", "D");
		nEntries = RT.ALen(_aLocal);
		__Array aTemp = (__Array)__Usual.ToObject(__GetDir(_aLocal));
		RT.ASort(aTemp, default(__Usual), default(__Usual), new NameOrderBlock());

		oDCLocalBox.FillUsing(aTemp);
		if ((bool)lTop)
		{
			nItem = 1;
		}
		else
		{
			// The old row number is clamped to the raw entry count, e.g. old row 30 in a folder of
			// 10 entries gives row 10.
			nItem = (uint)RT.Min(nEntries, nItem);
		}

		oDCLocalBox.CurrentItemNo = nItem;
		this.Pointer = new Pointer(6);
		return default(__Usual);
	}

	/// <summary>
	/// Turns a raw listing into display rows: "." is dropped, each folder becomes "[name]" with
	/// "&lt;Dir&gt;" in the size column, and files are copied unchanged. A "[..]" row dated today
	/// is added when the listing has none, so there is always a way up.
	/// </summary>
	[ClipperCallingConvention(new string[] { "aDirectory" })]
	public virtual __Usual __GetDir(params __Usual[] args)
	{
		__Usual aDirectory = default(__Usual);
		if (args != null && args.Length != 0)
		{
			aDirectory = args[0];
		}

		// Variables declaration

		uint nLenFile;
		uint i;
		__Array aDir = (__Array)__Usual.ToObject(aDirectory);

		// Variables assignment

		nLenFile = RT.ALen(aDir);
		__Array aTemp = new __Array(new __Usual[0]);

		for (i = 1; i <= nLenFile; i++)
		{
			__Array aFile = (__Array)__Usual.ToObject(aDir.__GetElement((int)i - 1));
			if (aFile.__GetElement(0) == ".")
			{
				// the current directory is not listed
			}
			else if (RT.InStr("D", (string)aFile.__GetElement(4)))
			{
				// Index 4 holds the attribute letters; a folder row keeps the date, time and
				// attributes but replaces the size with "<Dir>".
				RT.AAdd(aTemp, new __Array(new __Usual[] { "[" + (string)aFile.__GetElement(0) + "]", "<Dir>", aFile.__GetElement(2), aFile.__GetElement(3), aFile.__GetElement(4) }));
			}
			else
			{
				RT.AAdd(aTemp, aFile);
			}
		}

		// A ".." entry from the listing has already become "[..]", so this adds the parent row
		// only when the listing had none.
		if (RT.AScan(aTemp, new ParentDirBlock()) == 0)
		{
			RT.AAdd(aTemp, new __Array(new __Usual[] { "[..]", "<Dir>", RT.Today(), "", "D" }));
		}

		return aTemp;
	}

	/// <summary>
	/// Runs the base button handling first; only the ITALIAN button also shows an info box saying
	/// the language change takes effect after a restart.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ButtonClick(params __Usual[] args)
	{
		__Usual oEvent = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oEvent = args[0];
		}

		base.ButtonClick(oEvent);
		if ((__Symbol)RT.IVarGet(__Usual.ToObject(oEvent), "NameSym") == new __Symbol("ITALIAN"))
		{
			new InfoBox(this, RT.LoadResString("Cambio lingua", 1067, FTP_Explorer.Exe.Functions.nPLangHandle), RT.LoadResString("dopo una ripartenza del programma la lnigua sarà quella selezionata!", 1068, FTP_Explorer.Exe.Functions.nPLangHandle)).Show();
		}
		return this;
	}

	[ClipperCallingConvention(new string[] { })]
	public override __Usual CancelButton(params __Usual[] args)
	{
		EndDialog(2);
		return default(__Usual);
	}

	/// <summary>
	/// Disconnects if needed, then records the server field under CurrentServer in the Defaults
	/// section before the base class closes the window.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Close(params __Usual[] args)
	{
		__Usual oEvent = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oEvent = args[0];
		}

		if (_lConnected)
		{
			FTPDisconnect();
		}

		IniFileSpec oIni = new IniFileSpec(_cIni);
		oIni.WriteString("Defaults", "CurrentServer", oDCFTPServer.Value);
		return base.Close(oEvent);
	}

	/// <summary>
	/// Asks for a new folder name and creates it inside the current local folder; the local list is
	/// refreshed only when CreateDirectory succeeds, and an empty name does nothing.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual unsafe __Usual CreateDir(params __Usual[] args)
	{
		// Variables declaration

		string cNewDir = "";

		// Variables assignment

		this.Pointer = new Pointer(5);

		cNewDir = (string)GetDirName(_aLocal);
		if (cNewDir.Length != 0)
		{
			// Null security attributes give the new folder the default security of the Win32 call.
			if (Win32.CreateDirectory(_cLocalDir + cPathSep + cNewDir, null))
			{
				__FillLocalBox();
			}
		}
		this.Pointer = new Pointer(6);
		return default(__Usual);
	}

	/// <summary>
	/// Returns the name of the selected local row, filtered by kind: with lDir true only a folder
	/// name in brackets is returned, with lDir false only a file name; any other case, or no
	/// selection, returns "".
	/// </summary>
	[ClipperCallingConvention(new string[] { "lDir", "nSize" })]
	public virtual __Usual CurrentLocalFile(params __Usual[] args)
	{
		__Usual lDir = default(__Usual);
		__Usual nSize = default(__Usual);
		if (args != null && args.Length != 0)
		{
			lDir = args[0];
			if (args.Length > 1)
			{
				nSize = args[1];
			}
		}

		// Variables declaration

		int nItem = 0;
		string cItem = "";

		// Variables definition
		RT.Default(ref lDir, false);

		nItem = (int)oDCLocalBox.CurrentItemNo;
		if (nItem > 0)
		{
			cItem = (string)oDCLocalBox.GetItemValue(nItem);
			// E.g. "[docs]" is a folder row, "notes.txt" is not.
			if (__IsFolder(cItem))
			{
				if (!(bool)lDir)
				{
					cItem = "";
				}
			}
			else
			{
				if ((bool)lDir)
				{
					cItem = "";
				}
				else
				{
					// Looks the file's size up in the raw local listing; this value is assigned to
					// the local nSize.
					nSize = __GetSize(_aLocal, cItem);
				}
			}
		}

		return cItem;
	}

	/// <summary>
	/// Returns {name, size} pairs for all selected local rows. With lDir true only folders are
	/// returned, still bracketed and with size 0. With lDir false files carry their listed size and
	/// folders come back unbracketed with size -1, which FtpPutFile takes as "create this folder
	/// remotely".
	/// </summary>
	[ClipperCallingConvention(new string[] { "lDir" })]
	public virtual __Usual CurrentLocalFiles(params __Usual[] args)
	{
		__Usual lDir = default(__Usual);
		if (args != null && args.Length != 0)
		{
			lDir = args[0];
		}

		// Variables declaration

		__Array aSelected;

		string cItem = "";
		uint i;
		uint nLen;
		__Array aRes;

		// Variables definition
		RT.Default(ref lDir, false);

		aSelected = (__Array)__Usual.ToObject(oDCLocalBox.GetSelectedItems());
		nLen = RT.ALen(aSelected);
		aRes = new __Array(new __Usual[0]);
		for (i = 1; i <= nLen; i++)
		{
			cItem = (string)RT.__InternalSend(aSelected.__GetElement((int)i - 1), "GetValue", new __Usual[] { new __Symbol("NAME") });
			if (__IsFolder(cItem))
			{
				if ((bool)lDir)
				{
					RT.AAdd(aRes, new __Array(new __Usual[] { cItem, 0 }));
				}
				else
				{
					// Strips the brackets, e.g. "[docs]" (6 characters) gives SubStr3 from
					// position 2 for 4 characters, "docs".
					RT.AAdd(aRes, new __Array(new __Usual[] { RT.SubStr3(cItem, 2, (uint)(cItem.Length - 2)), -1 }));
				}
			}
			else
			{
				if (!(bool)lDir)
				{
					RT.AAdd(aRes, new __Array(new __Usual[] { cItem, __GetSize(_aLocal, cItem) }));
				}
			}
		}
		return aRes;
	}

	/// <summary>
	/// Remote counterpart of CurrentLocalFile: reads the file list's selected row and looks file
	/// sizes up in _aRemote.
	/// </summary>
	[ClipperCallingConvention(new string[] { "lDir", "nSize" })]
	public virtual __Usual CurrentRemoteFile(params __Usual[] args)
	{
		__Usual lDir = default(__Usual);
		__Usual nSize = default(__Usual);
		if (args != null && args.Length != 0)
		{
			lDir = args[0];
			if (args.Length > 1)
			{
				nSize = args[1];
			}
		}

		// Variables declaration

		int nItem = 0;
		string cItem = "";

		// Variables definition
		RT.Default(ref lDir, false);

		nItem = (int)oDCFileBox.CurrentItemNo;
		if (nItem > 0)
		{
			cItem = (string)oDCFileBox.GetItemValue(nItem);
			if (__IsFolder(cItem))
			{
				if (!(bool)lDir)
				{
					cItem = "";
				}
			}
			else
			{
				if ((bool)lDir)
				{
					cItem = "";
				}
				else
				{
					nSize = __GetSize(_aRemote, cItem);
				}
			}
		}

		return cItem;
	}

	/// <summary>
	/// Remote counterpart of CurrentLocalFiles, except that with lDir false folders are left out,
	/// so downloads and remote deletes only see files.
	/// </summary>
	[ClipperCallingConvention(new string[] { "lDir" })]
	public virtual __Usual CurrentRemoteFiles(params __Usual[] args)
	{
		__Usual lDir = default(__Usual);
		if (args != null && args.Length != 0)
		{
			lDir = args[0];
		}

		// Variables declaration

		__Array aSelected;

		string cItem = "";
		uint i;
		uint nLen;
		__Array aRes;

		// Variables definition
		RT.Default(ref lDir, false);

		aSelected = (__Array)__Usual.ToObject(oDCFileBox.GetSelectedItems());
		nLen = RT.ALen(aSelected);
		aRes = new __Array(new __Usual[0]);
		for (i = 1; i <= nLen; i++)
		{
			cItem = (string)RT.__InternalSend(aSelected.__GetElement((int)i - 1), "GetValue", new __Usual[] { new __Symbol("NAME") });
			// Folder rows are added only when lDir is true.
			if (__IsFolder(cItem))
			{
				if ((bool)lDir)
				{
					RT.AAdd(aRes, new __Array(new __Usual[] { cItem, 0 }));
				}
			}
			else
			{
				if (!(bool)lDir)
				{
					RT.AAdd(aRes, new __Array(new __Usual[] { cItem, __GetSize(_aRemote, cItem) }));
				}
			}
		}
		return aRes;
	}

	/// <summary>
	/// Deletes the selected local files after a confirmation; folders are not included because
	/// CurrentLocalFiles(false) gives them size -1, and their unbracketed names would be passed to
	/// FErase as well. The list is refreshed afterwards in every case.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual DeleteFile(params __Usual[] args)
	{
		// Variables declaration

		__Array aFiles;

		string cFile = "";
		uint nCount;
		uint i;

		// Variables assignment

		this.Pointer = new Pointer(5);

		aFiles = (__Array)__Usual.ToObject(CurrentLocalFiles(false));
		nCount = RT.ALen(aFiles);
		// A single file gets a prompt naming it; any other count gets a prompt showing only the
		// count.
		if (nCount == 1)
		{
			// Names in the list are relative, so the full path is built from _cLocalDir.
			cFile = _cLocalDir + cPathSep + (string)aFiles.__GetElement(new int[] { 0, 0 });
			if (!RT.Empty(cFile))
			{
				if (FTP_Explorer.Exe.Functions.YesNoBox(this, RT.LoadResString("Datei löschen", 1003, FTP_Explorer.Exe.Functions.nPLangHandle), RT.StrTran(RT.LoadResString("Soll die Datei %1 wirklich gelöscht werden?", 1074, FTP_Explorer.Exe.Functions.nPLangHandle), "%1", cFile)))
				{
					if (!RT.FErase(cFile))
					{
						// The OS error code from FError is turned into its system message text.
						FTP_Explorer.Exe.Functions.ErrBox(this, new System.ComponentModel.Win32Exception((int)RT.FError()).Message);
					}
				}
			}
		}
		else
		{
			if (FTP_Explorer.Exe.Functions.NoYesBox(this, RT.LoadResString("Dateien löschen", 1088, FTP_Explorer.Exe.Functions.nPLangHandle), (string)FTP_Explorer.Exe.Functions.ParmSubst(RT.LoadResString("%1 Dateien wirklich löschen?", 1087, FTP_Explorer.Exe.Functions.nPLangHandle), RT.NTrim(nCount))))
			{
				for (i = 1; i <= nCount; i++)
				{
					cFile = _cLocalDir + cPathSep + (string)aFiles.__GetElement(new int[] { (int)i - 1, 0 });
					if (!RT.Empty(cFile))
					{
						// The loop stops at the first failing erase; files already erased stay
						// erased, and the rest are not tried.
						if (!RT.FErase(cFile))
						{
							FTP_Explorer.Exe.Functions.ErrBox(this, new System.ComponentModel.Win32Exception((int)RT.FError()).Message);
							break;
						}
					}
				}
			}
		}

		__FillLocalBox();
		this.Pointer = new Pointer(6);
		return default(__Usual);
	}

	/// <summary>
	/// Handles WM_SIZING itself when a minimum size is set and passes every other message to the
	/// base class. lParam points at the rectangle being dragged, and changing it in place makes
	/// Windows use the corrected size.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEV" })]
	public override unsafe __Usual Dispatch(params __Usual[] args)
	{
		__Usual oEV = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oEV = args[0];
		}

		// Variables declaration

		uint dwFlag;
		_winRECT* pR;

		if (RT.IVarGet(__Usual.ToObject(oEV), "Message") == WM_SIZING && _oMinimSize != null)
		{
			pR = (_winRECT*)((Event)__Usual.ToObject(oEV)).lParam;
			dwFlag = (uint)RT.IVarGet(__Usual.ToObject(oEV), "wParam");
			// If the width falls under the minimum, the dragged edge is moved back: e.g. minimum
			// 600, left 100 and right at 500 while dragging a right edge gives right 700; dragging
			// a left edge instead moves left to right minus 600.
			if (pR->right - pR->left < _oMinimSize.Width)
			{
				if (dwFlag == WMSZ_TOPRIGHT || dwFlag == WMSZ_RIGHT || dwFlag == WMSZ_BOTTOMRIGHT)
				{
					pR->right = pR->left + _oMinimSize.Width;
				}
				else
				{
					pR->left = pR->right - _oMinimSize.Width;
				}
			}

			// Same for the height: dragging a top edge moves top to bottom minus the minimum
			// height, and any other edge moves bottom to top plus the minimum height.
			if (pR->bottom - pR->top < _oMinimSize.Height)
			{
				if (dwFlag == WMSZ_TOP || dwFlag == WMSZ_TOPLEFT || dwFlag == WMSZ_TOPRIGHT)
				{
					pR->top = pR->bottom - _oMinimSize.Height;
				}
				else
				{
					pR->bottom = pR->top + _oMinimSize.Height;
				}
			}

			// Returning true marks the message as handled, so the base class does not process it.
			return true;
		}
		else
		{
			return base.Dispatch(oEV);
		}
	}

	/// <summary>
	/// Opens a session with the values in the server, user, password, proxy and passive fields. On
	/// success the remote commands are enabled, the connection fields are locked, the remote list
	/// is filled from the stored remote folder and a home-folder limit may be recorded. On failure
	/// the error is shown and everything is reset through FTPDisconnect. It does nothing when
	/// already connected.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FTPConnect(params __Usual[] args)
	{
		// Variables declaration

		string cServer = "";
		uint nPort;
		string cUser = "";
		string cPass = "";
		string cCurDir = "";

		// Variables definition
		uint nAt;

		// Variables assignment

		this.Pointer = new Pointer(5);
		if (!_lConnected)
		{
			cUser = RT.Trim((string)oDCFTPUser.TextValue);
			cPass = RT.Trim((string)oDCFTPPassword.TextValue);
			cServer = RT.Trim((string)oDCFTPServer.TextValue);
			// Text from "@" on is cut off the server name, e.g. "host@x" gives "host".
			nAt = RT.At("@", cServer);
			if (nAt != 0)
			{
				cServer = RT.Left(cServer, nAt - 1);
			}

			// A ":port" suffix sets the port, e.g. "host:2121" gives server "host" and port 2121;
			// without one the standard FTP port 21 is used.
			nAt = RT.At(":", cServer);
			if (nAt != 0)
			{
				nPort = (uint)RT.Val(RT.SubStr2(cServer, nAt + 1));
				cServer = RT.Left(cServer, nAt - 1);
			}
			else
			{
				nPort = 21;
			}

			// A new session object is created on every attempt, replacing any earlier one in
			// _oFTP.
			_oFTP = new FTPEx(this, "VO FTP Client", nPort);
			RT.IVarPut(_oFTP, "Passive", oDCUsePassive.Value);
			// With an empty user or server nothing is sent, and the flags and controls keep their
			// disconnected state.
			if (cUser.Length > 0 && cServer.Length > 0)
			{
				this.FTPStatus = RT.LoadResString("Verbinde mit dem Server ...", 1036, FTP_Explorer.Exe.Functions.nPLangHandle);
				RT.IVarPut(_oFTP, "Proxy", RT.Trim((string)oDCFTPProxy.TextValue));
				// Connect is disabled for the blocking ConnectRemoteEx call and enabled again, so
				// it can't be pressed twice while connecting.
				oCCFTPConnect.Disable();
				_lConnected = (bool)RT.__InternalSend(_oFTP, "ConnectRemoteEx", new __Usual[] { cServer, cUser, cPass });
				oCCFTPConnect.Enable();

				if (_lConnected)
				{
					oCCFTPPutFile.Enable();
					oCCFTPGetFile.Enable();
					oCCFTPDeleteFile.Enable();
					oCCFTPCreateDir.Enable();
					oCCFTPRemoveDir.Enable();
					oCCFTPDisconnect.Enable();
					oCCFTPConnect.Disable();
					oDCFTPServer.Disable();
					oCCSearchServer.Disable();
					oDCFTPProxy.Disable();
					oDCFTPUser.Disable();
					oDCFTPPassword.Disable();
					oDCUsePassive.Disable();

					// Refresh the FileList
					cCurDir = (string)oDCCurDir.Value;
					// Changes to the remote folder that was loaded from the settings; an empty
					// value keeps the server's starting folder.
					__FillFileBox(cCurDir);

					// Check for a Root-Directory (SerV-U or Filezilla)
					cCurDir = (string)RT.__InternalSend(_oFTP, "GetCurDir", new __Usual[0]);
					// A home folder is recorded only when the server reports "/" followed by the
					// user name, compared case-insensitively, e.g. user "web" and folder "/WEB";
					// the user "root" never gets a limit.
					if (RT.AllTrim((string)oDCFTPUser.Value) != "root" && "/" + RT.Upper((string)oDCFTPUser.Value) == RT.Upper(cCurDir))
					{
						_cRootDir = cCurDir;
					}

					// Show the current dir from the server
					oDCCurDir.Value = cCurDir;

					this.FTPStatus = RT.LoadResString("Verbunden", 1037, FTP_Explorer.Exe.Functions.nPLangHandle);
					RT.__InternalSend(_oFTP, "GetRemoteStatus", new __Usual[0]);
				}
				else
				{
					// FTPDisconnect resets the controls and empties the remote list after a failed
					// connect.
					RaiseFTPError();
					FTPDisconnect();
				}
			}
		}

		this.Pointer = new Pointer(6);
		return this;
	}

	/// <summary>
	/// Asks for a folder name and creates it in the current remote folder, refreshing the list on
	/// success and showing the FTP error otherwise. It refuses without a connection or when the
	/// session object is an HTTP one, returning false.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FtpCreateDir(params __Usual[] args)
	{
		// Variables declaration

		string cDirectory = "";

		// Variables assignment

		if (!_lConnected)
		{
			FTP_Explorer.Exe.Functions.ErrBox(this, RT.LoadResString("Keine Verbindung erstellt!", 1030, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		// Remote folder commands are not offered when the session object is of class CHTTP.
		if (RT.IsInstanceOf(_oFTP, "CHTTP"))
		{
			FTP_Explorer.Exe.Functions.WarnBox(this, RT.LoadResString("Operation mit HTTP nicht möglich", 1032, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		this.Pointer = new Pointer(5);

		cDirectory = (string)GetDirName(_aRemote);
		if (cDirectory.Length != 0)
		{
			if ((bool)RT.__InternalSend(_oFTP, "CreateDir", new __Usual[] { cDirectory }))
			{
				__FillFileBox();
			}
			else
			{
				RaiseFTPError();
			}
		}

		this.Pointer = new Pointer(6);
		return true;
	}

	/// <summary>
	/// Deletes the selected remote files after the same one-or-many confirmation as DeleteFile;
	/// folders are never in the list because CurrentRemoteFiles(false) leaves them out.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FtpDeleteFile(params __Usual[] args)
	{
		// Variables declaration

		__Array aFiles;

		uint i;
		string cFile = "";

		// Variables assignment

		if (!_lConnected)
		{
			FTP_Explorer.Exe.Functions.ErrBox(this, RT.LoadResString("Keine Verbindung erstellt!", 1030, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}
		if (RT.IsInstanceOf(_oFTP, "CHTTP"))
		{
			FTP_Explorer.Exe.Functions.WarnBox(this, RT.LoadResString("Operation mit HTTP nicht möglich", 1032, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		this.Pointer = new Pointer(5);

		aFiles = (__Array)__Usual.ToObject(CurrentRemoteFiles(false));
		uint nCount = RT.ALen(aFiles);
		if (nCount == 1)
		{
			cFile = (string)aFiles.__GetElement(new int[] { 0, 0 });
			if (!RT.Empty(cFile))
			{
				if (FTP_Explorer.Exe.Functions.YesNoBox(this, RT.LoadResString("Datei löschen", 1003, FTP_Explorer.Exe.Functions.nPLangHandle), RT.StrTran(RT.LoadResString("Soll die Datei %1 wirklich gelöscht werden?", 1074, FTP_Explorer.Exe.Functions.nPLangHandle), "%1", cFile)))
				{
					if (!(bool)RT.__InternalSend(_oFTP, "DeleteFile", new __Usual[] { cFile }))
					{
						RaiseFTPError();
					}
				}
			}
		}
		else
		{
			if (FTP_Explorer.Exe.Functions.NoYesBox(this, RT.LoadResString("Dateien löschen", 1088, FTP_Explorer.Exe.Functions.nPLangHandle), (string)FTP_Explorer.Exe.Functions.ParmSubst(RT.LoadResString("%1 Dateien wirklich löschen?", 1087, FTP_Explorer.Exe.Functions.nPLangHandle), RT.NTrim(nCount))))
			{
				for (i = 1; i <= nCount; i++)
				{
					cFile = (string)aFiles.__GetElement(new int[] { (int)i - 1, 0 });
					if (!RT.Empty(cFile))
					{
						if (!(bool)RT.__InternalSend(_oFTP, "DeleteFile", new __Usual[] { cFile }))
						{
							RaiseFTPError();
							// The first failure shows the server error and stops the loop; the
							// list is refreshed below either way.
							break;
						}
					}
				}
			}
		}
		__FillFileBox();
		this.Pointer = new Pointer(6);
		return true;
	}

	/// <summary>
	/// Closes the session if it is still open, then puts the window back into its disconnected
	/// state. It is also used to clean up after a failed connect, when nothing is open.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FTPDisconnect(params __Usual[] args)
	{
		// Both flags are checked, so CloseRemote is only sent when this window connected and the
		// session object still reports a connection.
		if (_lConnected && (bool)RT.IVarGet(_oFTP, "Connected"))
		{
			RT.__InternalSend(_oFTP, "CloseRemote", new __Usual[0]);
		}

		this.Pointer = new Pointer(5);
		_lConnected = false;
		_cRootDir = "";
		oCCFTPPutFile.Disable();
		oCCFTPGetFile.Disable();
		oCCFTPDeleteFile.Disable();
		oCCFTPCreateDir.Disable();
		oCCFTPRemoveDir.Disable();
		oCCFTPDisconnect.Disable();
		oCCFTPConnect.Enable();
		oDCFTPServer.Enable();
		oCCSearchServer.Enable();
		oDCFTPProxy.Enable();
		oDCFTPUser.Enable();
		oDCFTPPassword.Enable();
		oDCUsePassive.Enable();
		this.FTPStatus = RT.LoadResString("Getrennt", 1007, FTP_Explorer.Exe.Functions.nPLangHandle);
		oDCCurDir.Value = "";
		this.Pointer = new Pointer(6);
		// _lConnected is already false here, so this call empties the remote list instead of
		// listing the server.
		__FillFileBox("");
		return this;
	}

	/// <summary>
	/// Downloads each selected remote file with GetLowLevel, passing the listed size, and refreshes
	/// the local list after each success. The first failure shows the error and stops the loop.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FtpGetFile(params __Usual[] args)
	{
		// Variables declaration

		__Array aFiles;

		uint i;
		string cRemote = "";
		int nSize;

		// Variables assignment

		if (!_lConnected)
		{
			FTP_Explorer.Exe.Functions.ErrBox(this, RT.LoadResString("Keine Verbindung erstellt!", 1030, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		this.Pointer = new Pointer(5);

		aFiles = (__Array)__Usual.ToObject(CurrentRemoteFiles(false));
		uint nCount = RT.ALen(aFiles);
		for (i = 1; i <= nCount; i++)
		{
			cRemote = (string)aFiles.__GetElement(new int[] { (int)i - 1, 0 });
			nSize = (int)aFiles.__GetElement(new int[] { (int)i - 1, 1 });
			if (!(bool)GetLowLevel(cRemote, nSize))
			{
				RaiseFTPError();
				break;
			}
			else
			{
				__FillLocalBox();
			}
		}
		this.Pointer = new Pointer(6);
		return true;
	}

	/// <summary>
	/// Uploads the selected local entries: files go through PutLowLevel with their size, and
	/// folders, marked with size -1, are created on the server.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FtpPutFile(params __Usual[] args)
	{
		// Variables declaration

		__Array aFiles;

		uint i;
		string cLocal = "";
		int nSize;

		// Variables assignment

		if (!_lConnected)
		{
			FTP_Explorer.Exe.Functions.ErrBox(this, RT.LoadResString("Keine Verbindung erstellt!", 1030, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		if (RT.IsInstanceOf(_oFTP, "CHTTP"))
		{
			FTP_Explorer.Exe.Functions.WarnBox(this, RT.LoadResString("Operation mit HTTP nicht möglich", 1032, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		this.Pointer = new Pointer(5);

		aFiles = (__Array)__Usual.ToObject(CurrentLocalFiles(false));
		uint nCount = RT.ALen(aFiles);
		for (i = 1; i <= nCount; i++)
		{
			cLocal = (string)aFiles.__GetElement(new int[] { (int)i - 1, 0 });
			nSize = (int)aFiles.__GetElement(new int[] { (int)i - 1, 1 });

			// Negative sizes come only from folder rows in CurrentLocalFiles, so this is a folder
			// to create remotely.
			if (nSize < 0)
			{
				// Both panes change into the new folder only when it was created and it was the
				// only entry selected; with several entries only the folders are created.
				if ((bool)RT.__InternalSend(_oFTP, "CreateDir", new __Usual[] { cLocal }) && nCount == 1)
				{
					__FillFileBox(cLocal, true);
					__FillLocalBox(cLocal, true);
				}
			}
			else
			{
				// On a failed upload the error is shown and the remaining entries are skipped;
				// after each success the remote list is refreshed.
				if (!(bool)PutLowLevel(cLocal, nSize))
				{
					RaiseFTPError();
					break;
				}
				else
				{
					__FillFileBox();
				}
			}
		}

		this.Pointer = new Pointer(6);
		return true;
	}

	/// <summary>
	/// Removes the selected remote folder. Only a bracketed folder row qualifies; a file row or no
	/// selection gives "" and nothing is sent.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual FtpRemoveDir(params __Usual[] args)
	{
		// Variables declaration

		string cDirectory = "";

		// Variables assignment

		if (!_lConnected)
		{
			FTP_Explorer.Exe.Functions.ErrBox(this, RT.LoadResString("Keine Verbindung erstellt!", 1030, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		if (RT.IsInstanceOf(_oFTP, "CHTTP"))
		{
			FTP_Explorer.Exe.Functions.WarnBox(this, RT.LoadResString("Operation mit HTTP nicht möglich", 1032, FTP_Explorer.Exe.Functions.nPLangHandle));
			return false;
		}

		this.Pointer = new Pointer(5);

		cDirectory = (string)CurrentRemoteFile(true);
		if (cDirectory.Length != 0)
		{
			// Brackets are stripped before sending, e.g. "[old]" becomes "old".
			cDirectory = RT.SubStr3(cDirectory, 2, (uint)(cDirectory.Length - 2));

			if ((bool)RT.__InternalSend(_oFTP, "RemoveDir", new __Usual[] { cDirectory }))
			{
				__FillFileBox();
			}
			else
			{
				RaiseFTPError();
			}
		}
		this.Pointer = new Pointer(6);
		return true;
	}

	/// <summary>
	/// Shows the new-folder dialog with the given listing and returns the name it holds after it
	/// closes; an empty result means no folder is created.
	/// </summary>
	[ClipperCallingConvention(new string[] { "a" })]
	public virtual __Usual GetDirName(params __Usual[] args)
	{
		__Usual a = default(__Usual);
		if (args != null && args.Length != 0)
		{
			a = args[0];
		}

		NewDirDialog oDlg = new NewDirDialog(this, a);
		oDlg.Show();
		return (string)oDlg.NewDir;
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual InfoButton(params __Usual[] args)
	{
		new InfoDialog(this).Show(3);
		return default(__Usual);
	}

	/// <summary>
	/// After the base handling, stores the clicked column's NameSym in the list control's
	/// ColumnName property.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewColumnClick(params __Usual[] args)
	{
		__Usual oEvent = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oEvent = args[0];
		}

		base.ListViewColumnClick(oEvent);
		object oControl = __Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "Control"));
		RT.IVarPut(oControl, "ColumnName", RT.IVarGet(__Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "ListViewColumn")), "NameSym"));
		return this;
	}

	/// <summary>
	/// Double-click opens folders in either pane; Shift also opens the same name in the other pane.
	/// A local file is executed after a confirmation. Remote files do nothing.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual ListViewMouseButtonDoubleClick(params __Usual[] args)
	{
		__Usual oEvent = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oEvent = args[0];
		}

		// Variables declaration
		object oControl;
		string cItem = "";

		oControl = __Usual.ToObject(RT.IVarGet(__Usual.ToObject(oEvent), "Control"));
		if (oControl == (object)oDCFileBox)
		{
			cItem = (string)CurrentRemoteFile(true);
			// Stops "[..]" only while the server's current folder equals the recorded home folder,
			// after trimming both.
			if (!RT.Empty(_cRootDir) && RT.AllTrim(_cRootDir) == RT.AllTrim((string)RT.__InternalSend(_oFTP, "GetCurDir", new __Usual[0])) && RT.AllTrim(cItem) == "[..]")
			{
				// no way above the root directory
			}
			else if (cItem.Length != 0)
			{
				if (RT.At2("[", cItem) != 0)
				{
					// Strips the brackets, e.g. "[pub]" gives "pub", and "[..]" gives "..", which
					// moves up one level.
					cItem = RT.SubStr(cItem, 2, (uint)(cItem.Length - 2));
					__FillFileBox(cItem, true);
					// With Shift held the local pane tries to change to the same folder name,
					// relative to its own current folder.
					if (FTP_Explorer.Exe.Functions.IsShiftKeyPressed())
					{
						__FillLocalBox(cItem, true);
					}
				}
			}
		}
		else
		{
			cItem = (string)CurrentLocalFile(true);
			if (cItem.Length != 0)
			{
				if (RT.At2("[", cItem) != 0)
				{
					cItem = RT.SubStr(cItem, 2, (uint)(cItem.Length - 2));
					__FillLocalBox(cItem, true);
					if (FTP_Explorer.Exe.Functions.IsShiftKeyPressed())
					{
						__FillFileBox(cItem, true);
					}
				}
			}
			else
			{
				// No folder row was selected, so the row is tried again as a file; an empty result
				// means nothing was selected.
				cItem = (string)CurrentLocalFile(false);
				if (cItem.Length != 0)
				{
					if (FTP_Explorer.Exe.Functions.NoYesBox(this, RT.LoadResString("Datei ausführen", 1078, FTP_Explorer.Exe.Functions.nPLangHandle), RT.StrTran(RT.LoadResString("Die Datei %1 wirklich ausführen?", 1079, FTP_Explorer.Exe.Functions.nPLangHandle), "%1", _cLocalDir + cPathSep + cItem)))
					{
						// The file is opened with the "open" verb and the current local folder as
						// its working folder.
						FTP_Explorer.Exe.Functions.DocumentExecute(this, _cLocalDir + cPathSep + cItem, "open", default(__Usual), _cLocalDir);
					}
				}
			}
		}
		// The base handler runs after every case, including the ignored ones.
		return base.ListViewMouseButtonDoubleClick(oEvent);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual OKButton(params __Usual[] args)
	{
		EndDialog(1);
		return default(__Usual);
	}

	/// <summary>
	/// Shows the session's last error, with its number and text, in an error box and returns the
	/// number. Nothing is shown when the number is 0 or less, or when the text is empty.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual RaiseFTPError(params __Usual[] args)
	{
		// Variables declaration
		string cErrorMsg = "";
		int nError = (int)RT.IVarGet(_oFTP, "Error");
		if (nError > 0)
		{
			cErrorMsg = (string)RT.IVarGet(_oFTP, "ErrorMsg");
			if (cErrorMsg.Length != 0)
			{
				FTP_Explorer.Exe.Functions.ErrBox(this, RT.LoadResString("FTP Fehler", 1029, FTP_Explorer.Exe.Functions.nPLangHandle) + " " + RT.NTrim(nError) + "\r\n\r\n" + cErrorMsg);
			}
		}

		return nError;
	}

	/// <summary>
	/// Loads one INI section into the connection fields, using "FTP" when no section name is given.
	/// A non-empty local folder is then made current and the local list is filled.
	/// </summary>
	[ClipperCallingConvention(new string[] { "cSection" })]
	public virtual __Usual ReadSetup(params __Usual[] args)
	{
		__Usual cSection = default(__Usual);
		if (args != null && args.Length != 0)
		{
			cSection = args[0];
		}

		// Variables declaration

		string cLocalDir = "";

		// Variables definition

		if (!RT.IsString(cSection) || RT.Empty(cSection))
		{
			cSection = "FTP";
		}

		// Variables assignment

		IniFileSpec oIni = new IniFileSpec(_cIni);
		oDCFTPUser.Value = oIni.GetString(cSection, "USER", "");
		// Stored passwords are decrypted here; WriteSetup encrypts them.
		oDCFTPPassword.Value = __UnprotectPassword((string)oIni.GetString(cSection, "PASSWORD", ""));
		oDCLocalDir.Value = oIni.GetString(cSection, "LOCALDIR", "");
		oDCCurDir.Value = oIni.GetString(cSection, "DIRECTORY", "");
		oDCFTPServer.Value = oIni.GetString(cSection, "SERVER", "");
		oDCFTPProxy.Value = oIni.GetString(cSection, "PROXY", "");
		oDCUsePassive.Value = oIni.GetLogic(cSection, "USEPASSIVE", false);
		oDCItalian.Value = oIni.GetLogic(cSection, "ITALIAN", false);

		// The drive is switched first when the path has a drive letter, e.g. "D:\data" changes to
		// "D:" before DirChange.
		if (!RT.Empty(cLocalDir = (string)oDCLocalDir.Value))
		{
			if (RT.SubStr(cLocalDir, 2, 1) == ":")
			{
				RT.DiskChange(RT.Left(cLocalDir, 2));
			}

			RT.DirChange(cLocalDir);
			__FillLocalBox();
		}
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual RefreshFB(params __Usual[] args)
	{
		__FillFileBox();
		return default(__Usual);
	}

	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual RefreshLB(params __Usual[] args)
	{
		__FillLocalBox();
		return default(__Usual);
	}

	/// <summary>
	/// Refreshes whichever list the control is, chosen by its NameSym; any other control is
	/// ignored.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oControl" })]
	public virtual __Usual RefreshListView(params __Usual[] args)
	{
		__Usual oControl = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oControl = args[0];
		}

		if ((__Symbol)RT.IVarGet(__Usual.ToObject(oControl), "NameSym") == new __Symbol("FILEBOX"))
		{
			__FillFileBox();
		}
		else if ((__Symbol)RT.IVarGet(__Usual.ToObject(oControl), "NameSym") == new __Symbol("LOCALBOX"))
		{
			__FillLocalBox();
		}
		return default(__Usual);
	}

	/// <summary>
	/// Removes the selected local folder. The confirmation comes before the selection is checked,
	/// and a file row or no selection does nothing after a Yes.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual RemoveDir(params __Usual[] args)
	{
		// Variables declaration

		string cDirectory = "";

		// Variables assignment

		if (!FTP_Explorer.Exe.Functions.NoYesBox(this, RT.LoadResString("Verzeichnis löschen", 1017, FTP_Explorer.Exe.Functions.nPLangHandle), RT.LoadResString("Soll das Verzeichnis wirklich gelöscht werden?", 1034, FTP_Explorer.Exe.Functions.nPLangHandle)))
		{
			return default(__Usual);
		}

		cDirectory = (string)CurrentLocalFile(true);
		if (cDirectory.Length != 0)
		{
			cDirectory = RT.SubStr3(cDirectory, 2, (uint)(cDirectory.Length - 2));
			// The Win32 call removes only empty folders; on failure the list is left as it was.
			if (Win32.RemoveDirectory(_cLocalDir + cPathSep + cDirectory))
			{
				__FillLocalBox();
			}
		}
		return default(__Usual);
	}

	/// <summary>
	/// Runs the base handling and then lays the controls out again for the new client size, but
	/// only once the controls exist, tested through the size of the delete button.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oEvent" })]
	public override __Usual Resize(params __Usual[] args)
	{
		__Usual oEvent = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oEvent = args[0];
		}

		base.Resize(oEvent);
		if (oCCDeleteFile != null && __Usual.__InexactNotEquals(oCCDeleteFile.Size, default(__Usual)))
		{
			ResizeWindow(new Dimension(RT.IVarGet(__Usual.ToObject(oEvent), "Width"), RT.IVarGet(__Usual.ToObject(oEvent), "Height")));
		}
		return default(__Usual);
	}

	/// <summary>
	/// Places every control for the given size, or the window's own size when no Dimension is
	/// passed. Rows are stacked from the server row down, and Y counts up from the bottom edge
	/// here: the server row gets the largest Y and the buttons sit at Y 3. The gaps between rows
	/// are kept by measuring each gap before its upper row is moved.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oDimension" })]
	public virtual __Usual ResizeWindow(params __Usual[] args)
	{
		__Usual oDimension = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oDimension = args[0];
		}

		// Variables declaration

		int nWidth, nHeight;
		int n = 0, nDelta;
		int nRightX = 0;

		// Variables assignment
		if (_lInResize)
		{
			return default(__Usual);
		}

		try
		{
			// The guard is set before any control moves, because moving controls can call back
			// into Resize.
			_lInResize = true;

			if (!RT.IsInstanceOf(__Usual.ToObject(oDimension), "DIMENSION"))
			{
				oDimension = this.Size;
			}

			// Full usable width, with the server label's X offset kept as a margin on both sides;
			// e.g. width 800 and X 4 gives 792.
			nWidth = GetCoord(oDimension, "Width") - (2 * GetCoord(oDCSC_Server.Origin, "X"));
			nHeight = GetCoord(oDimension, "Height") - 4;
			// The server row goes just under the top: 4 is taken from the height, and then the
			// label's height.
			n = nHeight - GetCoord(oDCSC_Server.Size, "Height");
			nDelta = GetCoord(oDCSC_Server.Origin, "Y") - GetCoord(oDCSC_Proxy.Origin, "Y");
			oDCSC_Server.Origin = new Point(GetCoord(oDCSC_Server.Origin, "X"), n);
			oDCFTPServer.Origin = new Point(GetCoord(oDCFTPServer.Origin, "X"), n);
			oCCSearchServer.Origin = new Point(GetCoord(oDCFTPServer.Origin, "X") + GetCoord(oDCFTPServer.Size, "Width"), n);
			oCCFTPConnect.Origin = new Point(GetCoord(oCCFTPConnect.Origin, "X"), n);
			oCCFTPDisconnect.Origin = new Point(GetCoord(oCCFTPDisconnect.Origin, "X"), n);
			// Each nDelta is the old gap between a row and the next one down, so subtracting it
			// keeps the designed spacing.
			n -= nDelta;
			nDelta = GetCoord(oDCSC_Proxy.Origin, "Y") - GetCoord(oDCSC_FTPUser.Origin, "Y");
			oDCSC_Proxy.Origin = new Point(GetCoord(oDCSC_Proxy.Origin, "X"), n);
			oDCFTPProxy.Origin = new Point(GetCoord(oDCFTPProxy.Origin, "X"), n);
			oCCSaveSetup.Origin = new Point(GetCoord(oCCSaveSetup.Origin, "X"), n);
			n -= nDelta;
			nDelta = GetCoord(oDCSC_FTPUser.Origin, "Y") - GetCoord(oDCSC_Status.Origin, "Y");
			oDCSC_FTPUser.Origin = new Point(GetCoord(oDCSC_FTPUser.Origin, "X"), n);
			oDCFTPUser.Origin = new Point(GetCoord(oDCFTPUser.Origin, "X"), n);
			oDCSC_Password.Origin = new Point(GetCoord(oDCSC_Password.Origin, "X"), n);
			oDCFTPPassword.Origin = new Point(GetCoord(oDCFTPPassword.Origin, "X"), n);
			oDCUsePassive.Origin = new Point(GetCoord(oDCUsePassive.Origin, "X"), n);
			n -= nDelta;
			nDelta = GetCoord(oDCSC_Status.Origin, "Y") - GetCoord(oDCFTPBar.Origin, "Y");
			oDCSC_Status.Origin = new Point(GetCoord(oDCSC_Status.Origin, "X"), n);
			oDCFTPStatus.Origin = new Point(GetCoord(oDCFTPStatus.Origin, "X"), n);
			oCCInfoButton.Origin = new Point(GetCoord(oCCInfoButton.Origin, "X"), n);
			oDCItalian.Origin = new Point(GetCoord(oDCItalian.Origin, "X"), n);
			n -= nDelta;
			nDelta = GetCoord(oDCFTPBar.Origin, "Y") - GetCoord(oDCSC_LocalDir.Origin, "Y");
			oDCFTPBar.Size = new Dimension(nWidth, GetCoord(oDCFTPBar.Size, "Height"));
			oDCFTPBar.Origin = new Point(GetCoord(oDCFTPBar.Origin, "X"), n);
			// nRightX is the X origin of every right-hand (server) control: half the full window
			// width plus 2, e.g. width 800 gives 402.
			nRightX = (int)RT.Integer(RT.IVarGet(__Usual.ToObject(oDimension), "Width") / (__Usual)2) + 2;
			// Each pane gets half the usable width minus 2, e.g. 792 gives 394.
			nWidth = (int)RT.Integer((__Usual)nWidth / (__Usual)2) - 2;
			n -= nDelta;
			nDelta = GetCoord(oDCSC_LocalDir.Origin, "Y") - GetCoord(oDCLocalDir.Origin, "Y");
			oDCSC_LocalDir.Origin = new Point(GetCoord(oDCSC_LocalDir.Origin, "X"), n);
			oDCSC_CurDir.Origin = new Point(nRightX, n);
			n -= nDelta;
			oDCLocalDir.Size = new Dimension(nWidth, GetCoord(oDCLocalDir.Size, "Height"));
			oDCLocalDir.Origin = new Point(GetCoord(oDCLocalDir.Origin, "X"), n);
			oDCCurDir.Size = new Dimension(nWidth, GetCoord(oDCCurDir.Size, "Height"));
			oDCCurDir.Origin = new Point(nRightX, n);
			// This works out to the local-folder edit's new Y minus the button height minus 16;
			// e.g. edit at Y 400 and buttons 24 high gives lists 360 high, placed from Y 30 up to
			// 390.
			nDelta = nHeight - 16 - GetCoord(oDCSC_Server.Origin, "Y") + GetCoord(oDCLocalDir.Origin, "Y") - GetCoord(oDCSC_Server.Size, "Height") - GetCoord(oCCFTPPutFile.Size, "Height");
			n = GetCoord(oCCFTPPutFile.Size, "Height") + 6;
			oDCLocalBox.Size = new Dimension(nWidth, nDelta);
			oDCLocalBox.Origin = new Point(GetCoord(oDCLocalBox.Origin, "X"), n);
			oDCFileBox.Size = new Dimension(nWidth, nDelta);
			oDCFileBox.Origin = new Point(nRightX, n);
			// Four buttons share each pane with a 2-unit gap; e.g. pane width 394 gives (392 / 4)
			// - 2 = 96 per button.
			nWidth = (int)RT.Integer((__Usual)(nWidth - 2) / (__Usual)4) - 2;
			oCCFTPPutFile.Size = new Dimension(nWidth, GetCoord(oCCFTPPutFile.Size, "Height"));
			oCCFTPPutFile.Origin = new Point(GetCoord(oDCLocalBox.Origin, "X"), 3);
			oCCDeleteFile.Size = new Dimension(nWidth, GetCoord(oCCDeleteFile.Size, "Height"));
			oCCDeleteFile.Origin = new Point(GetCoord(oDCLocalBox.Origin, "X") + nWidth + 2, 3);
			oCCCreateDir.Size = new Dimension(nWidth, GetCoord(oCCDeleteFile.Size, "Height"));
			oCCCreateDir.Origin = new Point(GetCoord(oCCDeleteFile.Origin, "X") + nWidth + 2, 3);
			oCCRemoveDir.Size = new Dimension(nWidth, GetCoord(oCCDeleteFile.Size, "Height"));
			oCCRemoveDir.Origin = new Point(GetCoord(oCCCreateDir.Origin, "X") + nWidth + 2, 3);
			oCCFTPGetFile.Size = new Dimension(nWidth, GetCoord(oCCFTPGetFile.Size, "Height"));
			oCCFTPGetFile.Origin = new Point(GetCoord(oDCFileBox.Origin, "X"), 3);
			oCCFTPDeleteFile.Size = new Dimension(nWidth, GetCoord(oCCFTPDeleteFile.Size, "Height"));
			oCCFTPDeleteFile.Origin = new Point(GetCoord(oDCFileBox.Origin, "X") + nWidth + 2, 3);
			oCCFTPCreateDir.Size = new Dimension(nWidth, GetCoord(oCCFTPDeleteFile.Size, "Height"));
			oCCFTPCreateDir.Origin = new Point(GetCoord(oCCFTPDeleteFile.Origin, "X") + nWidth + 2, 3);
			oCCFTPRemoveDir.Size = new Dimension(nWidth, GetCoord(oCCFTPDeleteFile.Size, "Height"));
			oCCFTPRemoveDir.Origin = new Point(GetCoord(oCCFTPCreateDir.Origin, "X") + nWidth + 2, 3);
		}
		catch (System.Exception)
		{
		}

		// The guard is cleared after the try block, so an exception caught above does not leave
		// resizing blocked.
		_lInResize = false;
		return default(__Usual);
	}

	/// <summary>
	/// Saves the current fields under "FTP" and, when a server is entered, also under a section
	/// named after that server, which is what SearchServer later lists. The ITALIAN flag is written
	/// to cSection, which defaults to "FTP".
	/// </summary>
	[ClipperCallingConvention(new string[] { "cSection" })]
	public virtual __Usual SaveSetup(params __Usual[] args)
	{
		__Usual cSection = default(__Usual);
		if (args != null && args.Length != 0)
		{
			cSection = args[0];
		}

		if (!RT.IsString(cSection) || RT.Empty(cSection))
		{
			cSection = "FTP";
		}

		IniFileSpec oIni = new IniFileSpec(_cIni);
		// The "FTP" section is what ReadSetup loads when no section is given.
		WriteSetup(oIni, "FTP");
		oIni.WriteLogic(cSection, "ITALIAN", oDCItalian.Value);
		if (!RT.Empty(oDCFTPServer.Value))
		{
			WriteSetup(oIni, oDCFTPServer.Value);
		}
		return this;
	}

	/// <summary>
	/// Offers the saved server sections in a choice dialog and loads the picked one into the
	/// fields; while connected it only beeps, since the fields are locked.
	/// </summary>
	[ClipperCallingConvention(new string[] { })]
	public virtual __Usual SearchServer(params __Usual[] args)
	{
		// Variables declaration

		__Array aTemp;
		string cValue = "";
		__Array aServer;
		uint nSel = 0;
		IniFileSpec oIni;
		uint i;
		uint nLen;

		// Variables assignment
		if (_lConnected)
		{
			// 0xFFFFFFFF asks MessageBeep for the simple default beep.
			Win32.MessageBeep(0xFFFFFFFF);
			return default(__Usual);
		}
		oIni = new IniFileSpec(_cIni);
		aServer = (__Array)__Usual.ToObject(oIni.GetSectionNames());
		nLen = RT.ALen(aServer);
		aTemp = new __Array(new __Usual[0]);
		cValue = RT.Lower(RT.AllTrim((string)oDCFTPServer.Value));
		for (i = 1; i <= nLen; i++)
		{
			string cName = RT.Lower((string)aServer.__GetElement((int)i - 1));
			// "ftp" and "defaults" hold the general settings and the last server, not server
			// entries, so they are left out of the list.
			if (cName != "ftp" && cName != "defaults")
			{
				RT.AAdd(aTemp, cName);
			}

			// nSel is the 1-based position of the current server in the filtered list, matched
			// case-insensitively because both sides are lower-cased; 0 when it is not found.
			if (cName == cValue)
			{
				nSel = RT.ALen(aTemp);
			}
		}

		ChoiceDialog oDlg = new ChoiceDialog(this, aTemp, nSel);
		oDlg.Caption = RT.LoadResString("Server wählen", 1073, FTP_Explorer.Exe.Functions.nPLangHandle);
		oDlg.Show(3);
		// Only result 1 loads the chosen section; any other result leaves the fields as they are.
		if (oDlg.Result == 1)
		{
			cValue = (string)oDlg.Selected;
			ReadSetup(cValue);
		}
		return default(__Usual);
	}

	/// <summary>
	/// Writes the connection fields to one section of the given INI object, with the password
	/// encrypted by __ProtectPassword.
	/// </summary>
	[ClipperCallingConvention(new string[] { "oIni", "cSection" })]
	public virtual __Usual WriteSetup(params __Usual[] args)
	{
		__Usual oIni = default(__Usual);
		__Usual cSection = default(__Usual);
		if (args != null && args.Length != 0)
		{
			oIni = args[0];
			if (args.Length > 1)
			{
				cSection = args[1];
			}
		}

		RT.__InternalSend(oIni, "Writestring", new __Usual[] { cSection, "USER", oDCFTPUser.Value });
		RT.__InternalSend(oIni, "Writestring", new __Usual[] { cSection, "PASSWORD", __ProtectPassword((string)oDCFTPPassword.Value) });
		RT.__InternalSend(oIni, "Writestring", new __Usual[] { cSection, "DIRECTORY", oDCCurDir.Value });
		RT.__InternalSend(oIni, "Writestring", new __Usual[] { cSection, "LOCALDIR", oDCLocalDir.Value });
		RT.__InternalSend(oIni, "Writestring", new __Usual[] { cSection, "SERVER", oDCFTPServer.Value });
		RT.__InternalSend(oIni, "Writestring", new __Usual[] { cSection, "PROXY", oDCFTPProxy.Value });
		RT.__InternalSend(oIni, "WriteLogic", new __Usual[] { cSection, "USEPASSIVE", oDCUsePassive.Value });
		return default(__Usual);
	}

	// The password is kept in the settings file encrypted for the current user, as base64.
	private static string __ProtectPassword(string cPassword)
	{
		return System.Convert.ToBase64String(System.Security.Cryptography.ProtectedData.Protect(System.Text.Encoding.UTF8.GetBytes(cPassword), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
	}

	// A stored password that does not decrypt was saved in plain text before, and is taken as it is.
	private static string __UnprotectPassword(string cStored)
	{
		try
		{
			// Reverses __ProtectPassword: base64 decoding, then decryption for the same Windows
			// user.
			return System.Text.Encoding.UTF8.GetString(System.Security.Cryptography.ProtectedData.Unprotect(System.Convert.FromBase64String(cStored), null, System.Security.Cryptography.DataProtectionScope.CurrentUser));
		}
		catch (System.FormatException)
		{
			return cStored;
		}
		catch (System.Security.Cryptography.CryptographicException)
		{
			return cStored;
		}
	}

	/// <summary>
	/// Shortens a path to fit an edit control by keeping its tail and putting "..." in front; a
	/// name within the limit is returned unchanged. E.g. a 10-character name with limit 6 gives
	/// nStart 4, and the characters from position 4 on get "..." in front.
	/// </summary>
	public virtual string __AdjustName(string cName, uint nMaxSize)
	{
		// Variables declaration

		uint nLen;
		uint nStart;

		nLen = (uint)cName.Length;
		if (nLen > nMaxSize)
		{
			nStart = nLen - nMaxSize;
			cName = RT.SubStr2(cName, nStart);
			cName = "..." + cName;
		}

		return cName;
	}

	/// <summary>
	/// Returns the size column of the first listing row whose name matches cFile, or 0 when none
	/// matches; only call it for file rows, since folder rows in the display hold "&lt;Dir&gt;"
	/// there.
	/// </summary>
	public virtual int __GetSize(__Array a, string cFile)
	{
		int nPos = (int)RT.AScan(a, new FileNameBlock(cFile));
		int nRet = 0;
		if (nPos > 0)
		{
			nRet = (int)a.__GetElement(new int[] { nPos - 1, 1 });
		}
		return nRet;
	}

	// Folder entries are the names in brackets that __GetDir makes
	private static bool __IsFolder(string cItem)
	{
		// Needs at least two characters, so "[" alone is not a folder; "[..]" is.
		return cItem.Length > 1 && cItem[0] == '[' && cItem[cItem.Length - 1] == ']';
	}

	/// <summary>
	/// Reads a numeric property such as X, Y, Width or Height by name from a Point or Dimension
	/// through late binding, as an int.
	/// </summary>
	private static int GetCoord(__Usual oValue, string cName)
	{
		return (int)RT.IVarGet(__Usual.ToObject(oValue), cName);
	}

	// Sorts directory entries by their upper-cased name
	private sealed class NameOrderBlock : Codeblock
	{
		/// <summary>
		/// The sort passes two rows to this block, which matches the declared parameter count.
		/// </summary>
		public NameOrderBlock() : base(2)
		{
		}

		public override __Usual Eval(params __Usual[] args)
		{
			string cName1 = RT.Upper((string)((__Array)__Usual.ToObject(args[0])).__GetElement(0));
			string cName2 = RT.Upper((string)((__Array)__Usual.ToObject(args[1])).__GetElement(0));
			// Returns true when the first name sorts before the second, which is the order test the
			// sort expects.
			return RT.__StringCompare(cName1, cName2) < 0;
		}

		public override int PCount()
		{
			return 2;
		}
	}

	// Finds the entry of the parent directory
	private sealed class ParentDirBlock : Codeblock
	{
		public ParentDirBlock() : base(1)
		{
		}

		public override __Usual Eval(params __Usual[] args)
		{
			// Compares column 0 with "[..]", the parent row __GetDir adds.
			return ((__Array)__Usual.ToObject(args[0])).__GetElement(0) == "[..]";
		}

		public override int PCount()
		{
			return 1;
		}
	}

	// Finds the entry of a given file name
	private sealed class FileNameBlock : Codeblock
	{
		private readonly string _cFile;

		public FileNameBlock(string cFile) : base(1)
		{
			_cFile = cFile;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			// Uses the runtime's inexact comparison on column 0 rather than plain string equality.
			return __Usual.__InexactEquals(((__Array)__Usual.ToObject(args[0])).__GetElement(0), _cFile);
		}

		public override int PCount()
		{
			return 1;
		}
	}
}
