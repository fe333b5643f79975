// Stand-in for the external report engine that the report classes (013) drive through its seven
// DLLs: one class per DLL (caqr3wut, caqr3wrm, caqr3wbm, caqr3wqm, caqr3rcc, caqr3dba, caqr3cqm)
// with the entry points 013 calls. It hands out and takes back the module and report window
// handles, keeps each report window's parameters, and records every call as one line
// `Name(arguments)` (with ` = result` for the Initialize and Create calls) in the file named by the setting
// REPORT_ENGINE_LOG (standard output while the process runs, when it is not set). A command that runs a job on a report
// (FILE.*, EXPORT) and the close of a report window end with the engine's notification: the
// message given to WrmSetAdvise, posted to the advised window, which the GUI library hands to the
// window's Dispatch as an Event (wParam 1 = job done, 2 = report window closed; lParam the user
// data of the advise).
using System;
using System.Collections.Generic;
using System.IO;
using Vulcan;
using Vulcan.VO;
using WF = System.Windows.Forms;

namespace ReportEngine
{
	internal static unsafe class Engine
	{
		private static uint nLastHandle;
		private static readonly HashSet<uint> aModules = new HashSet<uint>();
		private static readonly Dictionary<uint, SortedDictionary<int, string>> aReports = new Dictionary<uint, SortedDictionary<int, string>>();
		private static readonly List<uint[]> aAdvises = new List<uint[]>(); // hWnd, message, user data

		internal static uint Open(bool lReport)
		{
			uint h = ++nLastHandle;
			if (lReport)
				aReports[h] = new SortedDictionary<int, string>();
			else
				aModules.Add(h);
			return h;
		}

		internal static bool IsOpen(uint h)
		{
			return aModules.Contains(h);
		}

		internal static int Close(uint h)
		{
			return aModules.Remove(h) ? 1 : 0;
		}

		internal static bool CloseReport(uint h)
		{
			return aReports.Remove(h);
		}

		internal static void CloseReports()
		{
			aReports.Clear();
		}

		internal static bool SetParameter(uint hReport, int n, string cValue)
		{
			SortedDictionary<int, string> aParams;
			if (!aReports.TryGetValue(hReport, out aParams))
				return false;
			aParams[n] = cValue;
			return true;
		}

		internal static uint Advise(void* hWnd, ushort nMessage, uint nUserData)
		{
			aAdvises.Add(new uint[] { (uint)(IntPtr)hWnd, nMessage, nUserData });
			return (uint)aAdvises.Count;
		}

		/// <summary>Posts the notification to every advised window that is still there.</summary>
		internal static void Notify(uint nKind)
		{
			foreach (uint[] aAdvise in aAdvises)
			{
				IntPtr hWnd = (IntPtr)aAdvise[0];
				WF.Control oControl = WF.Control.FromHandle(hWnd);
				if (oControl == null || oControl.IsDisposed)
					continue;
				uint nMessage = aAdvise[1], nUserData = aAdvise[2];
				oControl.BeginInvoke((Action)(() =>
				{
					EventContext oWindow = VulcanVOGUIClasses.Functions.GetObjectByHandle((void*)hWnd) as EventContext;
					if (oWindow != null)
						oWindow.Dispatch(new Event(nMessage, nKind, (IntPtr)nUserData, oWindow));
				}));
			}
		}

		internal static string Text(IntPtr p)
		{
			return p == IntPtr.Zero ? "" : new __Psz(p).ToString();
		}

		internal static T Record<T>(T uResult, string cName, params object[] aArgs)
		{
			string[] aText = Array.ConvertAll(aArgs, o => o is string ? "\"" + o + "\"" : Convert.ToString(o));
			string cLine = cName + "(" + String.Join(", ", aText) + ")" + (cName.EndsWith("Initialize") || cName.StartsWith("WrmCreate") ? " = " + uResult : "");
			string cFile = Environment.GetEnvironmentVariable("REPORT_ENGINE_LOG");
			if (String.IsNullOrEmpty(cFile))
			{
				// standard output is closed once the process ends (the queue's finalizer shuts the engine down)
				if (!Environment.HasShutdownStarted)
					Console.WriteLine(cLine);
			}
			else
				File.AppendAllText(cFile, cLine + Environment.NewLine);
			return uResult;
		}
	}

	/// <summary>The engine's base: the handle the window managers work on.</summary>
	public static unsafe class caqr3wut
	{
		public static uint WpInitialize(void* lprWpInit)
		{
			return Engine.Record(Engine.Open(false), "WpInitialize");
		}

		public static int WpTerminate(uint hWpHandle)
		{
			return Engine.Record(Engine.Close(hWpHandle), "WpTerminate", hWpHandle);
		}
	}

	/// <summary>The report window manager: report windows, their parameters and macro commands.</summary>
	public static unsafe class caqr3wrm
	{
		public static int WrmInitialize(uint hWpHandle, void* lprWrmInit)
		{
			return Engine.Record(Engine.IsOpen(hWpHandle) ? 1 : 0, "WrmInitialize", hWpHandle);
		}

		public static int WrmTerminate(uint hWpHandle)
		{
			Engine.CloseReports();
			return Engine.Record(Engine.IsOpen(hWpHandle) ? 1 : 0, "WrmTerminate", hWpHandle);
		}

		public static uint WrmSetAdvise(uint hCaWpHndl, IntPtr lpstrTopic, IntPtr lpstrItem, void* hNtfWindow, ushort wNtfMessage, uint dwUserData)
		{
			uint nId = Engine.IsOpen(hCaWpHndl) && hNtfWindow != null ? Engine.Advise(hNtfWindow, wNtfMessage, dwUserData) : 0u;
			return Engine.Record(nId, "WrmSetAdvise", hCaWpHndl, Engine.Text(lpstrTopic), Engine.Text(lpstrItem), wNtfMessage, dwUserData);
		}

		/// <summary>A definer window holds one report; its handle is the report's.</summary>
		public static int WrmCreateDefinerWindow(uint hWpHandle, void* lprWrmDefInit)
		{
			uint nFlags = lprWrmDefInit == null ? 0u : *(uint*)lprWrmDefInit;
			return Engine.Record(Engine.IsOpen(hWpHandle) ? (int)Engine.Open(true) : 0, "WrmCreateDefinerWindow", hWpHandle, nFlags);
		}

		public static uint WrmSetParameter(uint hCaWpHndl, int i, IntPtr pval)
		{
			string cValue = Engine.Text(pval);
			return Engine.Record(Engine.SetParameter(hCaWpHndl, i, cValue) ? 1u : 0u, "WrmSetParameter", hCaWpHndl, i, cValue);
		}

		/// <summary>Runs a macro command on the topic (a report window's title or SYSTEM).</summary>
		public static int WrmExecute(uint hWpHandle, IntPtr lpstrTopic, IntPtr lpstrCommand)
		{
			string cCommand = Engine.Text(lpstrCommand);
			string cUpper = cCommand.ToUpperInvariant();
			if (!Engine.IsOpen(hWpHandle))
				return Engine.Record(0, "WrmExecute", hWpHandle, Engine.Text(lpstrTopic), cCommand);
			Engine.Record(1, "WrmExecute", hWpHandle, Engine.Text(lpstrTopic), cCommand);
			if (cUpper.StartsWith("WINDOW.CLOSE.ALL") || cUpper.StartsWith("FILE.EXIT"))
				Engine.CloseReports();
			if (cUpper.StartsWith("FILE.") || cUpper.StartsWith("EXPORT"))
				Engine.Notify(1);
			return 1;
		}

		public static void WrmCloseReportWindow(uint hWpHandle, uint hReport)
		{
			bool lClosed = Engine.IsOpen(hWpHandle) && Engine.CloseReport(hReport);
			Engine.Record(lClosed, "WrmCloseReportWindow", hWpHandle, hReport);
			if (lClosed)
				Engine.Notify(2);
		}
	}

	public static unsafe class caqr3wbm
	{
		public static int WbmInitialize(uint hWpHandle, void* lprWbmInit)
		{
			return Engine.Record(Engine.IsOpen(hWpHandle) ? 1 : 0, "WbmInitialize", hWpHandle);
		}

		public static int WbmTerminate(uint hWpHandle)
		{
			return Engine.Record(Engine.IsOpen(hWpHandle) ? 1 : 0, "WbmTerminate", hWpHandle);
		}
	}

	public static unsafe class caqr3wqm
	{
		public static int WqmInitialize(uint hWpHandle, void* lprWqmInit)
		{
			return Engine.Record(Engine.IsOpen(hWpHandle) ? 1 : 0, "WqmInitialize", hWpHandle);
		}

		public static int WqmTerminate(uint hWpHandle)
		{
			return Engine.Record(Engine.IsOpen(hWpHandle) ? 1 : 0, "WqmTerminate", hWpHandle);
		}
	}

	public static unsafe class caqr3rcc
	{
		public static uint RccInitialize(void* lprRccInit)
		{
			return Engine.Record(Engine.Open(false), "RccInitialize");
		}

		public static int RccTerminate(uint hRccHandle)
		{
			return Engine.Record(Engine.Close(hRccHandle), "RccTerminate", hRccHandle);
		}
	}

	public static unsafe class caqr3dba
	{
		public static uint DbaInitialize(void* lprDbaInit)
		{
			return Engine.Record(Engine.Open(false), "DbaInitialize");
		}

		public static int DbaTerminate(uint hDbaHandle)
		{
			return Engine.Record(Engine.Close(hDbaHandle), "DbaTerminate", hDbaHandle);
		}
	}

	public static unsafe class caqr3cqm
	{
		public static uint CqmInitialize(void* lprCqmInit)
		{
			return Engine.Record(Engine.Open(false), "CqmInitialize");
		}

		public static int CqmTerminate(uint hCqmHandle)
		{
			return Engine.Record(Engine.Close(hCqmHandle), "CqmTerminate", hCqmHandle);
		}
	}
}
