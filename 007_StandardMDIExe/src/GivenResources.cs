/*
 * Groups dialog control ID constants into one static class per dialog, so each dialog's IDs are
 * reached through its own class name.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.VO;

namespace StandardMDI.Exe
{
    public static class HelpAboutResources
    {
        /// <summary>
        /// Internal, so only code in this assembly can use these IDs.
        /// </summary>
        internal const int HELPABOUT_PUSHBUTTON1 = 101;
        internal const int HELPABOUT_FIXEDBITMAP1 = 102;
        internal const int HELPABOUT_ABOUTTEXT = 100;
    }

    public static class SplashScreenResources
    {
        internal const int SPLASHSCREEN_SPLASHBMP = 100;
        internal const int SPLASHSCREEN_SPLASHTEXT = 101;
    }

    public static class MailDialogResources
    {
        /// <summary>
        /// Same name as the HelpAboutResources constant but a different value; each is read through
        /// its own class, so they never clash.
        /// </summary>
        internal const int HELPABOUT_PUSHBUTTON1 = 104;
        internal const int MAILDLG_RICHEDIT1 = 100;
        internal const int MAILDLG_PBSEND = 102;
        internal const int MAILDLG_PBCANCEL = 101;
    }

}
