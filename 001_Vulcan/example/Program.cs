// Short example of the console class: sets the title, writes to standard output in colours, moves
// the cursor, writes to standard error, then frees the console and makes a new one.
using Vulcan;
using Vulcan.VO;

namespace ConsoleExample
{
    public static class Program
    {
        public static int Main()
        {
            Console oCon = new Console();
            oCon.Title = "Console example";
            oCon.TextAttribute = 0x1E;      // yellow (0xE) on dark blue (0x1)
            bool lOut = (bool)oCon.Write("Yellow on blue");
            oCon.TextAttribute = 0x07;      // gray on black
            oCon.CursorPos = new __Usual(new ConsoleCoord(5, 2));
            bool lLine = (bool)oCon.WriteLine(" at column 5 of row 2");
            bool lErr = (bool)oCon.WriteError("To standard error\r\n");
            oCon.WriteLine("Write " + lOut + ", WriteLine " + lLine + ", WriteError " + lErr);
            oCon.Destroy();
            Console oNew = new Console();
            oNew.WriteLine("A new console after Destroy");
            return 0;
        }
    }
}
