/*
 * Defines the application's named integer identifier constants and the Start routine that runs the
 * program. Start calls Module1.Init and then builds and runs an XApp. If that throws, it joins the
 * message of the exception and of each inner exception into one text and shows it in an ErrorBox.
 * It then calls Module1.Exit, forces a garbage collection, waits for pending finalizers and
 * returns the exit code.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.VO;

namespace StandardMDI.Exe
{
    public static class Functions
    {
        /// <summary>
        /// These are public compile-time constants, so other assemblies get the number copied in at
        /// build time; changing a value means rebuilding every assembly that uses it.
        /// </summary>
        public const int IDM_EmptyShellMenu_File_ID = 26881;
        public const int IDM_EmptyShellMenu_File_Open_ID = 26882;
        public const int IDM_EmptyShellMenu_File_Print_Setup_ID = 26884;
        public const int IDM_EmptyShellMenu_File_Exit_ID = 26886;
        public const int IDM_EmptyShellMenu_Help_ID = 26887;
        public const int IDM_EmptyShellMenu_Help_Index_ID = 26888;
        public const int IDM_EmptyShellMenu_Help_Using_Help_ID = 26889;
        public const int IDM_EmptyShellMenu_Help_About_ID = 26891;
        public const int IDM_StandardShellMenu_File_ID = 26845;
        public const int IDM_StandardShellMenu_File_Open_ID = 26846;
        public const int IDM_StandardShellMenu_File_Close_ID = 26847;
        public const int IDM_StandardShellMenu_File_Print_Setup_ID = 26850;
        public const int IDM_StandardShellMenu_File_Exit_ID = 26852;
        public const int IDM_StandardShellMenu_Edit_ID = 26853;
        public const int IDM_StandardShellMenu_Edit_Cut_ID = 26854;
        public const int IDM_StandardShellMenu_Edit_Copy_ID = 26855;
        public const int IDM_StandardShellMenu_Edit_Paste_ID = 26856;
        public const int IDM_StandardShellMenu_Edit_Insert_Record_ID = 26858;
        public const int IDM_StandardShellMenu_Edit_Delete_Record_ID = 26859;
        public const int IDM_StandardShellMenu_Edit_Go_To_Top_ID = 26861;
        public const int IDM_StandardShellMenu_Edit_Previous_ID = 26862;
        public const int IDM_StandardShellMenu_Edit_Next_ID = 26863;
        public const int IDM_StandardShellMenu_Edit_Go_To_Bottom_ID = 26864;
        public const int IDM_StandardShellMenu_View_ID = 26865;
        public const int IDM_StandardShellMenu_View_Form_ID = 26866;
        public const int IDM_StandardShellMenu_View_Table_ID = 26867;
        public const int IDM_StandardShellMenu_Window_ID = 26868;
        public const int IDM_StandardShellMenu_Window_Cascade_ID = 26869;
        public const int IDM_StandardShellMenu_Window_Tile_ID = 26870;
        public const int IDM_StandardShellMenu_Window_Close_All_ID = 26871;
        public const int IDM_StandardShellMenu_Help_ID = 26872;
        public const int IDM_StandardShellMenu_Help_Index_ID = 26873;
        public const int IDM_StandardShellMenu_Help_Context_Help_ID = 26874;
        public const int IDM_StandardShellMenu_Help_Using_Help_ID = 26875;
        public const int IDM_StandardShellMenu_Help_About_ID = 26877;
        public const int IDM_StandardShellMenu_File_Print_ID = 26849;
        public const int IDI_STANDARDICON = 101;
        public const int IDS_ERROR = 65520;
        public const int IDS_EXCHANGE_NOT_INSTALLED = 65521;
        public const int IDS_SAVE = 65522;
        /// <summary>
        /// As a constant, any code that tests this flag is decided at compile time, not at run
        /// time.
        /// </summary>
        public const bool __APPWIZ__MODSPLASHSCREEN = true;

        /// <summary>
        /// Has no effect: the body returns at once, as does CleanupShutdownHook below.
        /// </summary>
        static internal void InitStartupHook()
        {
            return;
        }

        static internal void CleanupShutdownHook()
        {
            return;
        }

        [STAThread]
        static public int Start()
        {
            // Module1.Init runs before the application object is built and Module1.Exit runs after it,
            // whether Start returned normally or threw; keep the pair around the try block.
            Module1.Init();
            // Never reassigned, so Start returns 0 on both the normal path and the
            // caught-exception path.
            int nExitCode = 0;
            try
            {
                var oApp = new XApp();
                oApp.Start();
            }
            catch (Exception ex)
            {
                var strMsg = "";
                strMsg = ex.Message;
                // Walks the inner-exception chain to its end; an outer message "A" wrapping "B"
                // gives "A\r\nB".
                while (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    strMsg = strMsg + "\r\n" + ex.Message;
                }
                // The error is only shown; it is not rethrown, so Module1.Exit below still runs.
                new ErrorBox(default(__Usual), strMsg).Show();
            }
            Module1.Exit();
            // The collection and the wait for finalizers come after Module1.Exit, so finalizers of
            // objects left by the application have run before Start returns.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return nExitCode;
        }
    }
}
