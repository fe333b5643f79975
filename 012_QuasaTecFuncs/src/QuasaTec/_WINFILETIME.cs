using Vulcan;
using Vulcan.Internal;

namespace QuasaTec
{
    //FILETIME: WinAPI,
    //GetSystemTimeAsFileTime, SystemTimeToFileTime, FileTimeToSystemTime.

    //64-bit value representing the number of 100-nanosecond intervals since January 1, 1601.
    [VOStruct(8, 4)]
    public struct _WINFILETIME
    {
        //Specifies the low 32 bits of the FILETIME structure
        public uint dwLowDateTime;
        // 4

        //Specifies the high 32 bits of the FILETIME structure
        public uint dwHighDateTime;
        // 8
    }
}
