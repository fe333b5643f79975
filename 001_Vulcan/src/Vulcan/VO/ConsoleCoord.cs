/*
 * Holds a console position as two 16-bit coordinates, filled from Clipper-style optional
 * arguments.
 */
namespace Vulcan.VO
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public class ConsoleCoord
    {
        public short X;

        public short Y;

        [Vulcan.Internal.ClipperCallingConvention(new string[] {"nX", "nY"})]
        public ConsoleCoord(params Vulcan.__Usual[] arguments)
        {
            Vulcan.__Usual nX = default(Vulcan.__Usual), nY = default(Vulcan.__Usual);
            if (((arguments != null) && arguments.Length > 0))
            {
                nX = arguments[0];
                if ((arguments.Length > 1))
                {
                    nY = arguments[1];
                }
            }
            // When only nX is passed, nY keeps its default usual before the cast, so
            // ConsoleCoord(5) still sets X to 5.
            this.X = ((short)nX);
            this.Y = ((short)nY);
        }
    }
}
