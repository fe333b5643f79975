// The init blocks the engine's entry points take (VulcanVOReportClasses/Initialize.cs): the report
// window blocks are the bd* structures beside this file; the others have the same one-word shape.
global using CAWRMINIT = Vulcan.VO.bdCAWRMINIT;
global using CAWRMCREATEDEFINIT = Vulcan.VO.bdCAWRMCREATEDEFINIT;
global using CAWRMCREATEVWINIT = Vulcan.VO.bdCAWRMCREATEVWINIT;
using System.Runtime.InteropServices;
using Vulcan.Internal;

namespace Vulcan.VO
{
	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CAWPINIT { public uint dwFlags; }

	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CAWBMINIT { public uint dwFlags; }

	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CAWQMINIT { public uint dwFlags; }

	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CARCCINIT { public uint dwFlags; }

	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CADBAINIT { public uint dwFlags; }

	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CACQMINIT { public uint dwFlags; }

	[VOStruct(4, 1)]
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct CACQMDBINIT { public uint dwFlags; }
}
