/*
 * Declares an internal fixed-layout struct holding page size, application address bounds,
 * processor details and allocation granularity.
 */
using Vulcan;
using Vulcan.Internal;


namespace QuasaTec
{
    #region Typedefs

    /// <summary>
    /// The 36-byte size fits the fields only with 4-byte pointers: eight 4-byte fields give 32
    /// bytes, plus two ushorts give 36.
    /// </summary>
    [VOStruct(36, 4)]
    internal struct _winSYSTEM_INFO
    {
        public uint dwOemId;
        public uint dwPageSize;
        public unsafe void* lpMinimumApplicationAddress;
        public unsafe void* lpMaximumApplicationAddress;
        public uint dwActiveProcessorMask;
        public uint dwNumberOfProcessors;
        public uint dwProcessorType;
        public uint dwAllocationGranularity;
        public ushort wProcessorLevel;
        public ushort wProcessorRevision;
    }

	#endregion

}
