/*
 * Holds one unsigned 32-bit flags value in a sequential, byte-packed layout for interop.
 */
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;

namespace Vulcan.VO
{
	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct bdCAWRMCREATEVWINIT
	{
		public uint	bddwFlags;		// DWORD
	}
}
