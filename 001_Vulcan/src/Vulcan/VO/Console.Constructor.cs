using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
    // The rest of Console: its constructor, which takes the standard handles of the process's
    // console and makes a console first when the process has none.
    public partial class Console
    {
        private const uint STD_INPUT_HANDLE = unchecked((uint)-10);
        private const uint STD_OUTPUT_HANDLE = unchecked((uint)-11);
        private const uint STD_ERROR_HANDLE = unchecked((uint)-12);

        [Vulcan.Internal.ClipperCallingConvention(new string[] {})]
        public unsafe Console(params Vulcan.__Usual[] arguments)
        {
            void* hOut = Win32.GetStdHandle(STD_OUTPUT_HANDLE);
            if (hOut == null || (nint)hOut == (nint)(-1))
            {
                this.lNewConsole = Win32.AllocConsole();
            }
            this.hConOut = Win32.GetStdHandle(STD_OUTPUT_HANDLE);
            this.hConIn = Win32.GetStdHandle(STD_INPUT_HANDLE);
            this.hConErr = Win32.GetStdHandle(STD_ERROR_HANDLE);
        }
    }
}
