// Stand-in for the console part of the Win32 API library, on System.Console. The standard handles
// are the numbers of the runtime's file layer (STD_INPUT_HANDLE -10, STD_OUTPUT_HANDLE -11,
// STD_ERROR_HANDLE -12), so FWrite on them reaches the process's standard streams. The process
// starts with its terminal as console; FreeConsole detaches it and AllocConsole attaches it again.
using System;

namespace VulcanVOWin32APILibrary
{
    public static unsafe partial class Functions
    {
        private static bool _lHasConsole = true;

        // A console output handle: standard output or error of an attached console, 32-bit as in the file layer.
        private static bool _IsConsoleOutput(void* hConsoleOutput)
        {
            int nHandle = unchecked((int)((IntPtr)hConsoleOutput).ToInt64());
            return _lHasConsole && (nHandle == -11 || nHandle == -12);
        }

        /// <summary>The handle of STD_INPUT_HANDLE, STD_OUTPUT_HANDLE or STD_ERROR_HANDLE; null when the process has no console.</summary>
        public static void* GetStdHandle(uint nStdHandle)
        {
            int nHandle = unchecked((int)nStdHandle);
            return _lHasConsole && nHandle <= -10 && nHandle >= -12 ? (void*)(IntPtr)nHandle : null;
        }

        /// <summary>Gives the process a console; fails when it has one.</summary>
        public static bool AllocConsole()
        {
            if (_lHasConsole)
                return false;
            return _lHasConsole = true;
        }

        /// <summary>Detaches the process from its console; fails when it has none.</summary>
        public static bool FreeConsole()
        {
            if (!_lHasConsole)
                return false;
            _lHasConsole = false;
            return true;
        }

        /// <summary>Moves the cursor to the COORD packed in dwCursorPosition: Y in the high 16 bits, X in the low 16 bits.</summary>
        public static bool SetConsoleCursorPosition(void* hConsoleOutput, uint dwCursorPosition)
        {
            if (!_IsConsoleOutput(hConsoleOutput))
                return false;
            try
            {
                System.Console.SetCursorPosition((short)(dwCursorPosition & 0xFFFF), (short)(dwCursorPosition >> 16));
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;   // outside the screen buffer
            }
        }

        /// <summary>
        /// Sets the colours of what is written next: the foreground in the low nibble, the background
        /// in the next (bits blue 1, green 2, red 4, intensity 8, the numbering of ConsoleColor).
        /// </summary>
        public static bool SetConsoleTextAttribute(void* hConsoleOutput, ushort wAttributes)
        {
            if (!_IsConsoleOutput(hConsoleOutput))
                return false;
            System.Console.ForegroundColor = (ConsoleColor)(wAttributes & 0x0F);
            System.Console.BackgroundColor = (ConsoleColor)((wAttributes >> 4) & 0x0F);
            return true;
        }

        /// <summary>Sets the title of the console window (the terminal's title).</summary>
        public static bool SetConsoleTitle(Vulcan.__Psz lpConsoleTitle)
        {
            if (!_lHasConsole)
                return false;
            System.Console.Title = lpConsoleTitle.ToString();
            return true;
        }
    }
}
