using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.VO;
using Xunit;
using Win32 = VulcanVOWin32APILibrary.Functions;

namespace Console.Tests
{
    public unsafe class ConsoleTests
    {
        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int fd2);
        [DllImport("libc")] private static extern int close(int fd);

        // What reaches file descriptor nFd (1 standard output, 2 standard error) while a runs.
        private static string Captured(int nFd, Action a)
        {
            string cFile = Path.GetTempFileName();
            using (FileStream fs = new FileStream(cFile, FileMode.Create))
            {
                int nSaved = dup(nFd);
                dup2((int)fs.SafeFileHandle.DangerousGetHandle(), nFd);
                try { a(); }
                finally { dup2(nSaved, nFd); close(nSaved); }
            }
            string s = File.ReadAllText(cFile);
            File.Delete(cFile);
            return s;
        }

        // The example run on a terminal (a pseudo-terminal of 80x24, 256 colours): what the terminal receives.
        private static readonly Lazy<string> _cTerminal = new Lazy<string>(() =>
        {
            string cExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConsoleExample.exe");
            ProcessStartInfo psi = new ProcessStartInfo("script", "-qec \"stty cols 80 rows 24; mono '" + cExe + "' 2>/dev/null\" /dev/null")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            psi.EnvironmentVariables["TERM"] = "xterm-256color";
            using (Process p = Process.Start(psi))
            {
                string s = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return s;
            }
        });

        [Fact]
        public void WriteAndWriteLineReachStandardOutput()
        {
            Vulcan.VO.Console oCon = new Vulcan.VO.Console();
            __Usual lWrite = default(__Usual), lLine = default(__Usual);
            Assert.Equal("abc" + "de\r\n", Captured(1, () => { lWrite = oCon.Write("abc"); lLine = oCon.WriteLine("de"); }));
            Assert.True((bool)lWrite);
            Assert.True((bool)lLine);
        }

        [Fact]
        public void WriteErrorReachesStandardError()
        {
            Vulcan.VO.Console oCon = new Vulcan.VO.Console();
            __Usual lErr = default(__Usual);
            Assert.Equal("failed\r\n", Captured(2, () => lErr = oCon.WriteError("failed\r\n")));
            Assert.True((bool)lErr);
        }

        [Fact]
        public void DestroyFreesTheConsole()
        {
            Vulcan.VO.Console oCon = new Vulcan.VO.Console();
            Assert.Same(oCon, __Usual.ToObject(oCon.Destroy()));
            Assert.True(Win32.GetStdHandle(unchecked((uint)-11)) == null);     // the process has no console now
            // A console made after that allocates a new one and writes to it.
            Assert.Equal("again", Captured(1, () => new Vulcan.VO.Console().Write("again")));
            Assert.True(Win32.GetStdHandle(unchecked((uint)-11)) != null);
        }

        [Fact]
        public void CursorPosMovesTheTerminalCursor()
        {
            // ConsoleCoord(5, 2) packed as Y<<16|X: column 5 and row 2, 1-based 6 and 3 on the terminal.
            Assert.Contains("\x1b[3;6H at column 5 of row 2", _cTerminal.Value);
        }

        [Fact]
        public void TextAttributeSetsTheTerminalColours()
        {
            // 0x1E: foreground nibble 0xE (intensity, red, green: Yellow, bright 93), background 0x1 (DarkBlue, 44);
            // 0x07: Gray (37) on Black (40).
            Assert.Contains("\x1b[93m\x1b[44mYellow on blue\x1b[37m\x1b[40m", _cTerminal.Value);
        }

        [Fact]
        public void TitleSetsTheTerminalTitle()
        {
            Assert.Contains("\x1b]0;Console example\a", _cTerminal.Value);
        }
    }
}
