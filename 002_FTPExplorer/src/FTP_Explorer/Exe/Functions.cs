//------------------------------------------------------------------------------
// Functions 'U'
//------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;
using Vulcan;
using Vulcan.VO;
using static QuasaTecFuncs.Functions;

#pragma warning disable 1591

namespace FTP_Explorer.Exe
{
    /// <summary>
    /// Application-wide static state and helper routines: a WinINet FTP search wrapper that reports
    /// server errors, the program's startup routine, message boxes, a drive list, the Windows
    /// language name, a ShellExecute wrapper and string utilities.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Static, so every caller shares one value; SetPunktAlsKomma reads it and may replace it.
        /// </summary>
        public static bool lPunktAlsKomma;

        /// <summary>
        /// Returns the flag's previous value and replaces it only when the argument is a logical,
        /// so a call with no argument or a non-logical one just queries it; e.g. flag false, call
        /// with true returns false and leaves the flag true.
        /// </summary>
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "lTrue" })]
        public static __Usual SetPunktAlsKomma(params __Usual[] args)
        {
            __Usual uLogic = default(__Usual);
            // The argument is optional: a missing one stays NIL, which IsLogic rejects.
            if (args != null && args.Length > 0) uLogic = args[0];
            bool StartValue = lPunktAlsKomma;
            if (IsLogic(uLogic))
            { 
                lPunktAlsKomma = (bool)uLogic;
            }
            return (__Usual)StartValue;    
        }

        public static Vulcan.VO.App ogApp;



        /// <summary>
        /// Passed as the third argument of every LoadResString call here, so the captions of ErrBox
        /// and WarnBox and the drive description in GetDriveList depend on it.
        /// </summary>
        public static IntPtr nPLangHandle;


        // WININET's InternetGetLastResponseInfoA, from the Win32 API library
        public static unsafe bool InternetGetLastResponseInfo(
    uint* lpdwError,
    void* lpszBuffer,
    uint* lpdwBufferLength) => VulcanVOWin32APILibrary.Functions.InternetGetLastResponseInfo(lpdwError, lpszBuffer, lpdwBufferLength);


        /// <summary>
        /// Wraps FtpFindFirstFile; on failure with the extended-error code it asks WinINet for the
        /// server's last response and shows it in an error box. The handle is returned either way,
        /// so the caller must still test it for zero.
        /// </summary>
        public static unsafe void* wIFXFtpFindFirstFile(void* hConnect, __Psz lpszFile, Vulcan.VO._WINWIN32_FIND_DATA* lpfd, uint dwFlags, uint dwContext)
        {



            void* FTPFile = VulcanVOWin32APILibrary.Functions.FtpFindFirstFile(hConnect, lpszFile, lpfd, dwFlags, dwContext);
            // A zero handle means the search failed or found nothing; only then is GetLastError
            // read, before any other API call can overwrite it.
            if ((IntPtr)FTPFile == IntPtr.Zero)
            {
                uint err = VulcanVOWin32APILibrary.Functions.GetLastError();
                // ERROR_INTERNET_EXTENDED_ERROR
                if (err == 12003u)
                {

                    /*
* Here we get the InternetErrorsConstants.ERROR_INTERNET_EXTENDED_ERROR = 12003 error code which is general error
* and means a error of the FTP protocol. You must ask the server than for the error code and message:
*/

                    string ErrorMessage = "";
                    // Passed by address, so the API can replace the buffer size with the length of
                    // the text it wrote; Mem2String then reads only that many bytes.
                    uint BufferLen = 1024;
                    void* Buffer = QuasaTecFuncs.Functions.MemAlloc(BufferLen);


                    //Then these API-Call to get the last response and the error code...
                    InternetGetLastResponseInfo(&err, Buffer, &BufferLen);

                    // err was also overwritten by the call above with the server's own error code,
                    // but only the message text is used.
                    ErrorMessage = QuasaTecFuncs.Functions.Mem2String(Buffer, BufferLen);

                    new Vulcan.VO.ErrorBox(default(__Usual), ErrorMessage).Show();

                    // Freed only after Mem2String has copied the text into a managed string.
                    QuasaTecFuncs.Functions.MemFree(Buffer);

                }
            }

            // Zero when the search failed, whether or not a message was shown.
            return FTPFile;
        }


        //here we override the start procedure of VOGUIClasses.App and use this as startup
        [STAThread]
        public static void Start()
        {

            // Globals must exist before the application object is built and are torn down only
            // after it has been released below.
            Module1.__InitGlobals();

            VulcanApp App = null;
            try
            {
                App = new VulcanApp();
                App.Start();
            }
            catch (Exception exc)
            {
                // An exception from the application is shown instead of ending the process, and
                // the cleanup below still runs.
                new Vulcan.VO.ErrorBox(default(__Usual), exc.ToString()).Show();
            }

            //~ Destroy the class instance
            App = null;
            Module1.__ExitGlobals();

            // Collecting and then waiting for finalizers lets objects released above be finalized
            // before Start returns.
            System.GC.Collect();

            // Wait for finalizers
            System.GC.WaitForPendingFinalizers();

        }



        /// <summary>
        /// Returns true only when the box returns IDYES (6); because the second button is the
        /// default, pressing Enter answers No.
        /// </summary>
        public static bool NoYesBox(Vulcan.VO.Window oWindow, string cCaption, string cMessage)
        {
            // Anfrage auf Bestätigung mit Rückgabe von TRUE wenn bestätigt. Default NEIN
            InfoBox oBox = new InfoBox((__Usual)oWindow, cCaption, cMessage);
            // Yes/No buttons, question icon, second button is default
            oBox.TYPE = (__Usual)(4 | 32 | 256);
            // 6 = Yes
            bool lConfirmed = oBox.Show() == (__Usual)6;
            oBox = null;
            return lConfirmed;
        }


        /// <summary>
        /// Same as NoYesBox except that Yes is the default button, so pressing Enter confirms.
        /// </summary>
        public static bool YesNoBox(Vulcan.VO.Window oWindow, string cCaption, string cMessage)
        {
            // Anfrage auf Bestätigung mit Rückgabe von TRUE wenn bestätigt. Default JA
            InfoBox oBox = new InfoBox((__Usual)oWindow, cCaption, cMessage);
            // Yes/No buttons, question icon, first button is default
            oBox.TYPE = (__Usual)(4 | 32);
            // 6 = Yes
            bool lConfirmed = oBox.Show() == (__Usual)6;
            oBox = null;
            return lConfirmed;
        }


        /// <summary>
        /// Shows the message with a caption from LoadResString (id 1028) and returns NIL once the
        /// box is closed.
        /// </summary>
        public static unsafe __Usual ErrBox(Vulcan.VO.Window oWindow, string cMessage)
        {
            // Standard Fehlermeldungsfenster
            InfoBox oBox = new InfoBox((__Usual)oWindow, LoadResString("Fehler", 1028, (__Usual)nPLangHandle), cMessage);
            // OK button, stop icon
            oBox.TYPE = (__Usual)16;
            oBox.Show();
            oBox = null;
            return default(__Usual);
        }


        /// <summary>
        /// Works like ErrBox; only the caption resource differs (id 1038).
        /// </summary>
        public static unsafe __Usual WarnBox(Vulcan.VO.Window oWindow, string cMessage)
        {
            // Standard Warnungsfenster
            InfoBox oBox = new InfoBox((__Usual)oWindow, LoadResString("Warnung", 1038, (__Usual)nPLangHandle), cMessage);
            // OK button, stop icon
            oBox.TYPE = (__Usual)16;
            oBox.Show();
            oBox = null;
            return default(__Usual);
        }

        //Get logical Volumes which have a root directory
        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        public static unsafe __Usual GetDriveList(params __Usual[] args)
        {
            // Collects every unmanaged string String2Psz creates, so the finally block can release
            // them all even when an exception escapes.
            List<IntPtr> pszList = new List<IntPtr>();
            try
            {
                __Array aDrives;
                string cDrive = "";
                aDrives = new __Array(new __Usual[0]);
                // Asc("A") is 65, so nOffset is 64 and nOffset + i for i = 26 down to 1 gives the
                // letters Z down to A; the drives are therefore listed in descending letter order.
                // After i reaches 1, i-- gives 0, the test fails and the unsigned counter never
                // wraps.
                uint nOffset = QuasaTecFuncs.Functions.Asc("A") - 1u;
                for (uint i = 26u; i >= 1u; i--)
                { 
                    cDrive = QuasaTecFuncs.Functions.Chr(nOffset + i) + ":";
                    // GetDriveType needs a root path with a trailing backslash, e.g. "C:\".
                    uint nDriveType = VulcanVOWin32APILibrary.Functions.GetDriveType(new __Psz(Vulcan.Internal.CompilerServices.String2Psz(cDrive + "\\", pszList)));
                    // 0 = unknown drive, 1 = no root directory
                    if (nDriveType != 0u && nDriveType != 1u)
                    {
                        //one row per drive has:
                        //path, descriprion, emtpy1 for creation date, emtpy2 for timestamp and emtpy 3 for size
                        QuasaTecFuncs.Functions.AAdd(aDrives, (__Usual)new __Array(new __Usual[] {
                            (__Usual)("[" + QuasaTecFuncs.Functions.Chr(nOffset + i) + ":]")
                        , (__Usual)LoadResString("<Laufwerk>", 1070, (__Usual)nPLangHandle)
                        , (__Usual)__VODate.NullDate()
                        , (__Usual)""
                        , (__Usual)""
                        }));
                    }
                }
                // A file system without drive letters has its root in their place.
                if (QuasaTecFuncs.Functions.ALen(aDrives) == 0u)
                {
                    // Yields a single row such as "[\]" or "[/]", with the same five-column shape
                    // as a drive row.
                    QuasaTecFuncs.Functions.AAdd(aDrives, (__Usual)new __Array(new __Usual[] { (__Usual)("[" + System.IO.Path.DirectorySeparatorChar + "]"),
                        (__Usual)LoadResString("<Laufwerk>", 1070, (__Usual)nPLangHandle), (__Usual)__VODate.NullDate(), (__Usual)"", (__Usual)"" }));
                }
                // The finally block still runs after this return, so the pointer strings are
                // released even on success.
                return (__Usual)aDrives;
            }
            finally
            {
                Vulcan.Internal.CompilerServices.String2PszRelease(pszList);
            }
        }

        //Get language used by Windows
        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        public static unsafe string GetSystemLanguage(params __Usual[] args)
        {
            __Psz pTemp;
            string cTemp = "";
            string cLanguage = "";
            // Six bytes fit the four hex digits of a language id plus the terminator; the same 6
            // is passed below as the buffer size.
            pTemp = (__Psz)QuasaTecFuncs.Functions.MemAlloc(6u);
            // primary language 0 with the system default sublanguage (2), locale info 1 = language id
            VulcanVOWin32APILibrary.Functions.GetLocaleInfo(VulcanVOWin32APILibrary.Functions.MAKELCID(
                (__Usual)VulcanVOWin32APILibrary.Functions.MAKELANGID((__Usual)0, (__Usual)2)
                , (__Usual)0)
            , 1u
            , pTemp
            , 6);
            // The text is compared exactly against the codes below, e.g. "0407" becomes "German".
            cTemp = QuasaTecFuncs.Functions.Psz2String(pTemp);
            // The buffer can be freed here because Psz2String has already copied the text.
            QuasaTecFuncs.Functions.MemFree((void*)pTemp);
            if (cTemp == "0407")
            { 
                cLanguage = "German";
            }
            else if (cTemp == "0410")
            { 
                cLanguage = "Italian";
            }
            else if (cTemp == "0405")
            { 
                cLanguage = "Czech";
            }
            else if (cTemp == "0406")
            { 
                cLanguage = "Danish";
            }
            else if (cTemp == "0413")
            { 
                cLanguage = "Dutch";
            }
            else if (cTemp == "0C09")
            { 
                cLanguage = "English (Australia)";
            }
            else if (cTemp == "0809")
            { 
                cLanguage = "English (Britain)";
            }
            else if (cTemp == "1009")
            { 
                cLanguage = "English (Canada)";
            }
            else if (cTemp == "1809")
            { 
                cLanguage = "English (Ireland)";
            }
            else if (cTemp == "1409")
            { 
                cLanguage = "English (New Zealand)";
            }
            else if (cTemp == "1C09")
            { 
                cLanguage = "English (South Africa)";
            }
            else if (cTemp == "0409")
            { 
                cLanguage = "English (US)";
            }
            else if (cTemp == "040B")
            { 
                cLanguage = "Finnish";
            }
            else if (cTemp == "040C")
            { 
                cLanguage = "French";
            }
            else if (cTemp == "0408")
            { 
                cLanguage = "Greece";
            }
            else if (cTemp == "040E")
            { 
                cLanguage = "Hungarian";
            }
            else if (cTemp == "0814")
            { 
                cLanguage = "Norwegian";
            }
            else if (cTemp == "0415")
            { 
                cLanguage = "Polish";
            }
            else if (cTemp == "0816")
            { 
                cLanguage = "Portuguese (Portugal)";
            }
            else if (cTemp == "0416")
            { 
                cLanguage = "Portuguese (Brazil)";
            }
            else if (cTemp == "0419")
            { 
                cLanguage = "Russian";
            }
            else if (cTemp == "080A")
            { 
                cLanguage = "Spanish (Mexico)";
            }
            else if (cTemp == "0C0A")
            { 
                cLanguage = "Spanish (Modern Sort)";
            }
            else if (cTemp == "040A")
            { 
                cLanguage = "Spanish (Traditional Sort)";
            }
            else if (cTemp == "041D")
            { 
                cLanguage = "Swedish";
            }
            else if (cTemp == "041F")
            { 
                cLanguage = "Turkey";
            }
            else if (cTemp == "0411")
            { 
                cLanguage = "Japanese";
            }
            else if (cTemp == "0412")
            { 
                cLanguage = "Korean";
            }
            else if (cTemp == "0804")
            { 
                cLanguage = "Chinese (PRC)";
            }
            else if (cTemp == "0404")
            { 
                cLanguage = "Chinese (Taiwan)";
            }
            else
            { 
                // Any code not listed above gives "Unknown".
                cLanguage = "Unknown";
            }

            return cLanguage;    
        }

        //Check if Window is destroyed already...
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "oWindowObj" })]
        public static bool IsDestroyed(params __Usual[] args)
        {
            __Usual oWindow = default(__Usual);
            if (args != null && args.Length > 0) oWindow = args[0];
            // True when the argument is not an object or equals NIL, so a call with no argument
            // also returns true.
            return !IsObject(oWindow) || !__Usual.__InexactNotEquals(oWindow, default(__Usual));
        }

        //make sure the window is on topmost position or to be display over parenet


        public static Vulcan.VO.Window AdjustWindowTop(Vulcan.VO.Window oWindow)
        {
            // Positions are measured up from the bottom edge, so y = container height minus window
            // height puts the window's top at the container's top. With no owner, or an App owner,
            // the container is the screen (metric 1 is the screen height); e.g. a 768-pixel screen
            // and a 300-pixel window give y = 468.
            if (oWindow.Owner == default(__Usual) || ClassName(__Usual.ToObject(oWindow.Owner)) == new __Symbol("APP"))
            {
                oWindow.Origin = (__Usual)new Vulcan.VO.Point((__Usual)0, (__Usual)(int)((__Usual)VulcanVOWin32APILibrary.Functions.GetSystemMetrics(1) - IVarGet(__Usual.ToObject(oWindow.Size), "Height")));
            }
            else
            {
                // With a window owner, the owner's canvas height takes the place of the screen
                // height.
                oWindow.Origin = (__Usual)new Vulcan.VO.Point((__Usual)0, (__Usual)(int)(IVarGet(__Usual.ToObject(IVarGet(__Usual.ToObject(oWindow.Owner), "CanvasArea")), "Height") - IVarGet(__Usual.ToObject(oWindow.Size), "Height")));
            }

            // Returns the same window so the call can be chained.
            return oWindow;
        }


        //Open an external document
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "oWindow", "cFile", "cOperation", "cParameters", "cDirectory" })]
        public static unsafe __Usual DocumentExecute(params __Usual[] args)
        {
            // Every argument is optional; missing ones stay NIL and are given defaults below.
            __Usual oWindow = default(__Usual), cFile = default(__Usual), cOperation = default(__Usual), cParameters = default(__Usual), cDirectory = default(__Usual);
            if (args != null && args.Length > 0) oWindow = args[0];
            if (args != null && args.Length > 1) cFile = args[1];
            if (args != null && args.Length > 2) cOperation = args[2];
            if (args != null && args.Length > 3) cParameters = args[3];
            if (args != null && args.Length > 4) cDirectory = args[4];
            void* pOp, pFile = null, pParam, pDir = null;
            void* hwnd;
            __Usual uRetVal;
            // Only a WINDOW instance supplies a parent handle; anything else passes zero.
            if (IsInstanceOfUsual(oWindow, "WINDOW"))
            { 
                hwnd = (void*)__InternalSend(oWindow, "Handle", new __Usual[0]);
            }
            else
            { 
                hwnd = (void*)IntPtr.Zero;
            }

            if (IsString(cFile))
            { 
                // Each string goes to unmanaged memory and is freed after ShellExecute returns.
                pFile = CopyString2Ptr((string)cFile);
            }

            // An empty or missing verb falls back to "open".
            if (!IsString(cOperation) || QuasaTecFuncs.Functions.Empty(cOperation))
            { 
                cOperation = (__Usual)"open";
            }

            pOp = CopyString2Ptr((string)cOperation);
            if (IsString(cParameters))
            { 
                pParam = CopyString2Ptr((string)cParameters);
            }
            else
            { 
                pParam = (void*)IntPtr.Zero;
            }

            if (!IsString(cDirectory) || QuasaTecFuncs.Functions.Empty(cDirectory))
            { 
                // A missing directory becomes the file's folder, e.g. "C:\Docs\a.txt" gives
                // "C:\Docs".
                cDirectory = (__Usual)GetPathFromFileName((string)cFile);
            }

            if (IsString(cDirectory))
            { 
                pDir = CopyString2Ptr((string)cDirectory);
            }

            // 5 = SW_SHOW
            // The result is the raw ShellExecute return value, passed through unchanged.
            uRetVal = (__Usual)VulcanVOWin32APILibrary.Functions.ShellExecute(hwnd, pOp, pFile, pParam, pDir, 5);
            // Each buffer is freed only if it was allocated; pointers never set stay zero and are
            // skipped. A ShellExecute result above 32 means success.
            if ((IntPtr)pFile != IntPtr.Zero)
            {
                QuasaTecFuncs.Functions.MemFree(pFile);
            }
            if ((IntPtr)pOp != IntPtr.Zero)
            {
                QuasaTecFuncs.Functions.MemFree(pOp);
            }
            if ((IntPtr)pParam != IntPtr.Zero)
            {
                QuasaTecFuncs.Functions.MemFree(pParam);
            }
            if ((IntPtr)pDir != IntPtr.Zero)
            {
                QuasaTecFuncs.Functions.MemFree(pDir);
            }
            return uRetVal;    
        }

        //copy string to pointer
        public static unsafe void* CopyString2Ptr(string cString)
        {
            void* pRet;
            uint dwLen;
            // One extra byte is reserved for the terminating zero.
            dwLen = (uint)(cString.Length + 1);
            pRet = QuasaTecFuncs.Functions.MemAlloc(dwLen);
            if ((IntPtr)pRet != IntPtr.Zero)
            { 
                // Skipped when the allocation fails, in which case zero is returned; the caller
                // owns the block and frees it with MemFree.
                QuasaTecFuncs.Functions.MemCopyString(pRet, cString + "\0", dwLen);
            }

            return pRet;    
        }

        //Extract Pathname from Filename
        public static string GetPathFromFileName(string cFileName)
        {
            uint dwPos = (uint)0;
            string cPath = "";
            // RAt gives the 1-based position of the last backslash; e.g. "C:\Docs\a.txt" gives 8,
            // and Left with 7 returns "C:\Docs". A root file like "C:\a.txt" gives "C:" without
            // the backslash, and a name with no backslash gives "".
            if ((dwPos = QuasaTecFuncs.Functions.RAt("\\", cFileName)) > 0u)
            { 
                cPath = QuasaTecFuncs.Functions.Left(cFileName, dwPos - 1u);
            }
            else
            { 
                cPath = "";
            }

            return cPath;    
        }


        [Vulcan.Internal.ClipperCallingConvention(new string[] { })]
        public static bool IsShiftKeyPressed(params __Usual[] args)
        {
            int iKeyState;
            // 16 = VK_SHIFT
            iKeyState = VulcanVOWin32APILibrary.Functions.GetKeyState(16) >> 15;
            return iKeyState != 0;    
        }

        //convert string to array



        //string function transfromed from large streams to array:
        public static __Array String2Array(string cList, string cDelimiter)
        {
            uint dwPos, dwDelLen, dwI;
            __Array aArr;
            uint dwLine;

            string cTemp = "";
            // An empty delimiter is treated as a comma.
            if (cDelimiter.Length == 0) cDelimiter = ",";
            aArr = new __Array(new __Usual[0]);
            dwPos = 1;
            dwDelLen = (uint)cDelimiter.Length;
            dwLine = 0;
            // At3 skips the dwPos - 1 characters already consumed and returns a 1-based position
            // in the whole string, or 0 when none is left. For "a, b,c" it finds 2 ("a", dwPos 3),
            // then 5 (" b" trimmed to "b", dwPos 6); the text after the loop adds "c".
            while ((dwI = QuasaTecFuncs.Functions.At3(cDelimiter, cList, dwPos - 1)) > 0)
            {
                cTemp = QuasaTecFuncs.Functions.Trim(QuasaTecFuncs.Functions.SubStr3(cList, dwPos, dwI - dwPos));
                dwPos = dwI + dwDelLen;
                QuasaTecFuncs.Functions.AAdd(aArr, (__Usual)cTemp);

                dwLine = dwLine + 1;
                //Refresh GUI every 100 lines to make application feel not hanging 
                if (dwLine % 100 == 0)
                {
                    // Runs once every 100 items while the loop is still going.
                    VulcanVOGUIClasses.Functions.ApplicationExec((__Usual)1);
                }
            }


            // The rest after the last delimiter always becomes the last item, so an empty string
            // gives one empty item and a trailing delimiter gives a final empty one.
            QuasaTecFuncs.Functions.AAdd(aArr, (__Usual)QuasaTecFuncs.Functions.Trim(QuasaTecFuncs.Functions.SubStr2(cList, dwPos)));
            return aArr;

        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] { "cString" })]
        public static __Usual ParmSubst(params __Usual[] args)
        {
            __Usual cString = default(__Usual);
            if (args != null && args.Length > 0) cString = args[0];
            string cRetVal = "";
            uint dwParmCount;
            uint dwI;
            string cParm = "";
            dwParmCount = (uint)args.Length;
            // With no arguments the result is ""; with one, the template is returned unchanged and
            // untrimmed.
            if (dwParmCount == 0u)
            { 
                return (__Usual)"";
            }

            if (dwParmCount == 1u)
            { 
                return cString;
            }

            // Only when there are substitutions is the template trimmed.
            cRetVal = QuasaTecFuncs.Functions.AllTrim((string)cString);
            for (dwI = 2u; dwI <= dwParmCount; dwI++)
            { 
                if (IsString(args[(int)dwI - 1]))
                { 
                    cParm = (string)args[(int)dwI - 1];
                }
                else if (IsNumeric(args[(int)dwI - 1]))
                { 
                    cParm = QuasaTecFuncs.Functions.AllTrim(QuasaTecFuncs.Functions.Str(args[(int)dwI - 1], (__Usual)(-1), (__Usual)(-1)));
                }
                else if (IsLogic(args[(int)dwI - 1]))
                { 
                    // Logicals are written as ".t." or ".f.".
                    cParm = (bool)args[(int)dwI - 1] ? ".t." : ".f.";
                }

                else
                { 
                    cParm = QuasaTecFuncs.Functions.AsString(args[(int)dwI - 1]);
                }

                // Argument n+1 replaces every "%n"; e.g. ParmSubst("File %1 of %2", "a.txt", 3)
                // gives "File a.txt of 3".
                cRetVal = QuasaTecFuncs.Functions.StrTran((__Usual)cRetVal, (__Usual)("%" + QuasaTecFuncs.Functions.NTrim((__Usual)(dwI - 1u))), (__Usual)cParm);
            }

            return (__Usual)cRetVal;    
        }
    }
}
