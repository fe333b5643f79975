/*
 * Declares fixed memory layouts for native data: a 64-bit value also readable as two 32-bit
 * halves, a four-word block header, a two-word block trailer and a memory region record. Each
 * VOStruct size equals its fields' total with 4-byte pointers.
 */
using System;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTec
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
    internal struct LARGE_INTEGER {
        [System.Runtime.InteropServices.FieldOffset(0)]
        public long QuadPart;
        /// <summary>
        /// On little-endian hardware, QuadPart 0x100000002 reads as LowPart 2 and HighPart 1.
        /// </summary>
        [System.Runtime.InteropServices.FieldOffset(0)]
        public UInt32 LowPart;
        [System.Runtime.InteropServices.FieldOffset(4)]
        public Int32 HighPart;

    }

    [VOStruct(16, 4)]
    internal struct MemBlockStart {
		public uint dwMagic;
		public uint dwCargo;
		public uint dwGroup;
		public uint dwSize;
	}


    [VOStruct(8, 4)]
    internal struct MemBlockEnd {
		public uint dwZero;
		public uint dwMagic;
	}

    [VOStruct(28, 4)]
    internal unsafe struct MEMORY_BASIC_INFORMATION
	{
		public void* BaseAddress;
		public void* AllocationBase;
		public uint AllocationProtect;
		public IntPtr RegionSize;
		public uint State;
		public uint Protect;
		public uint Type;
	}

}
