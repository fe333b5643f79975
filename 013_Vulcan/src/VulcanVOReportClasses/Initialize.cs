/*
 * Declares the report engine's native entry points and the objects built on them. Functions keeps
 * uint handles in static fields and reaches the engine in two ways: methods that forward their
 * arguments unchanged to the engine's caqr3 classes, and DllImport declarations that call
 * caqr3wrm.dll, caqr3cqm.dll and caqr3wut.dll directly. The Ret... accessors return the stored
 * handles. DDEMC holds a modal flag and a command string taken from Clipper-style arguments.
 * HiddenWndClass passes each event it dispatches to its parent queue before the base window
 * handles it. RCError fills a report-class error from an argument and its position.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;
using ReportEngine; // the engine's entry points called below: its stand-in, one class per DLL

/// <summary>
/// Calling RunInitProcs runs InitProcs, whose body is empty, so its only effect is that Functions'
/// static constructor runs first if it has not run yet, zeroing the handles.
/// </summary>
internal sealed class Module { [System.Runtime.CompilerServices.SpecialName] public static void RunInitProcs() { VulcanVOReportClasses.Functions.InitProcs(); } }
namespace VulcanVOReportClasses
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilerGlobalScope]
	public sealed class Functions
	{
		
		
		/// <summary>
		/// The private constructor stops callers from creating instances, so the class is used only
		/// through its static members.
		/// </summary>
		private Functions()
		{
			
			
		}
		
		/// <summary>
		/// Zero is the value the Ret... accessors return until some other code assigns a handle to
		/// these fields.
		/// </summary>
		static Functions()
		{
			auxHandle1 = 0u;
			wpHandle = 0u;
			auxHandle2 = 0u;
			auxHandle3 = 0u;
			cqmHandle = 0u;
		}
		
		/// <summary>
		/// caretLoaded is not assigned here, so IsCaretLoaded returns false until other code sets
		/// it.
		/// </summary>
		protected internal static bool caretLoaded;
		protected internal static uint auxHandle1;
		protected internal static uint wpHandle;
		protected internal static uint auxHandle2;
		protected internal static uint auxHandle3;
		protected internal static uint cqmHandle;
		
		/// <summary>
		/// The caller supplies the buffer behind lprDbaInit; the engine fills it, and the returned
		/// uint is the handle that DbaTerminate later takes.
		/// </summary>
		public static unsafe uint DbaInitialize([Out] CADBAINIT* lprDbaInit) { return caqr3dba.DbaInitialize(lprDbaInit); }
		
		public static int DbaTerminate([In] uint hDbaHandle) { return caqr3dba.DbaTerminate(hDbaHandle); }
		
		
		/// <summary>
		/// The Wrm, Wbm and Wqm initializers each take a uint handle argument named for the Wp
		/// handle, which is the type WpInitialize returns.
		/// </summary>
		public static unsafe int WrmInitialize([In] uint hWpHandle, [In] CAWRMINIT* lprWrmInit) { return caqr3wrm.WrmInitialize(hWpHandle, lprWrmInit); }
		
		public static int WrmExecute([In] uint hWpHandle, [In, ActualType(typeof(__Psz))] IntPtr lpstrTopic, [In, ActualType(typeof(__Psz))] IntPtr lpstrCommand) { return caqr3wrm.WrmExecute(hWpHandle, lpstrTopic, lpstrCommand); }
		
		public static unsafe uint WrmSetAdvise([In] uint hCaWpHndl, [In, ActualType(typeof(__Psz))] IntPtr lpstrTopic, [In, ActualType(typeof(__Psz))] IntPtr lpstrItem, [In] void* hNtfWindow, [In] ushort wNtfMessage, [In] uint dwUserData) { return caqr3wrm.WrmSetAdvise(hCaWpHndl, lpstrTopic, lpstrItem, hNtfWindow, wNtfMessage, dwUserData); }
		
		public static uint WrmSetParameter([In] uint hCaWpHndl, [In] int i, [In, ActualType(typeof(__Psz))] IntPtr pval) { return caqr3wrm.WrmSetParameter(hCaWpHndl, i, pval); }
		
		/// <summary>
		/// SetLastError lets Marshal.GetLastWin32Error read the native error code after the call,
		/// and SuppressUnmanagedCodeSecurity skips the per-call security stack walk.
		/// </summary>
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern int WrmMaximize([In] uint hWrmHandle);
		
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern int WrmMinimize([In] uint hWrmHandle);
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern int WrmSize([In] uint hWrmHandle, [In] int x, [In] int y);
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern int WrmRestore([In] uint hWrmHandle);
		
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern int WrmMove([In] uint hWrmHandle, [In] int x, [In] int y);
		
		/// <summary>
		/// A bool parameter in a DllImport is marshalled by default as a four-byte Win32 BOOL, so
		/// bShow reaches the DLL as 0 or 1.
		/// </summary>
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern int WrmShow([In] uint hWrmHandle, [In] bool bShow);
		
		[DllImport("caqr3cqm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern unsafe int CqmConnect([In] uint hCqmHandle, [In] CACQMDBINIT* lpdb_init);
		
		public static unsafe uint WpInitialize([In] CAWPINIT* lprWpInit) { return caqr3wut.WpInitialize(lprWpInit); }
		
		[DllImport("caqr3cqm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern unsafe int CqmListDbDlg([In] uint hCqmHandle, [In] CACQMDBINIT* lpdb_init);
		
		[DllImport("caqr3cqm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern unsafe int CqmSetDefaultDatabase([In] uint hCqmHandle, [In] void* hDbConn);
		
		public static unsafe int WbmInitialize([In] uint hWpHandle, [In] CAWBMINIT* lprWbmInit) { return caqr3wbm.WbmInitialize(hWpHandle, lprWbmInit); }
		
		[DllImport("caqr3cqm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern unsafe int CqmDisconnect([In] uint hCqmHandle, [In] void* hDbConn);
		
		[DllImport("caqr3wut.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern unsafe int WpCheckMessage([In] uint hWpHandle, [In] void* hWnd, [In] uint hCqmHandle, [In] void* hAccel, [In] void* lpMsg);
		
		public static int CqmTerminate([In] uint hCqmHandle) { return caqr3cqm.CqmTerminate(hCqmHandle); }
		
		[DllImport("caqr3wrm.dll", CharSet = CharSet.Auto, ExactSpelling = true, SetLastError = true), SuppressUnmanagedCodeSecurity]
		public static extern unsafe int WrmCreateViewerWindow([In] uint hWpHandle, [In] CAWRMCREATEVWINIT* lprWrmVwInit);
		
		public static unsafe int WqmInitialize([In] uint hWpHandle, [In] CAWQMINIT* lprWqmInit) { return caqr3wqm.WqmInitialize(hWpHandle, lprWqmInit); }
		
		/// <summary>
		/// The return value of the engine call is discarded, so a caller cannot detect whether the
		/// window closed.
		/// </summary>
		public static void WrmCloseReportWindow([In] uint x, [In] uint y) { caqr3wrm.WrmCloseReportWindow(x, y); }
		
		public static int WrmTerminate([In] uint hWpHandle) { return caqr3wrm.WrmTerminate(hWpHandle); }
		
		public static int WbmTerminate([In] uint hWpHandle) { return caqr3wbm.WbmTerminate(hWpHandle); }
		
		public static int WqmTerminate([In] uint hWpHandle) { return caqr3wqm.WqmTerminate(hWpHandle); }
		
		public static int WpTerminate([In] uint hWpHandle) { return caqr3wut.WpTerminate(hWpHandle); }
		
		public static unsafe uint RccInitialize([Out] CARCCINIT* lprRccInit) { return caqr3rcc.RccInitialize(lprRccInit); }
		
		public static int RccTerminate([In] uint hRccHandle) { return caqr3rcc.RccTerminate(hRccHandle); }
		
		public static unsafe uint CqmInitialize([Out] CACQMINIT* lprCqmInit) { return caqr3cqm.CqmInitialize(lprCqmInit); }
		
		public static unsafe int WrmCreateDefinerWindow([In] uint hWpHandle, [In] CAWRMCREATEDEFINIT* lprWrmDefInit) { return caqr3wrm.WrmCreateDefinerWindow(hWpHandle, lprWrmDefInit); }
		

		
		/// <summary>
		/// The Clipper-style arguments are ignored; the method only reads the static field, so it
		/// works with any number of arguments.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public static uint RetWpHandle([Out] params __Usual[] i) { return wpHandle; }
		[ClipperCallingConvention(new string[] { })]
		public static uint RetCqmHandle([Out] params __Usual[] i) { return cqmHandle; }
		[ClipperCallingConvention(new string[] { })]
		public static bool IsCaretLoaded([Out] params __Usual[] i) { return caretLoaded; }
		
		[SpecialName]
		public static void InitProcs()
		{
		}
	}
}
namespace Vulcan.VO
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public class DDEMC
	{
		public bool isModal;
		public string cCmd;
		
		[ClipperCallingConvention(new string[] { "lModal", "cCommandString" })]
		public DDEMC([In, Out] params __Usual[] i) 
		{
			// Any argument that is not supplied keeps its default; for example, new DDEMC(true)
			// leaves cCommandString at its default before the casts below.
			__Usual lModal = default, cCommandString = default; if (i != null && i.Length > 0) { lModal = i[0]; if (i.Length > 1) { cCommandString = i[1]; } }
			this.cCmd = "";
			this.isModal = (bool) lModal;
			this.cCmd = (string) cCommandString;
		}
	}
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public class HiddenWndClass : ChildAppWindow
	{
		private object oParentWnd;
		public HiddenWndClass(params __Usual[] i) : base(i) { }
		
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public override __Usual Dispatch([Out] params __Usual[] i) 
		{
			__Usual oEvent = default; if (i != null && i.Length > 0) { oEvent = i[0]; }
			// The direct cast requires the parent to be a ReportQueue or null: a null parent skips
			// DataUpdate, and an object of another type makes the cast throw.
			ReportQueue oQueue = (ReportQueue) __Usual.ToObject(this.ParentWnd);
			if (oQueue != null) { oQueue.DataUpdate(oEvent); }
			// The queue sees the event before the base window does, so DataUpdate runs before the
			// normal event handling.
			return base.Dispatch(oEvent);
		}
		/// <summary>
		/// The override keeps the parent in this class's own field: the setter unwraps the usual to
		/// an object and the getter wraps it again.
		/// </summary>
		public override __Usual ParentWnd
		{
			
			get 
			{
				return new __Usual(this.oParentWnd);
			}
			
			set 
			{
				this.oParentWnd=__Usual.ToObject(value);
			}
		}
	}
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public class RCError : Error
	{
		
		[ClipperCallingConvention(new string[] { "var", "varnum" })]
		public RCError([In, Out] params __Usual[] i) 
		{
			__Usual uArg = default, nArgNum = default; if (i != null && i.Length > 0) { uArg = i[0]; if (i.Length > 1) { nArgNum = i[1]; } }
			// Every error of this class reports the same subsystem, which lets error handlers tell
			// report errors apart from others.
			base.SubSystem = "Report Class";
			// The function symbol is taken from ProcName(1), converted with String2Symbol.
			base.FuncSym = QuasaTecFuncs.Functions.String2Symbol(QuasaTecFuncs.Functions.ProcName(1));
			base.Description = QuasaTecFuncs.Functions.__CavoStr((uint) 5521);
			// Arg and ArgType are set when either argument is given; for example, with uArg NIL
			// and nArgNum 2, Arg is AsString of NIL and ArgNum becomes 2.
			if (!QuasaTecFuncs.Functions.IsNil(uArg) || !QuasaTecFuncs.Functions.IsNil(nArgNum)) { base.Arg = QuasaTecFuncs.Functions.AsString(uArg); base.ArgType = QuasaTecFuncs.Functions.UsualType(uArg); }
			if (!QuasaTecFuncs.Functions.IsNil(nArgNum)) { base.ArgNum = (uint) nArgNum; }
			// Args is always an empty array, and Tries starts at one.
			base.Args = new __Array(new __Usual[]{});
			base.Tries = (uint) 1;
		}
	}
}
