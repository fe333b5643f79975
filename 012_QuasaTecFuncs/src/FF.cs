using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using Vulcan;
using Vulcan.Internal;
using QuasaTecFuncs;

/// <summary>
/// Search cursor shared by all callers: aFiles holds the matches, curFile is a 1-based index into
/// it (0 means no file at cursor), attribs is the attribute mask of the last FFirst.
/// </summary>
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
internal class FF {
   internal static FileSystemInfo[] aFiles;

   internal static int             curFile;

   internal static FileAttributes  attribs;

   /// <summary>
   /// Shifts a file time by one hour when the file's time and the current time fall on opposite
   /// sides of DST, so it is shown in the current offset. Example: a winter file at 10:00 read
   /// during summer time reads 11:00.
   /// </summary>
   private static DateTime AdjustFileDateTime(DateTime dt) {
      bool lDstCurrent = DateTime.Now.IsDaylightSavingTime();

      // if either the file or the current time is during
      // Daylight Savings Time, without checking both of
      // these items, one hour will not be accurately adjusted

      if (dt.IsDaylightSavingTime()) {
         if (!(lDstCurrent))     // If now is NOT during DST Adjust the file datetime to current time
            dt = dt - new System.TimeSpan(1, 0, 0); // one hour less
      }
      else {
         if (lDstCurrent)        // If now is during DST Adjust the file time to current time
            dt = dt + new System.TimeSpan(1, 0, 0); // one hour more
      }



      return dt;
   }

   // Count of files in current directory matching sFile
   public static uint FFCount(string sFile, uint wAttr) {
      uint wCount = 0;

      if (Functions.FFirst(sFile, wAttr)) {
         wCount++;
         while (Functions.FNext()) {
            wCount++;
         }
         Functions.FFirst(sFile, wAttr);
      }
      return wCount;
   }

   // Size of file in bytes at cursor
   public static long FSize() {
      long nSize = 0;
      // Only FileInfo entries have a Length; directories merged in by FFirst give 0.
      if ((curFile > 0) && (aFiles[curFile - 1].GetType() == typeof(FileInfo))) {
         aFiles[curFile - 1].Refresh();
         nSize = ((FileInfo)(aFiles[curFile - 1])).Length;
      }
      return nSize;
   }

   // Find first file, get matching Attributes (optional)
   public static bool FFirst(string sFile, uint wAttr) {

      string sFileName = "";
      string sDir = "";

      //set default attributes
      if (wAttr == 0)
          wAttr = (uint)(FileAttributes.Archive|FileAttributes.ReadOnly|FileAttributes.Normal);
      else if (wAttr != 8u)
          wAttr |= (uint)(FileAttributes.Archive|FileAttributes.ReadOnly);

      // The cursor is cleared before the search, so a failed or empty search leaves curFile at 0
      // and FFirst returns false.
      aFiles   = null;     // reset cursor
      curFile  = 0;        // reset cursor
      attribs  = (FileAttributes) wAttr;  //we want ReadOnly,Archive also

      try {
         // Get the current file
         sDir = Path.GetDirectoryName(sFile);
         if (string.IsNullOrEmpty(sDir))
            sDir = Environment.CurrentDirectory;

         sFileName = Path.GetFileName(sFile);
         // Store all files in array
         aFiles = Array.ConvertAll(Functions._FindEntries(sDir, sFileName, false), s => new FileInfo(s));

         // Directories are listed only when the Directory bit is asked for, and they are appended
         // after all files.
         if ((wAttr & (uint) FileAttributes.Directory) != 0) {
            DirectoryInfo[] aFolders = Array.ConvertAll(Functions._FindEntries(sDir, sFileName, true), s => new DirectoryInfo(s));
            if (aFolders.Length > 0) {
               // Merge the arrays ...
               ArrayList allMyFiles = new ArrayList();
               allMyFiles.AddRange(aFiles);
               allMyFiles.AddRange(aFolders);
               // And convert to a new array
               aFiles = (FileSystemInfo[]) allMyFiles.ToArray(typeof(FileSystemInfo));
            }
         }
         if (aFiles.Length > 0) {
           curFile = 1;
           // The first entry may fail the attribute test, so the cursor moves on to the first
           // entry that passes.
           if (!__CheckAttribs())
              Functions.FNext();
         }
      }
      catch (PathTooLongException) {
         // Path errors are reported through FError instead of being thrown, and the cursor stays
         // empty.
         Functions.FError(206); //FFC_SPECIALERR+FFC_FILENAMETOOLONG
      }
      catch (DirectoryNotFoundException) {
         Functions.FError(3);
      }

      return (curFile > 0);
   }

   // Time of file at cursor
   public static string FTime() {
      string sTime = "";
      if (curFile > 0) {
         aFiles[curFile - 1].Refresh();

         sTime = Functions._TimeString(AdjustFileDateTime(aFiles[curFile - 1].LastWriteTime));
      }
      return sTime;
   }

   // Move cursor to next matching file (of any)
   public static bool FNext() {
      if (aFiles == null)  // no search, or past its last file
         return false;

      while (++curFile <= aFiles.Length) {
         if (__CheckAttribs())
            break;
      }

      if (curFile > aFiles.Length) {
         aFiles = null;    //reset cursor
         curFile = 0;      //reset cursor
      }

      return (curFile > 0);
   }

   /// <summary>
   /// Tests the entry at the cursor against attribs. Only the low 7 attribute bits are compared. An
   /// entry with none of them set always matches. Otherwise the entry must share a bit with
   /// attribs, and any Directory, Hidden or System bit it has must also be in attribs.
   /// </summary>
   private static bool __CheckAttribs() {
      bool lCheck = false, lReturn;

      FileAttributes wFileAttr;

      wFileAttr = aFiles[curFile - 1].Attributes;
      wFileAttr &= (FileAttributes)127;
      if (wFileAttr == 0)
         lReturn = true;
      else {
         if ((wFileAttr & attribs) != 0) {
            lCheck = true;
            if (((wFileAttr & FileAttributes.Directory) != 0) && (attribs & FileAttributes.Directory) == 0)
               lReturn = false;
            else if (((wFileAttr & FileAttributes.Hidden) != 0) && (attribs & FileAttributes.Hidden) == 0)
               lReturn = false;
            else if (((wFileAttr & FileAttributes.System) != 0) && (attribs & FileAttributes.System) == 0)
               lReturn = false;
            else
                lReturn = lCheck;
         }
         else
            lReturn = lCheck;
      }
      return lReturn;
  }

  // Date of file at cursor
  public static __VODate FDate() {
      __VODate dtReturn = default(__VODate);

      // Check if a file is available at cursor
      if (curFile > 0) {
         aFiles[curFile - 1].Refresh();
         dtReturn = (__VODate) AdjustFileDateTime(aFiles[curFile - 1].LastWriteTime);
      }

      return dtReturn;
   }

   
   // Filename of file at cursor
   public static string FName() {
      // Uses != 0 where the other accessors use > 0; curFile is never negative here, so the two
      // tests agree.
      string sName = (curFile != 0) ? aFiles[curFile - 1].Name : "";

      return    sName;
   }

   // Attribute of file at cursor
   public static uint FAttrib() {
      uint wAttr = 0;

      // Check if a file is available at cursor
      if (curFile > 0)
      {
         aFiles[curFile - 1].Refresh();
         wAttr = (uint)aFiles[curFile - 1].Attributes;
      }

      return wAttr;
   }
}
