/*
 * Declares a two-value Vulcan enum and an explicit-layout union whose fields all start at offset
 * 0. One slot of memory can therefore hold an int, bool, long, pointer or one of three runtime
 * value types.
 */
using System;
using QuasaTec;

namespace Vulcan {
    #region Public enums and classes

    public enum FloatOperatorDecimal {
        minimum = 0, 
        maximum = 1
    }

    #endregion
}

namespace QuasaTec {
    #region Private structures and classes
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct NonGCData {
        #region Fields
        /// <summary>
        /// Writing one field and reading another reinterprets the same bytes; no field records
        /// which one was last set.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public int i;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public bool l;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public long i64;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public IntPtr p;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public Vulcan.__Symbol s;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public Vulcan.__VODate d;

        [System.Runtime.InteropServices.FieldOffset(0)]
        public Vulcan.__VOFloat f;
        #endregion
    }

    #endregion

}
