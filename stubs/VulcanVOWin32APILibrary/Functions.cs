// Stand-in for the Win32 API library that the programs call through VulcanVOWin32APILibrary.Functions.
// It holds only the functions the code calls, doing their work on managed code or on the Linux
// library that does the same job; each area is in its own file of this partial class.
namespace VulcanVOWin32APILibrary
{
    public static partial class Functions
    {
    }
}
