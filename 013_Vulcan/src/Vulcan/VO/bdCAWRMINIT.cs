/*
 * Wraps one unsigned flags field; Pack = 1 keeps the struct exactly four bytes.
 */
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;

namespace Vulcan.VO
{
	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct bdCAWRMINIT 
	{
		public uint	bddwFlags;		// DWORD
	}
}
