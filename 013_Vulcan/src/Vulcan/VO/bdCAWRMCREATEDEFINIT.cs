/*
 * Declares one 32-bit flags structure, packed to four bytes with no padding.
 */
using System.Runtime.InteropServices;
using Vulcan.Internal;

namespace Vulcan.VO
{
	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct bdCAWRMCREATEDEFINIT 
	{
		public uint	bddwFlags;		// DWORD
	}
}
