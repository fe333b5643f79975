// The half of ReportQueue that works with the report engine: the engine's handles shared by all
// queues, starting the engine, opening a report in a definer window, running a command or keeping
// it while the engine is busy, and the engine's notification that ends a job.
using System;
using System.Collections.Generic;
using Vulcan;
using Vulcan.Internal;
using static Vulcan.Internal.CompilerServices;
using static QuasaTecFuncs.Functions;
using static VulcanVOReportClasses.Functions;

namespace Vulcan.VO
{
	public partial class ReportQueue
	{
		/// <summary>The message the engine posts to the hidden window when a job ends (WM_APP + 1).</summary>
		private const ushort WM_REPORTNOTIFY = 0x8001;

		// whether the engine is started, the number of queues alive, and the RCC and DBA handles
		private static bool bEngineStarted;
		private static uint nQueues;
		private static uint hRccHandle;
		private static uint hDbaHandle;

		/// <summary>The engine's base handle, which the window managers work on.</summary>
		private static uint hWpHandle
		{
			get { return wpHandle; }
			set { wpHandle = value; }
		}

		/// <summary>The CQM handle.</summary>
		private static uint hCqmHandle
		{
			get { return cqmHandle; }
			set { cqmHandle = value; }
		}

		public static implicit operator __Usual(ReportQueue oQueue)
		{
			return new __Usual(oQueue);
		}

		/// <summary>Starts the report engine: its base, the window managers on it, then RCC, DBA and CQM.</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual unsafe __Usual __InitCAQRT(params __Usual[] args)
		{
			CAWPINIT rWp = default;
			CAWRMINIT rWrm = default;
			CAWBMINIT rWbm = default;
			CAWQMINIT rWqm = default;
			CARCCINIT rRcc = default;
			CADBAINIT rDba = default;
			CACQMINIT rCqm = default;
			hWpHandle = WpInitialize(&rWp);
			if (hWpHandle == 0 || WrmInitialize(hWpHandle, &rWrm) == 0 || WbmInitialize(hWpHandle, &rWbm) == 0 || WqmInitialize(hWpHandle, &rWqm) == 0)
				return false;
			hRccHandle = RccInitialize(&rRcc);
			hDbaHandle = DbaInitialize(&rDba);
			hCqmHandle = CqmInitialize(&rCqm);
			return hRccHandle != 0 && hDbaHandle != 0 && hCqmHandle != 0;
		}

		/// <summary>
		/// Opens a definer window for a report: nMode 2 opens the file RETname, nMode 1 makes a new
		/// report on cSQLStatement (iReportStyle, when given, is the window's style). The report
		/// becomes the current entry of the open reports {name, window handle, viewer}. The first
		/// window asks the engine to notify the hidden window.
		/// </summary>
		[ClipperCallingConvention(new string[] { "cReportName", "nMode", "cSQLStatement", "iReportStyle" })]
		public virtual unsafe __Usual __CreateDefinerWindow(params __Usual[] args)
		{
			__Usual nMode = args.Length > 1 ? args[1] : default(__Usual);
			__Usual cSQLStatement = args.Length > 2 ? args[2] : default(__Usual);
			__Usual iReportStyle = args.Length > 3 ? args[3] : default(__Usual);
			List<IntPtr> aPsz = new List<IntPtr>();
			try
			{
				CAWRMCREATEDEFINIT rInit = default;
				if (hWpHandle == 0)
					return false;
				if (!MonitorIsOn)
				{
					dwAdviseId = WrmSetAdvise(hWpHandle, String2Psz(sTopic, aPsz), String2Psz(servername, aPsz), (void*)oHiddenRptWnd.Handle(), WM_REPORTNOTIFY, 0u);
					MonitorIsOn = dwAdviseId != 0;
				}
				rInit.bddwFlags = IsNumeric(iReportStyle) ? (uint)iReportStyle : (uint)nMode;
				hWrmHandle = (uint)WrmCreateDefinerWindow(hWpHandle, &rInit);
				if (hWrmHandle == 0)
					return false;
				AAdd(aOpenNames, new __Array(nMode == 2 ? RETname : "", hWrmHandle, false));
				nOpenIndex = (int)ALen(aOpenNames);
				__QorExecute(new DDEMC(true, nMode == 2 ? "FILE.OPEN(" + RETname + ")" : "FILE.NEW()"));
				if (nMode == 1 && IsString(cSQLStatement))
					SetSQLText(cSQLStatement);
				return true;
			}
			finally
			{
				String2PszRelease(aPsz);
			}
		}

		/// <summary>Runs the command now, or keeps it in the queue while the engine is busy with a job.</summary>
		public virtual __Usual __QorExecute(DDEMC oDDEMC)
		{
			if (ReportQueueIsBusy)
				AAdd(aCommandQ, new __Usual(oDDEMC));
			else
				__ExecuteNow(new __Usual(oDDEMC));
			return this;
		}

		/// <summary>
		/// The engine's notification (the hidden window passes every event here): the job that
		/// kept the queue busy has ended, so a report being closed leaves the list, and the queued
		/// commands run in order until one of them makes the queue busy again.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oEvent" })]
		public virtual __Usual DataUpdate(params __Usual[] args)
		{
			Event oEvent = args != null && args.Length > 0 ? __Usual.ToObject(args[0]) as Event : null;
			if (oEvent == null || oEvent.Message != WM_REPORTNOTIFY)
				return false;
			_event = oEvent.wParam;
			if (CloseMethodCalled)
			{
				CloseMethodCalled = false;
				__OneReportLess();
			}
			ReportQueueIsBusy = false;
			while (!ReportQueueIsBusy && ALen(aCommandQ) > 0)
			{
				__Usual oDDEMC = aCommandQ.__GetElement(0);
				ADel(aCommandQ, 1u);
				ASize(aCommandQ, ALen(aCommandQ) - 1u);
				__ExecuteNow(oDDEMC);
			}
			return true;
		}
	}
}
