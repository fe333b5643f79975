/*
 * Carries a single 32-bit flags word, laid out sequentially with byte packing.
 */
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;

namespace Vulcan.VO
{
	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct bdCAWRMPREVIEWNTFY 
	{
		public uint	bddwFlags;		// DWORD
	}
}
