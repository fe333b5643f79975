/*
 * Provides xBase-style runtime helpers for directory listings, drive space, raw Win32 file
 * handles, file copy and erase, symbols, error codes, registry values and a delimited-file append.
 * Directory builds an array of five-element rows (name, size, last-write date, "hh:mm:ss" time,
 * attribute letters), with AddDirectoryEntry adding the folder rows. The handle-based F* functions
 * reach the file through Win32 calls or the internal read and write helpers. Several of them
 * record their outcome in the shared file error code, and FError in turn sets the NetErr flag.
 * DBAppDelim saves and restores the selected work area, the ANSI setting and the error block
 * around its copy. Many overloads only forward to another.
 */
namespace QuasaTecFuncs
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.IO;
	using System.Reflection;
	using System.Security.Cryptography;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;
	using System.Text;

	using Vulcan;
	using Vulcan.RDD;
	using Vulcan.Internal;
	using Vulcan.Runtime;
	using QuasaTec;
	using System.Security;

	public sealed partial class Functions {
    /// <summary>
    /// Marked obsolete with the error flag set, so any call fails at compile time; the body only
    /// returns NIL.
    /// </summary>
    [Obsolete("'VarGet()' is not supported", true)]
    public static __Usual VarGet(string cVar) {
      __Usual RetVal = __Usual._NIL;
      return RetVal;

    } // VarGet

    /// <summary>
    /// Picks the attribute mask by type. NIL gives 0, a number is used as the mask, and a string of
    /// letters is parsed by GetFAttr. Any other type throws an ArgumentError that reports the value
    /// as argument 2.
    /// </summary>
    public static __Array Directory(string cFileSpec, __Usual uAttributes) {
      __Array RetVal;

      if (IsNil(uAttributes)) {
        RetVal = Directory(cFileSpec, 0u);
      } else if (IsNumeric(uAttributes)) {
        RetVal = Directory(cFileSpec, (uint)uAttributes);
      } else if (IsString(uAttributes)) {
        RetVal = Directory(cFileSpec, (string)uAttributes);
      } else {
        throw Error.ArgumentError("QUASATECFUNCS.FUNCTIONS:DIRECTORY", "uAttributes", 2, SR.GetString("InvalidArgValue"), new Vulcan.__Array(new __Usual[] { uAttributes }));
      }
      return RetVal;
    }

    public static __Array Directory(string cFileSpec) {
      __Array RetVal = Directory(cFileSpec, 0u);
      return RetVal;
    }

    /// <summary>
    /// The letters go through GetFAttr, so "hd" and "HD" give the same mask, FA_HIDDEN combined
    /// with FA_DIRECTORY.
    /// </summary>
    public static __Array Directory(string cFileSpec, string cAttributes) {
      __Array RetVal = Directory(cFileSpec, GetFAttr(cAttributes));
      return RetVal;
    }

    /// <summary>
    /// Each row is {name, size, last-write date, time string, attribute letters}. Files and folders
    /// come from separate passes and are sorted together at the end.
    /// </summary>
    public static __Array Directory(string cFileSpec, uint dwAttributes) {
      string[] aryEntries;
      // Starts empty, so a failed volume lookup or an unmatched spec returns an empty array rather
      // than NIL.
      __Array RetVal, aReturn = new __Array(new __Usual[0]);
      FileInfo fileInfo;
	  string cFileFullName = "";
	  __VODate dFileDate;
	  string cFileTime;
	  string cFileAttributes = "";
      bool lReturn;

      // Tests for equality, not for a bit, so only a mask that is exactly FA_VOLUME returns the
      // label row. That row has size 0, time "00:00:00" and letter "V". Specs of one character,
      // and any exception from DriveInfo, leave the array empty.
      if (dwAttributes == FC.FA_VOLUME) { /* Windows volume label */
        if (cFileSpec.Length > 1) { /* Drive volume label */
          try {
            aReturn = new __Array(new __Usual[] { new __Array(new __Usual[] { new DriveInfo(cFileSpec).VolumeLabel, 0, CToD(""), "00:00:00", "V" }) }); // no simple way to get a drive attributes
          } catch (Exception) {
          }
        }
      } else {
        // A spec ending in a separator lists everything in that folder, so "C:\data\" becomes
        // "C:\data\*.*".
        if (cFileSpec.EndsWith("\\") || cFileSpec.EndsWith(Path.DirectorySeparatorChar.ToString())) {
          cFileSpec = cFileSpec + "*.*";
        } else if (cFileSpec.Length == 2 && cFileSpec[1] == ':' && Char.IsLetter(cFileSpec, 0)) {
          string cCurrDir = Environment.CurrentDirectory;
          if ((Char.ToUpper(cFileSpec[0]) == Char.ToUpper(cCurrDir[0]))) {
            cFileSpec = cCurrDir + "\\*.*";
          } else {
            cFileSpec = cFileSpec + "\\*.*";
          }
        }
        string cDirectory = "";
        try {
          // GetDirectoryName can throw on a malformed path. In that case, or when the spec has no
          // folder part (as in "*.txt"), the current directory is used.
          cDirectory = Path.GetDirectoryName(cFileSpec);
        } catch (Exception) {
        }
        if (String.IsNullOrEmpty(cDirectory)) {
          cDirectory = System.IO.Directory.GetCurrentDirectory();
        }
        string cName = Path.GetFileName(cFileSpec);
        // With the directory bit set, the spec itself is first offered as a folder.
        // AddDirectoryEntry adds a row only if DirectoryInfo reports it exists, and swallows its
        // own exceptions.
        if ((dwAttributes & FC.FA_DIRECTORY) == FC.FA_DIRECTORY) {
          AddDirectoryEntry(aReturn, cFileSpec, dwAttributes, null);
        }
        try {
          // The same folder and pattern are searched again later with the flag true. Here any
          // exception becomes null, so no file rows are added.
          aryEntries = _FindEntries(cDirectory, cName, false);
        } catch (Exception) {
          aryEntries = null;
        }
        if (aryEntries != null) {
          // The index counts from 1 while the array counts from 0, hence the i - 1 below.
          for (int i = 1; i <= aryEntries.Length; i++) {
			cFileAttributes = "";
            cFileFullName = aryEntries[i - 1];
            fileInfo = new FileInfo(cFileFullName);
            dFileDate = (__VODate)fileInfo.LastWriteTime;
            cFileTime = Functions.ConTime((uint)fileInfo.LastWriteTime.Hour, (uint)fileInfo.LastWriteTime.Minute, (uint)fileInfo.LastWriteTime.Second);
            // A hidden file is kept only if the mask has FA_HIDDEN, and a system file only if it
            // has FA_SYSTEM. The system test runs only while lReturn is still true, so a hidden
            // system file needs both bits. Read-only and archive are reported as letters but never
            // filter anything.
            lReturn = true;
            if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
              cFileAttributes = cFileAttributes + "R";
            }
            if ((fileInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) {
              cFileAttributes = cFileAttributes + "H";
              if (lReturn) {
                lReturn = (dwAttributes & FC.FA_HIDDEN) == FC.FA_HIDDEN;
              }
            }
            if ((fileInfo.Attributes & FileAttributes.System) == FileAttributes.System) {
              cFileAttributes = cFileAttributes + "S";
              if (lReturn) {
                lReturn = (dwAttributes & FC.FA_SYSTEM) == FC.FA_SYSTEM;
              }
            }
            if ((fileInfo.Attributes & FileAttributes.Archive) == FileAttributes.Archive) {
              cFileAttributes = cFileAttributes + "A";
            }
            if (lReturn) {
              // Size is FileInfo.Length in bytes. Letters appear in the order R, H, S, A, so a
              // read-only archived file shows "RA".
              AAdd(aReturn, new __Array(new __Usual[] { fileInfo.Name, fileInfo.Length, dFileDate, cFileTime, cFileAttributes }));
            }
          }
        }
        // Folder rows are added only with the directory bit set and a wildcard in the spec. A
        // plain path such as "C:\data" gets only the self row added earlier.
        if (((dwAttributes & FC.FA_DIRECTORY) == FC.FA_DIRECTORY) && (cFileSpec.Contains("*") || cFileSpec.Contains("?"))) {
          // get the pseudo-subdirectories (current directory . and the parent directory .. )
          // note that if we're listing a root dir (for instance, D:\*.*), we don't add the
          // . and .. fake dirs, just the real subdirs, if existing
          if ((Path.GetDirectoryName(cFileSpec) != Path.GetPathRoot(cFileSpec)) &&
               (Path.GetFileName(cFileSpec) == "*.*" || Path.GetFileName(cFileSpec) == "*")) 
          {
            // Both pseudo rows read their attributes and date from the listed folder itself; only
            // the name shown differs.
            AddDirectoryEntry(aReturn, Path.GetDirectoryName(cFileSpec), dwAttributes, "."); 
            AddDirectoryEntry(aReturn, Path.GetDirectoryName(cFileSpec), dwAttributes, "..");
          }
          // get the real subdirectories, if any.
          try {
            // The same folder and pattern as the file pass. Each path found becomes a row through
            // AddDirectoryEntry, which applies the same hidden and system filtering.
            aryEntries = _FindEntries(cDirectory, cName, true);
          } catch (Exception) {
            aryEntries = null;
          }
          if (aryEntries != null) {
            for (int i = 1; i <= aryEntries.Length; i++) {
              AddDirectoryEntry(aReturn, aryEntries[i - 1], dwAttributes, null);
            }
          }
        }
      }
      // All rows are reordered here together, including the self row and the pseudo rows, so the
      // order of the passes above does not survive.
      RetVal = ASort(new __Usual[] { aReturn, 1, aReturn.Length, (Codeblock)new FirstElementLessBlock() });
      return RetVal;
    }
    /// <summary>
    /// Appends one row for an existing folder: {cName, or the folder's own name when cName is null,
    /// size 0, date, time, letters}. It applies the same hidden and system filtering as the file
    /// pass. Archive is never reported, and "D" is always the last letter, as in "RD". A missing
    /// folder or any exception adds nothing.
    /// </summary>
    internal static void AddDirectoryEntry(__Array aReturn, string cDirectory, uint dwAttributes, string cName) {
      DirectoryInfo dirInfo;
      string cDirTime = "";
      __VODate dDirDate;
      string cDirAttributes = "";

      try {
        dirInfo = new DirectoryInfo(cDirectory);
        if (dirInfo.Exists) {
          cDirAttributes = "";
          bool lReturn = true;
          if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly) {
            cDirAttributes = cDirAttributes + "R";
          }
          if ((dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden) {
            cDirAttributes = cDirAttributes + "H";
            if (lReturn) {
              lReturn = (dwAttributes & FC.FA_HIDDEN) == FC.FA_HIDDEN;
            }
          }
          if ((dirInfo.Attributes & FileAttributes.System) == FileAttributes.System) {
            cDirAttributes = cDirAttributes + "S";
            if (lReturn) {
              lReturn = (dwAttributes & FC.FA_SYSTEM) == FC.FA_SYSTEM;
            }
          }
          if (lReturn) {
            cDirAttributes = cDirAttributes + "D";
            dDirDate = (__VODate)dirInfo.LastWriteTime;
            cDirTime = Functions.ConTime((uint)dirInfo.LastWriteTime.Hour, (uint)dirInfo.LastWriteTime.Minute, (uint)dirInfo.LastWriteTime.Second);
            AAdd(aReturn, new __Array(new __Usual[] { ((cName == null) ? dirInfo.Name : cName), 0, dDirDate, cDirTime, cDirAttributes }));
          }
        }
      } catch (Exception) {
      }
    }
    /// <summary>
    /// Returns 0 on success and -1 on any exception. Directory.Delete without the recursive flag
    /// fails on a folder that is not empty. The file error code is not changed here.
    /// </summary>
    public static int DirRemove(string c) {
      int RetVal;

      try {
		  System.IO.Directory.Delete(c);
		RetVal = 0;
      } catch (Exception) {
        RetVal = -1;
      }
      return RetVal;
    }

    /// <summary>
    /// Turns a drive into its root before changing to it. "D:" gets a separator to become "D:\",
    /// and a bare "D" gets ":" and a separator to become "D:\". The result is true when DirChange
    /// returns 0.
    /// </summary>
    public static bool DiskChange(string c) {
      if (c[c.Length - 1] == Path.VolumeSeparatorChar) {
        c = c + Path.DirectorySeparatorChar;
      }
      if (c[c.Length - 1] != Path.DirectorySeparatorChar) {
        c = c + Path.VolumeSeparatorChar + Path.DirectorySeparatorChar;
      }
      bool RetVal = DirChange(c) == 0;
      return RetVal;
    }

    /// <summary>
    /// Gives the 1-based position of the first case-sensitive ordinal match. The -1 that IndexOf
    /// returns for no match becomes 0. At("c", "abc") is 3, and an empty or null search string
    /// gives 0.
    /// </summary>
    public static uint At(string cSearch, string cTarget) {
      uint RetVal;
      if (!String.IsNullOrEmpty(cSearch)) {
        RetVal = (uint)(cTarget.IndexOf(cSearch, StringComparison.Ordinal) + 1);
      } else {
        RetVal = 0;
      }
      return RetVal;
    }

    public static long DiskSpace() {
      long RetVal = DiskSpace(CurDrive());
      return RetVal;
    }

    public static long DiskSpace(uint nDrive) {
      // Drive 1 maps to 'a', so 3 maps to "c".
      long RetVal = DiskSpace(((char)(('a' + nDrive) - 1)).ToString());
      return RetVal;
    }

    /// <summary>
    /// The free bytes on a drive. Where there are no drive letters (a drive name DriveInfo does not
    /// know), it is the drive that holds the path given, or the current folder.
    /// </summary>
    public static long DiskSpace(string cDrive) {
      DriveInfo driveInfo = null;
      try {
        driveInfo = new DriveInfo(cDrive);
      } catch (ArgumentException) {
        // The separator is appended so that a path equal to a mount root, such as "/home", becomes
        // "/home/" and matches that root.
        string cPath = (System.IO.Directory.Exists(cDrive) ? Path.GetFullPath(cDrive) : System.IO.Directory.GetCurrentDirectory()) + Path.DirectorySeparatorChar;
        foreach (DriveInfo d in DriveInfo.GetDrives()) {
          // Each root is normalised to exactly one trailing separator, so "/" stays "/" and
          // "/home" becomes "/home/". This keeps "/homework" from matching "/home".
          string cRoot = d.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
          // The longest matching root wins. For "/home/x/", both "/" and "/home/" match, and the
          // drive rooted at "/home/" is chosen.
          if (cPath.StartsWith(cRoot, StringComparison.Ordinal) && (driveInfo == null || cRoot.Length > driveInfo.RootDirectory.FullName.Length))
            driveInfo = d;
        }
      }
      // AvailableFreeSpace is the space the calling user may use, which can be less than the total
      // free space when quotas apply.
      long RetVal = driveInfo.AvailableFreeSpace;
      return RetVal;
    }

    /// <summary>
    /// Letters come in the fixed order D, V, A, H, R, S, so a hidden directory gives "DH". This
    /// order differs from the R, H, S, A order that Directory uses for its rows.
    /// </summary>
    public static string FAttr2String(uint dwAttributes) {
      string RetVal;
	  string cAttributesString = "";

      if ((dwAttributes & FC.FA_DIRECTORY) == FC.FA_DIRECTORY) {
        cAttributesString = cAttributesString + "D";
      }
      if ((dwAttributes & FC.FA_VOLUME) == FC.FA_VOLUME) {
        cAttributesString = cAttributesString + "V";
      }
      if ((dwAttributes & FC.FA_ARCHIVE) == FC.FA_ARCHIVE) {
        cAttributesString = cAttributesString + "A";
      }
      if ((dwAttributes & FC.FA_HIDDEN) == FC.FA_HIDDEN) {
        cAttributesString = cAttributesString + "H";
      }
      if ((dwAttributes & FC.FA_READONLY) == FC.FA_READONLY) {
        cAttributesString = cAttributesString + "R";
      }
      if ((dwAttributes & FC.FA_SYSTEM) == FC.FA_SYSTEM) {
        cAttributesString = cAttributesString + "S";
      }
      RetVal = cAttributesString;
      return RetVal;
    }

    /// <summary>
    /// Moves the file pointer to uiOffset from the start (move method 0), then SetEndOfFile cuts or
    /// extends the file there. It returns the new size, or uint.MaxValue after a failure that has
    /// been recorded. Success clears the file error code.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static unsafe uint FChSize(void* pHandle, uint uiOffset) {
      uint RetVal;

      uint nPos = SetFilePointer((IntPtr)pHandle, (int)uiOffset, IntPtr.Zero, 0);
      // uint.MaxValue is the value SetFilePointer returns on failure.
      if (nPos == uint.MaxValue) {
        __SetFError();
      } else {
        if (SetEndOfFile((IntPtr)pHandle)) {
          Functions.FError(0);
        } else {
          __SetFError();
          nPos = uint.MaxValue;
        }
      }
      RetVal = nPos;
      return RetVal;
    }

    /// <summary>
    /// Looks only at the first character, with Char.IsLetter, so non-ASCII letters count too. Null
    /// or empty gives false.
    /// </summary>
    public static bool IsAlpha(string c) {
      bool RetVal;

      if (!String.IsNullOrEmpty(c)) {
        RetVal = Char.IsLetter(c, 0);
      } else {
        RetVal = false;
      }
      return RetVal;
    }

    public static bool IsAlpha(__Psz c) {
      bool RetVal;

      // A pointer equal to one built from a null string counts as absent; otherwise only the first
      // character is tested.
      if (c != new __Psz((string)null)) {
        RetVal = Char.IsLetter((char)c[0u]);
      } else {
        RetVal = false;
      }
      return RetVal;
    }

    [System.Security.SuppressUnmanagedCodeSecurity]
    public static unsafe bool FClose(void* p) {
      // Returns CloseHandle's result; the file error code is left as it was.
      bool RetVal = CloseHandle((IntPtr)p);
      return RetVal;
    }

    [System.Security.SuppressUnmanagedCodeSecurity]
    public static unsafe bool FCommit(void* pHandle) {
      // NetErr is set true when the flush fails and false when it succeeds.
      bool lBoolean = FlushFileBuffers((IntPtr)pHandle);
      Functions.NetErr(!lBoolean);
      bool RetVal = lBoolean;
      return RetVal;
    }

    public static bool FCopy(string cSource, string cTarget) {
      // The two-argument form overwrites an existing target.
      bool RetVal = FCopy(cSource, cTarget, true);
      return RetVal;
    }

    public static bool FCopy(string cSource, string cTarget, bool lOverWrite) {
      bool RetVal;

      // Success clears the file error code. Any exception from the copy is turned into a code by
      // _SetFError, and the result is false.
      try {
        System.IO.File.Copy(cSource, cTarget, lOverWrite);
        FError(0);
        RetVal = true;
      } catch (Exception ex) {
        _SetFError(ex);
        RetVal = false;
      }
      return RetVal;
    }

    public static __Symbol AsSymbol(string s) {
      __Symbol RetVal = new __Symbol(s, true);
      return RetVal;
    }

    public static __Symbol AsSymbol(__Symbol s) {
      __Symbol RetVal = s;
      return RetVal;
    }

    public static __Symbol AsSymbol(__Psz p) {
      __Symbol RetVal = new __Symbol(Psz2String(p), true);
      return RetVal;
    }

    /// <summary>
    /// Accepts strings, PSZ values and symbols. Any other type throws a DataTypeError that reports
    /// the value as argument 1.
    /// </summary>
    public static __Symbol AsSymbol(__Usual uValue) {
      __Symbol RetVal;

      switch (uValue.UsualType) {
        case Vulcan.UsualType.STRING:
          RetVal = new __Symbol((string)uValue, true);
          break;
        case Vulcan.UsualType.PSZ:
          RetVal = new __Symbol(Psz2String((__Psz)uValue), true);
          break;
        case Vulcan.UsualType.SYMBOL:
          RetVal = (__Symbol)uValue;
          break;
        default:
          throw Error.DataTypeError("QUASATECFUNCS.FUNCTIONS:ASSYMBOL", "uValue", 1, new __Array(new __Usual[] { uValue }));
      }
      return RetVal;
    }
    public static unsafe void* FCreate2(string cFile, uint dwAttributes) {
      void* RetVal = FCreate(cFile, dwAttributes);
      return RetVal;
    }
    /// <summary>
    /// Copies _lastWin32Error into both the file error and the DOS error. Through FError, this also
    /// updates NetErr.
    /// </summary>
    internal static void __SetFError() {
      Functions.FError(_lastWin32Error);
      Functions.DOSError(_lastWin32Error);
    }

    /// <summary>
    /// Returns the previous code. NetErr becomes true only when the new code is 32 or 33, so every
    /// FError(0) after a success also clears NetErr.
    /// </summary>
    public static uint FError(uint n) {
      uint RetVal;
      uint nOldError = fileError;
      fileError = n;
      Functions.NetErr(n == 32 || n == 33);
      RetVal = nOldError;
      return RetVal;
    }

    public static uint FError() {
      uint RetVal = fileError;
      return RetVal;
    }
    /// <summary>
    /// Compares the current position with the end found by seeking there. The position is put back
    /// only when they differ, because at the end it is already correct. Both seeks also update the
    /// file error code.
    /// </summary>
    public static unsafe bool FEof(void* pHandle) {
      bool RetVal;
      int nPos = FTell(pHandle);
      int nEnd = FSeek(pHandle, 0, 2);
      bool lEof = nPos == nEnd;
      if (!lEof) {
        FSeek(pHandle, nPos, 0);
      }
      RetVal = lEof;
      return RetVal;
    }
    public static bool FErase(string cFile) {
      bool RetVal;
      try {
        // File.Delete does not throw for a missing file, so the explicit check makes a missing
        // file report an error and return false.
        if (!System.IO.File.Exists(cFile))
          throw new FileNotFoundException(null, cFile);
        System.IO.File.Delete(cFile);
        FError(0);
        RetVal = true;
      } catch (Exception ex) {
        _SetFError(ex);
        RetVal = false;
      }
      return RetVal;
    }
    public static unsafe uint FPuts3(void* pHandle, string c, uint dwCount) {
      uint RetVal = Functions.FPuts(pHandle, c, dwCount);
      return RetVal;
    }

    public static unsafe void* FOpen(string cFile) {
      void* RetVal = Functions.FOpen(cFile, 0);
      return RetVal;
    }

    /// <summary>
    /// The access mode comes from dwAttributes through VulcanFileMode; the one-argument FOpen
    /// passes 0.
    /// </summary>
    public static unsafe void* FOpen(string cFile, uint dwAttributes) {
      void* RetVal;

      VulcanFileMode VulcanMode = new VulcanFileMode(dwAttributes, 0u);
      RetVal = __Open(cFile, VulcanMode);
      return RetVal;
    }
    public static unsafe void* FOpen2(string cFile, uint dwAttributes) {
      void* RetVal = Functions.FOpen(cFile, dwAttributes);
      return RetVal;
    }
    public static unsafe uint FPuts(void* pHandle, string c) {
      // Writes c followed by CR/LF through FWriteLine.
      uint RetVal = Functions.FWriteLine(pHandle, c);
      return RetVal;
    }
    public static unsafe uint FPuts(void* pHandle, string c, uint dwCount) {
      uint RetVal = Functions.FWriteLine(pHandle, c, dwCount);
      return RetVal;
    }

    public static bool CanBreak() {
      bool RetVal = State.CanBreak;
      return RetVal;
    }

    public static unsafe uint FRead(void* pHandle, ref string refC, uint dwCount) {
      uint RetVal = Functions.FReadInternal(pHandle, ref refC, dwCount, false);
      return RetVal;
    }
    public static unsafe string FReadLine2(void* pHandle, uint dwCount) {
      string RetVal = Functions.FReadLine(pHandle, dwCount);
      return RetVal;
    }

    public static unsafe string FreadStr(void* pHandle, uint dwCount) {
      string RetVal;
      string refC = "";
      // The count read is discarded; only the filled string is returned.
      Functions.FReadInternal(pHandle, ref refC, dwCount, false);
      RetVal = refC;
      return RetVal;
    }

    public static unsafe uint FReadText(void* pHandle, ref string refC, uint dwCount) {
      // Passes true as the last flag exactly when SetAnsi() is false; FRead always passes false.
      uint RetVal = Functions.FReadInternal(pHandle, ref refC, dwCount, !Functions.SetAnsi() ? true : false);
      return RetVal;
    }

    #region Clipper Functions
    [ClipperCallingConvention(new[] { "nPointer", "cTargetFile", "nMode" })]
    public static bool BLOBDirectExport(params __Usual[] a) {
      bool RetVal;
      __Usual u_nPointer;
      __Usual u_cTargetFile;
      __Usual u_nMode;

      if (a != null && a.Length > 0) {
        u_nPointer = a[0];
        if (a.Length > 1) {
          u_cTargetFile = a[1];
          if (a.Length > 2) {
            u_nMode = a[2];
          } else {
            u_nMode = __Usual._NIL;
          }
        } else {
          u_cTargetFile = __Usual._NIL;
          u_nMode = __Usual._NIL;
        }
      } else {
        u_nPointer = __Usual._NIL;
        u_cTargetFile = __Usual._NIL;
        u_nMode = __Usual._NIL;
      }
      if (!(bool)DBInfo(217, new __Usual((object)new object[] { __Usual.ToObject(u_nPointer), __Usual.ToObject(u_cTargetFile), __Usual.ToObject(u_nMode) }))) {
        DoError("BLOBDIRECTEXPORT");
        RetVal = false;
      } else {
        RetVal = true;
      }
      return RetVal;
    }
    #endregion
    public static unsafe uint FSeek(void* pHandle, int lOffset) {
      // Seeks from the start. The cast to uint turns a failed seek into uint.MaxValue.
      uint RetVal = (uint)Functions.FSeek(pHandle, lOffset, 0);
      return RetVal;
    }
    [System.Security.SuppressUnmanagedCodeSecurity]
    public static unsafe int FSeek(void* pHandle, int lOffset, uint dwOrigin) {
      int RetVal;

      uint nPos = SetFilePointer((IntPtr)pHandle, lOffset, IntPtr.Zero, dwOrigin);
      if (nPos == uint.MaxValue) {
        __SetFError();
      } else {
        Functions.FError(0);
      }
      RetVal = (int)nPos;
      return RetVal;
    }
    public static unsafe int FSeek3(void* pHandle, int lOffset, uint dwOrigin) {
      int RetVal = Functions.FSeek(pHandle, lOffset, dwOrigin);
      return RetVal;
    }
    /// <summary>
    /// Walks work areas 1 through MaxWorkareas and skips empty ones. It keeps each driver name
    /// once, in order of first use, so areas using A, B, A give ["A", "B"].
    /// </summary>
    public static string[] VODBRDDList() {
      string[] RetVal;

      ArrayList aRD = new ArrayList();
      for (uint kRDD = 1; kRDD <= RDDBase.MaxWorkareas; kRDD++) {
        RDDBase db = RDDBase.GetArea(kRDD);
        if (!(db == null)) {
          string cRDD = "";
          db.SysName(ref cRDD);
          if (aRD.IndexOf(cRDD) == -1) {
            aRD.Add(cRDD);
          }
        }
      }
      RetVal = (string[])aRD.ToArray(typeof(string));
      return RetVal;
    }
    /// <summary>
    /// Marked obsolete with the error flag set, so any call fails at compile time.
    /// </summary>
    [System.Obsolete("VODBRDDList( strucRDDList, kRDDType ) is not supported, use VODBRDDList() with no arguments to obtain an array of strings listing the RDDs currently in use", true)]
    public static bool VODBRDDList(_RDDLIST rddList, uint nRDDType) {
      bool RetVal = false;
      return RetVal;
    }
    public static unsafe int FTell(void* pHandle) {
      // A zero-byte move from the current position (origin 1) gives the position without moving.
      int RetVal = Functions.FSeek(pHandle, 0, 1);
      return RetVal;
    }
    public static uint AtLine(string cSearch, string cTarget) {
      uint RetVal;

      // The line of the first match: the lines up to its first character; 0 when there is no
      // match.
      uint nPos = At(cSearch, cTarget);
      if (nPos == 0)
        return 0;
      // At("c", "ab\r\ncd") is 5, so the prefix is "ab\r\nc", and MemLines of that prefix is the
      // result.
      cTarget = Left(cTarget, nPos);
      RetVal = MemLines(cTarget);
      return RetVal;
    }
    public static unsafe uint FWrite(void* pHandle, string c) {
      // The whole string is written; c.Length is used as the count.
      uint RetVal = FWrite(pHandle, c, (uint)c.Length);
      return RetVal;
    }

    public static unsafe uint FWrite(void* pHandle, string c, uint dwCount) {
      uint RetVal = FWriteInternal(pHandle, c, dwCount, false);
      return RetVal;
    }
    internal static Codeblock AsCodeBlock(__Usual u) {
      Codeblock RetVal;

      // Returns null for anything that is not a codeblock, so callers can test the result instead
      // of the type.
      if (u.IsCodeBlock) {
        RetVal = (Codeblock)u;
      } else {
        RetVal = (Codeblock)null;
      }
      return RetVal;
    }

    internal static bool NetUseDbscope(RDDBase db, Codeblock cb) {
      bool RetVal = true;
      return RetVal;
    }

    /// <summary>
    /// Appends the records of a delimited text file, whose columns are the fields of acFields (or
    /// all fields), to the current work area: the file is opened through the DELIM driver and
    /// DBTrans copies from it into the area selected before. The file name gets
    /// ".TXT" appended when it has no dot. The ANSI setting and the selected area are restored
    /// afterwards.
    /// </summary>
    [ClipperCallingConvention(new[] { "cFile", "cDelim", "acFields", "cbForCondition", "cbWhileCondition", "nNext", "nRecord", "lRest" })]
    public static bool DBAppDelim(params __Usual[] a) {
      bool RetVal;
      __Usual u_cFile, u_cDelim, u_acFields, u_cbForCondition, u_cbWhileCondition, u_nNext, u_nRecord, u_lRest;

      // Up to eight positional arguments are unpacked; missing ones become NIL and extra ones are
      // ignored.
      if (a != null && a.Length > 0) {
        u_cFile = a[0];
        if (a.Length > 1) {
          u_cDelim = a[1];
          if (a.Length > 2) {
            u_acFields = a[2];
            if (a.Length > 3) {
              u_cbForCondition = a[3];
              if (a.Length > 4) {
                u_cbWhileCondition = a[4];
                if (a.Length > 5) {
                  u_nNext = a[5];
                  if (a.Length > 6) {
                    u_nRecord = a[6];
                    if (a.Length > 7) {
                      u_lRest = a[7];
                    } else {
                      u_lRest = __Usual._NIL;
                    }
                  } else {
                    u_nRecord = __Usual._NIL;
                    u_lRest = __Usual._NIL;
                  }
                } else {
                  u_nNext = __Usual._NIL;
                  u_nRecord = __Usual._NIL;
                  u_lRest = __Usual._NIL;
                }
              } else {
                u_cbWhileCondition = __Usual._NIL;
                u_nNext = __Usual._NIL;
                u_nRecord = __Usual._NIL;
                u_lRest = __Usual._NIL;
              }
            } else {
              u_cbForCondition = __Usual._NIL;
              u_cbWhileCondition = __Usual._NIL;
              u_nNext = __Usual._NIL;
              u_nRecord = __Usual._NIL;
              u_lRest = __Usual._NIL;
            }
          } else {
            u_acFields = __Usual._NIL;
            u_cbForCondition = __Usual._NIL;
            u_cbWhileCondition = __Usual._NIL;
            u_nNext = __Usual._NIL;
            u_nRecord = __Usual._NIL;
            u_lRest = __Usual._NIL;
          }
        } else {
          u_cDelim = __Usual._NIL;
          u_acFields = __Usual._NIL;
          u_cbForCondition = __Usual._NIL;
          u_cbWhileCondition = __Usual._NIL;
          u_nNext = __Usual._NIL;
          u_nRecord = __Usual._NIL;
          u_lRest = __Usual._NIL;
        }
      } else {
        u_cFile = __Usual._NIL;
        u_cDelim = __Usual._NIL;
        u_acFields = __Usual._NIL;
        u_cbForCondition = __Usual._NIL;
        u_cbWhileCondition = __Usual._NIL;
        u_nNext = __Usual._NIL;
        u_nRecord = __Usual._NIL;
        u_lRest = __Usual._NIL;
      }

      uint nSource, nTarget, nDot;
      __Array defStru;
      bool lSuccess = false;
      __Usual uErrorArray;
      __Usual uCatch;
		// Saved before anything can fail, so the ANSI setting is restored after the catch as well.
		bool lAnsi = SetAnsi();
      // Installs BreakBlock1 as the error block and keeps the previous block in uErrorArray. The
      // catch evaluates that previous block with the error, and it is reinstalled afterwards
      // whatever happened.
      uErrorArray = __ErrorBlockNoWarning((Codeblock)new BreakBlock1());
      try {
        // The source area is read before DBCreate makes the new delimited area current.
        nSource = VODBGetSelect();
        // An empty field list after filtering breaks out with MakeError(5, 3); a missing file name
        // does the same with MakeError(7, 1).
        defStru = __DBFLEDIT(DBStruct(), (__Array)u_acFields, null);
        if (Empty(defStru)) {
          _Break(MakeError(5, 3));
        }
        if (Empty(u_cFile)) {
          _Break(MakeError(7, 1));
        }
        // A dot anywhere counts, so "data" becomes "data.TXT", while "c:\dir.x\data" stays
        // unchanged.
        nDot = At(".", (string)u_cFile);
        if (Empty(nDot)) {
          u_cFile += new __Usual(".TXT");
        }
        // Queried while the source area is still selected, before DBCreate switches the selection.
        bool usesAnsi = (bool)DBInfo(25);
        DBCreate(u_cFile, defStru, "DELIM", true, __UniqueAlias((string)u_cFile), u_cDelim, true);
        nTarget = VODBGetSelect();
		  if (!lAnsi && usesAnsi) {
			  SetAnsi(true);
		  }
        // Runs while the delimited area is current, with nSource as the destination, so records
        // flow from the text file into the original area.
        lSuccess = DBTrans(nSource, defStru, u_cbForCondition, u_cbWhileCondition, u_nNext, u_nRecord, u_lRest);
        DBCloseArea();
        VODBSetSelect((int)nSource);
      } catch (System.Exception cx) {
        // Recovers the thrown value. A RuntimeWrappedException gives its wrapped object, and a
        // VulcanWrappedException from _Break gives its value. Any other non-Error exception is
        // wrapped as an Error, so the cast below always sees an Error. lSuccess stays false.
        object oCatch = (cx is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)cx).WrappedException : cx;
        if (oCatch is VulcanWrappedException) {
          oCatch = ((VulcanWrappedException)oCatch).value;
        } else if (!(oCatch is Error) && oCatch is System.Exception) {
          oCatch = Error._WrapRawException((System.Exception)oCatch);
        }
        uCatch = new __Usual(oCatch);
        ((Error)__Usual.ToObject(uCatch)).FuncSym = new __Symbol("DBAPPDELIM");
        Eval(uErrorArray, uCatch);
      }
      __ErrorBlockNoWarning((Codeblock)uErrorArray);
		SetAnsi(lAnsi);
      RetVal = lSuccess;
      return RetVal;
    }
    public static uint DBGetSelect() {
      uint RetVal = VODBGetSelect();
      return RetVal;
    }

    public static bool IsLogic(__Usual u) {
      bool RetVal = u.IsLogic;
      return RetVal;
    }
    public static unsafe uint FWriteLine(void* pHandle, string c) {
      // The count is c.Length + 2, for the CR/LF added.
      uint RetVal = Functions.FWrite(pHandle, c + '\r' + '\n', (uint)(c.Length + 2));
      return RetVal;
    }

    public static unsafe uint FWriteLine(void* pHandle, string c, uint dwCount) {
      // At most dwCount characters of c, then CR/LF.
      string cLine = (dwCount < c.Length ? c.Substring(0, (int)dwCount) : c) + "\r\n";
      // For "hello" with dwCount 3, "hel\r\n" is written with a count of 5.
      uint RetVal = Functions.FWrite(pHandle, cLine, (uint)cLine.Length);
      return RetVal;
    }

    public static unsafe uint FWriteLine3(void* pHandle, string c, uint dwCount) {
      uint RetVal = Functions.FWriteLine(pHandle, c, dwCount);
      return RetVal;
    }
    public static string CryptA(ref string cSource, string cKey) {
      // Replaces the caller's string with the encrypted text and also returns it.
      cSource = Crypt(cSource, cKey);
      string RetVal = cSource;
      return RetVal;
    }

    /// <summary>
    /// Letters are matched case-insensitively anywhere in the string, so "rh" gives FA_READONLY
    /// combined with FA_HIDDEN. Unknown letters are ignored, and "C" sets bit 2048. A number is
    /// used as the mask and NIL gives 0. Any other type throws an ArgumentError.
    /// </summary>
    public static uint GetFAttr(__Usual uxFileAttr) {
      uint dwAttributes, RetVal;
		string cTemp = "";

      dwAttributes = 0;
      if ( uxFileAttr.IsString ) {
        cTemp = ((string)uxFileAttr).ToUpperInvariant();
        if ( InStr("A", cTemp) ) {
            dwAttributes |= FC.FA_ARCHIVE;
        }
        if ( InStr("C", cTemp) ) {
            dwAttributes |= 2048u;
        }
        if ( InStr("D", cTemp) ) {
            dwAttributes |= FC.FA_DIRECTORY;
        }
        if ( InStr("H", cTemp) ) {
            dwAttributes |= FC.FA_HIDDEN;
        }
        if ( InStr("R", cTemp) ) {
            dwAttributes |= FC.FA_READONLY;
        }
        if ( InStr("S", cTemp) ) {
            dwAttributes |= FC.FA_SYSTEM;
        }
        if ( InStr("V", cTemp) ) {
            dwAttributes |= FC.FA_VOLUME;
        }
      } else if (uxFileAttr.IsNumeric) {
        dwAttributes = (uint)uxFileAttr;
      } else {
        if ( __Usual.__InexactNotEquals(uxFileAttr, __Usual._NIL) ) {
            throw Error.ArgumentError("GetFAttr", "uxFileAttr", 1, new __Array(new __Usual[] { uxFileAttr }));
        }
      }
      RetVal = dwAttributes;
      return RetVal;
    }

    public static bool NetErr() {
      bool RetVal = State.NetErr;
      return RetVal;
    }

    /// <summary>
    /// Returns the previous flag and stores the new one in State.
    /// </summary>
    public static bool NetErr(bool l) {
      bool RetVal;
      bool lOldSetting = NetErr();
      State.NetErr = l;
      RetVal = lOldSetting;
      return RetVal;
    }

    /// <summary>
    /// Like At but case-insensitive, so AtC("B", "abc") is 2.
    /// </summary>
    public static uint AtC(string cSearch, string cTarget) {
      uint RetVal;

      if (!String.IsNullOrEmpty(cSearch)) {
        RetVal = (uint)(cTarget.IndexOf(cSearch, StringComparison.OrdinalIgnoreCase) + 1);
      } else {
        RetVal = 0;
      }
      return RetVal;

    }

    public static string WorkDir() {
      string RetVal;

      string cDir = "";
      // The folder of the assembly that called WorkDir, not that of the executable or the current
      // directory.
      cDir = Path.GetDirectoryName(System.Reflection.Assembly.GetCallingAssembly().ManifestModule.FullyQualifiedName);
      // A trailing separator is added when missing, so the result can be joined directly with a
      // file name.
      if (cDir[cDir.Length - 1] != Path.DirectorySeparatorChar) {	// add trailing slash
        cDir = cDir + Path.DirectorySeparatorChar;
      }
      RetVal = cDir;
      return RetVal;
    }

    public static __Symbol String2Atom(string s) {
      __Symbol RetVal = new __Symbol(s);
      return RetVal;
    }

    public static __Symbol ConcatAtom(__Symbol s1, __Symbol s2) {
      __Symbol RetVal = new __Symbol(s1, s2);
      return RetVal;
    }

    public static __Symbol ConcatAtom3(__Symbol s1, __Symbol s2, __Symbol s3) {
      __Symbol RetVal = new __Symbol(s1, s2, s3);
      return RetVal;
    }

    public static uint MaxAtom() {
      uint RetVal = __Symbol.MaxAtom();
      return RetVal;
    }

    /// <summary>
    /// Values that are not exceptions are wrapped in VulcanWrappedException so they can be thrown.
    /// Catch blocks such as the one in DBAppDelim unwrap them. It never returns normally.
    /// </summary>
    public static __Usual _Break(__Usual expr) {
      object oBreak = __Usual.ToObject(expr);
      if (!(oBreak is System.Exception)) {
          oBreak = new Vulcan.Internal.VulcanWrappedException(oBreak);
      }
      throw (System.Exception)oBreak;
    }
    public static uint ErrorLevel() {
      uint RetVal = errorLevel;
      return RetVal;
    }
    /// <summary>
    /// Stores the new level and returns the old one.
    /// </summary>
    public static uint ErrorLevel(uint dwNewSetting) {
      uint RetVal;
      uint nOld = errorLevel;
      errorLevel = dwNewSetting;
      RetVal = nOld;
      return RetVal;
    }
    public static string GetEnv(string c) {
      // Returns null when the variable is not set.
      string RetVal = Environment.GetEnvironmentVariable(c);
      return RetVal;
    }
    public static string NetName() {
      string RetVal = Environment.MachineName;
      return RetVal;
    }

    public static void _Quit() {
      System.Diagnostics.Process pCurrentProcess = System.Diagnostics.Process.GetCurrentProcess();
      // Only asks the main window to close and returns at once; the process itself is not ended
      // here.
      pCurrentProcess.CloseMainWindow();
    }

    public static string _ExecName() {
      string RetVal = Application.ExecutablePath;
      return RetVal;
    }

    #region ClipperFunctions
    [ClipperCallingConvention(new[] { "nFieldPos", "cFileName" })]
    public static __Usual BLOBImport(params __Usual[] a) {
      __Usual RetVal;
      __Usual u_nFieldPos, u_cFileName;

      if (a != null && a.Length > 0) {
        u_nFieldPos = a[0];
        if (a.Length > 1) {
          u_cFileName = a[1];
        } else {
          u_cFileName = __Usual._NIL;
        }
      } else {
        u_nFieldPos = __Usual._NIL;
        u_cFileName = __Usual._NIL;
      }

      bool lResult = VODBFilePut((uint)u_nFieldPos, (string)u_cFileName);
      if (!lResult) {
        DoError("BLOBIMPORT");
      }
      RetVal = lResult;
      return RetVal;
    }
    #endregion
    public static string ExecName(bool lFull) {
      string RetVal;
      uint nPos;
      string cExec = "";
      cExec = Functions._ExecName();
      if (!lFull) {	// we want just the name
        // Only a backslash is searched for, so "C:\app\run.exe" gives "run.exe" when lFull is
        // false, while a path using "/" is returned whole.
        nPos = RAt("\\", cExec);
        if (nPos != 0) {
          cExec = SubStr2(cExec, nPos + 1);
        }
      }
      RetVal = cExec;
      return RetVal;
    }

    public static string TruePath(string cFile) {
      string RetVal;
      uint nPos;
      string cFullPath = "";
      // Keeps everything up to and including the last backslash (or slash), so "C:\a\b.txt" gives
      // "C:\a\". A name with no folder is returned as is.
      nPos = Math.Max(RAt("\\", cFile), RAt("/", cFile));
      if (nPos == 0) {
        cFullPath = cFile;
      } else {
        cFullPath = SubStr(cFile, 1, nPos);
      }
      RetVal = cFullPath;
      return RetVal;
    }

    public static string GetMimeType(string sFileName) {
      string RetVal;
      uint nPos;
      string sExtension = "";
      nPos = RAt2(".", sFileName);
      if (nPos != 0) {
        // The key includes the dot, as in ".pdf". A name for which RAt2 gives 0 is used whole as
        // the key.
        sExtension = SubStr(sFileName, nPos);
      } else {
        sExtension = sFileName;
      }
      // A missing key makes Registry.GetValue return null, and a missing value returns the ""
      // default. Convert.ToString gives an empty string in both cases.
      RetVal = Convert.ToString(Registry.GetValue(@"HKEY_CLASSES_ROOT\" + sExtension, "Content Type", ""));
      return RetVal;
    }
    public static bool SetRTRegInt(string cSubKey, string cKeyName, uint nKeyVal) {
      bool RetVal;
      string cVOAppsKey = "";
      cVOAppsKey = "HKEY_LOCAL_MACHINE\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
      // A non-empty cSubKey is appended below the base key; an empty or null one uses the base key
      // itself.
      if (!String.IsNullOrEmpty(cSubKey)) {
        cVOAppsKey = cVOAppsKey + @"\" + cSubKey;
      }
      try {
        // Under HKEY_LOCAL_MACHINE, the value is only updated when it already exists. Any
        // exception, such as missing write access, is swallowed.
        if (Registry.GetValue(cVOAppsKey, cKeyName, null) != null) {
          Registry.SetValue(cVOAppsKey, cKeyName, nKeyVal);
        }
      } catch (Exception) {
      }
      cVOAppsKey = "HKEY_CURRENT_USER\\Software\\ComputerAssociates\\CA-Visual Objects Applications";
      if (!String.IsNullOrEmpty(cSubKey)) {
        cVOAppsKey = cVOAppsKey + @"\" + cSubKey;
      }
      try {
        // Under HKEY_CURRENT_USER the value is always written, and Registry.SetValue creates the
        // key when needed. Errors are swallowed here too.
        Registry.SetValue(cVOAppsKey, cKeyName, nKeyVal);
      } catch (Exception) {
      }
      // The result only shows whether the HKEY_CURRENT_USER value can be read back afterwards.
      RetVal = (Registry.GetValue(cVOAppsKey, cKeyName, null) != null);
      return RetVal;
    }
  }
}
