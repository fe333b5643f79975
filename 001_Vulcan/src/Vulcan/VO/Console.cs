/*
 * Wraps a Win32 console through raw output, input and error handles. Cursor position, text
 * attribute and title are set-only properties passed straight to Win32 calls. Write and WriteError
 * send a string to the output or error handle and report whether every character was written.
 * WriteLine builds on Write. The handles must hold valid values before any of these members is
 * used.
 */
namespace Vulcan.VO
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    public partial class Console
    {
        /// <summary>
        /// Raw handle used by CursorPos, TextAttribute, Write and WriteLine; a value of -1 makes
        /// Write return false without writing.
        /// </summary>
        protected unsafe void* hConOut;

        protected unsafe void* hConIn;

        /// <summary>
        /// Raw error handle used only by WriteError, with the same -1 check as hConOut.
        /// </summary>
        protected unsafe void* hConErr;

        protected bool lNewConsole;

        public virtual unsafe Vulcan.__Usual CursorPos
        {
            set
            {
                // Reads the X and Y members of the passed object by name and packs Y into the high
                // 16 bits and X into the low 16, e.g. X=5, Y=3 gives (3<<16)|5 = 0x00030005.
                uint dwCursorPosition = (((uint)QuasaTecFuncs.Functions.IVarGet(Vulcan.__Usual.ToObject(value), "Y")) << 16) | ((uint)QuasaTecFuncs.Functions.IVarGet(Vulcan.__Usual.ToObject(value), "X"));
                VulcanVOWin32APILibrary.Functions.SetConsoleCursorPosition(this.hConOut, dwCursorPosition);
            }
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] {})]
        public virtual Vulcan.__Usual Destroy(params Vulcan.__Usual[] arguments)
        {
            // Detaches the process from its console, then returns this object wrapped as a usual.
            VulcanVOWin32APILibrary.Functions.FreeConsole();
            return new Vulcan.__Usual(this);
        }

        public virtual unsafe Vulcan.__Usual TextAttribute
        {
            set
            {
                // The usual is narrowed to a 16-bit attribute word before it is passed to the
                // handle.
                VulcanVOWin32APILibrary.Functions.SetConsoleTextAttribute(this.hConOut, ((ushort)value));
            }
        }

        public virtual Vulcan.__Usual Title
        {
            set
            {
                System.Collections.Generic.List<System.IntPtr> pszRelease = default;
                // Converted strings are tracked in pszRelease so the finally block frees them even
                // if SetConsoleTitle throws.
                try
                {
                    pszRelease = new System.Collections.Generic.List<System.IntPtr>();
                    VulcanVOWin32APILibrary.Functions.SetConsoleTitle(new Vulcan.__Psz(Vulcan.Internal.CompilerServices.String2Psz(((string)value), pszRelease)));
                }
                finally
                {
                    Vulcan.Internal.CompilerServices.String2PszRelease(pszRelease);
                }
            }
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] {"sMsg"})]
        public virtual unsafe Vulcan.__Usual Write(params Vulcan.__Usual[] arguments)
        {
            Vulcan.__Usual sMsg = default(Vulcan.__Usual);
            if (((arguments != null) && arguments.Length > 0))
            {
                sMsg = arguments[0];
            }
            bool result = default(bool);
            // Write returns false, the default, when the handle equals -1, the Win32
            // invalid-handle value.
            if ((((nint)(this.hConOut) == (nint)(-1)) == false))
            {
                // The character count is the expected byte count, so result is true only when
                // FWrite reports writing all of it.
                uint iWritten = (uint)((string)Vulcan.__Usual.ToObject(sMsg)).Length;
                result = (QuasaTecFuncs.Functions.FWrite(this.hConOut, ((string)Vulcan.__Usual.ToObject(sMsg)), iWritten) == iWritten);
            }
            return result;
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] {"sMsg"})]
        public virtual Vulcan.__Usual WriteLine(params Vulcan.__Usual[] arguments)
        {
            Vulcan.__Usual sMsg = default(Vulcan.__Usual);
            if (((arguments != null) && arguments.Length > 0))
            {
                sMsg = arguments[0];
            }
            // Appends a carriage return and a line feed and delegates to Write, so the output
            // handle and the true/false result are the same as Write's.
            return this.Write(new Vulcan.__Usual[] { sMsg + ((Vulcan.__Usual)"\r") + ((Vulcan.__Usual)"\n") });
        }

        [Vulcan.Internal.ClipperCallingConvention(new string[] {"sMsg"})]
        public virtual unsafe Vulcan.__Usual WriteError(params Vulcan.__Usual[] arguments)
        {
            Vulcan.__Usual sMsg = default(Vulcan.__Usual);
            if (((arguments != null) && arguments.Length > 0))
            {
                sMsg = arguments[0];
            }
            bool result = default(bool);
            // Same check and count test as Write, applied to the error handle.
            if ((((nint)(this.hConErr) == (nint)(-1)) == false))
            {
                uint iWritten = (uint)((string)Vulcan.__Usual.ToObject(sMsg)).Length;
                result = (QuasaTecFuncs.Functions.FWrite(this.hConErr, ((string)Vulcan.__Usual.ToObject(sMsg)), iWritten) == iWritten);
            }
            return result;
        }
    }
}
