using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Vulcan;
using Vulcan.Internal;
using static Vulcan.Internal.CompilerServices;
using static QuasaTecFuncs.Functions;
using static VulcanVOReportClasses.Functions;
using static VulcanVOGUIClasses.Functions;
using static VulcanVOWin32APILibrary.Functions;

namespace Vulcan.VO
{
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public partial class ReportQueue
	{
		private string RETname = "";

		private __Usual oOwner;

		private uint hDbConn;

		private uint hWrmHandle;

		private uint dwAdviseId;

		private HiddenWndClass oHiddenRptWnd;

		private string servername = "";

		private __Array aCommandQ;

		private __Array aOpenNames;

		private int nOpenIndex;

		private string sTopic = "";

		private string sItem = "";

		private bool MonitorIsOn;

		private bool ReportQueueIsBusy;

		private bool CloseMethodCalled;

		private __Usual _event;

		private __Usual err;

		private bool bTermWrappers;

		private string sPreviewTitle = "";

		private bool bMDIChild;


		/// <summary>
		/// Returns column 1 of the current entry in aOpenNames, or an empty string when no report
		/// is open (nOpenIndex is 1-based).
		/// </summary>
		public virtual __Usual ActiveFile
		{
			get
			{
				__Usual oRet;
				if (nOpenIndex > 0)
					oRet = aOpenNames.__GetElement(nOpenIndex - 1, 0);
				else
					oRet = "";
				return oRet;
			}
		}

		public virtual __Array OpenNames
		{
			get
			{
				return aOpenNames;
			}
		}

		/// <summary>
		/// This initializes the Report Queue. The owner is the AppWindow or a Window;
		/// Also we need a unique item name (optional)
		///  </summary>
		[ClipperCallingConvention(new string[] { "oAppWindow", "cServerName" })]
		public ReportQueue(params __Usual[] args)
		{
			__Usual oAppWindow = default;
			__Usual cServerName = default;
			if (args != null && args.Length > 0)
			{
				oAppWindow = args[0];
				if (args.Length > 1)
					cServerName = args[1];
			}

			oOwner = oAppWindow; // save the owner of this queue
			if (IsNil(cServerName) || !IsString(cServerName))
				cServerName = "Report Editor";
			// Any other server name is replaced, so servername is always "Report Editor" and
			// FILE.CLOSE always takes the branch that keeps the queue busy.
			if (__Usual.__InexactNotEquals(cServerName, "Report Editor"))
				cServerName = "Report Editor";
			servername = (string)cServerName; // item suffix for interprocess communication
			RETname = ""; // no filename at the beginning
			aOpenNames = new __Array(new __Usual[0]);
			nOpenIndex = 0;

			MonitorIsOn = false;
			ReportQueueIsBusy = false;
			sItem = "";
			sTopic = "SYSTEM";
			aCommandQ = new __Array(new __Usual[0]);


			// The hidden window is created tiny and hidden; it only serves as the message target
			// for the report engine, with this queue as its parent.
			oHiddenRptWnd = new HiddenWndClass(oAppWindow, false);
			oHiddenRptWnd.ParentWnd = this;
			oHiddenRptWnd.Origin = new Point(10, 10);
			oHiddenRptWnd.Size = new Dimension(10, 10);
			oHiddenRptWnd.Caption = "";
			oHiddenRptWnd.Hide();
			oHiddenRptWnd.Override();

			// The report engine is initialised once per process; bEngineStarted stays false if __InitCAQRT
			// fails, so the next queue retries.
			if (!bEngineStarted)
			{
				if ((bool)__InitCAQRT())
					bEngineStarted = true;
			}
			// Counts live queues; the finalizer only tears down the shared report engine when this
			// count drops to one or less.
			nQueues = nQueues + 1u;
		}

		/// <summary>
		/// This initializes prepares a report to edit in using the Report Editor.
		/// You should also give in a SQL statement that can be retrieved from
		/// Application.Database.ReportQuery. Call the Edit method on the Report Queue
		/// Object to actually display the report editor.
		/// Set iReportStyle : 1: Definer, 2: File selection window
		/// </summary>
		[ClipperCallingConvention(new string[] { "cSQLStatement", "iReportStyle" })]
		public virtual __Usual New(params __Usual[] args)
		{
			__Usual cSQLStatement = default;
			__Usual iReportStyle = default;
			if (args != null && args.Length > 0)
			{
				cSQLStatement = args[0];
				if (args.Length > 1)
					iReportStyle = args[1];
			}

			// The error block is evaluated, but if it returns, the definer window is still created
			// with the invalid value.
			if (IsNil(cSQLStatement) || !IsString(cSQLStatement))
				Eval(ErrorBlock(), new RCError(cSQLStatement, 1));
			__CreateDefinerWindow("", 1, cSQLStatement, iReportStyle);
			return this;
		}


		/// <summary>
		/// This method takes the command string and send it over to the Report Application.
		/// If no report file is open yet, an error message is shown and nothing is sent.
		/// </summary>
		[ClipperCallingConvention(new string[] { "oDDEMC" })]
		public virtual __Usual __ExecuteNow(params __Usual[] args)
		{
			__Usual oDDEMC = default;
			List<IntPtr> aPsz = new List<IntPtr>();
			if (args != null && args.Length > 0)
				oDDEMC = args[0];
			try
			{
				ErrorBox ErrBox;
				string cResult;
				string cResult1;

				cResult = VO_Sprintf(__CavoStr(5511u), __Usual.ToObject(ActiveFile));

				if (At("FILE.CLOSE", (string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd")) != 0)
				{
					__InternalSend(oOwner, "StatusMessage", VO_Sprintf(__CavoStr(5512u), servername, __Usual.ToObject(ActiveFile)));
					// Only an open report has a window to close and a close to wait for.
					CloseMethodCalled = nOpenIndex > 0;
					if (CloseMethodCalled)
						WrmCloseReportWindow(hWpHandle, (uint)aOpenNames.__GetElement(nOpenIndex - 1, 1));
					// In the editor the entry is kept and the queue stays busy until the close is
					// confirmed; otherwise the entry is dropped at once.
					if (servername == "Report Editor" && nOpenIndex > 0)
					{
						ReportQueueIsBusy = true;
					}
					else
					{
						ReportQueueIsBusy = false;
						__OneReportLess();
					}
					return this;
				}

				// Closing all windows empties the list of open names, so no file is active
				// afterwards.
				if (At("WINDOW.CLOSE.ALL", (string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd")) != 0)
				{
					cResult = "";
					aOpenNames = new __Array(new __Usual[0]);
					nOpenIndex = 0;
				}

				// Update the Report List, and then Run a report, or
				// change the report queue busy flag depending on whether we
				// are in modal or nonmodal state.
				cResult1 = Upper(SubStr(IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), 1, 1));
				if (cResult1 == "A")
					cResult = "";

				// With no report open, "A" and "W" commands go to the engine's system topic.
				if (nOpenIndex > 0 || cResult1 == "A" || cResult1 == "W")
				{
					ReportQueueIsBusy = (bool)IVarGet(__Usual.ToObject(oDDEMC), "isModal");
					__InternalSend(oOwner, "StatusMessage", VO_Sprintf(__CavoStr(5504u), servername, __Usual.ToObject(IVarGet(__Usual.ToObject(oDDEMC), "cCmd")), cResult));
					if (nOpenIndex == 0)
						WrmExecute(hWpHandle, new __Psz(String2Psz(sTopic, aPsz)), new __Psz(String2Psz((string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), aPsz)));
					else if (sPreviewTitle == "")
					{
						// Column 3 of an entry selects viewer or writer; the item name has to
						// match that window's title, e.g. "CA - Report Viewer : [SALES.RET]".
						if (aOpenNames.__GetElement(nOpenIndex - 1, 2) == true)
						{
							sItem = (string)("CA - Report Viewer : [" + ActiveFile + "]");
							WrmExecute(hWpHandle, new __Psz(String2Psz(sItem, aPsz)), new __Psz(String2Psz((string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), aPsz)));
						}
						else
						{
							sItem = (string)("CA - Report Writer : [" + ActiveFile + "]");
							WrmExecute(hWpHandle, new __Psz(String2Psz(sItem, aPsz)), new __Psz(String2Psz((string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), aPsz)));
						}
					}
					else
					{
						if (aOpenNames.__GetElement(nOpenIndex - 1, 2) == false)
						{
							sItem = (string)("CA - Report Writer : [" + ActiveFile + "]");
							WrmExecute(hWpHandle, new __Psz(String2Psz(sItem, aPsz)), new __Psz(String2Psz((string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), aPsz)));
						}
						else
						{
							WrmExecute(hWpHandle, new __Psz(String2Psz(sPreviewTitle, aPsz)), new __Psz(String2Psz((string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), aPsz)));
						}

						cResult1 = Upper((string)IVarGet(__Usual.ToObject(oDDEMC), "cCmd"));
						// A SET.TITLE command renames the entry and the preview item. For
						// "SET.TITLE(Sales)" the text from position 11 is "Sales)", and dropping
						// the last character leaves "Sales".
						if (At("SET.TITLE", cResult1) != 0)
						{
							cResult1 = SubStr(IVarGet(__Usual.ToObject(oDDEMC), "cCmd"), 11);
							cResult1 = SubStr(cResult1, 1, Len(cResult1) - 1u);
							aOpenNames.__SetElement(cResult1, nOpenIndex - 1, 0);
							sPreviewTitle = cResult1;
						}
					}
				}
				else
				{
					__InternalSend(oOwner, "StatusMessage", VO_Sprintf(__CavoStr(5502u), servername, __Usual.ToObject(ActiveFile)));
					ErrBox = new ErrorBox(__Usual._NIL, VO_Sprintf(__CavoStr(5503u), __Usual.ToObject(IVarGet(__Usual.ToObject(oDDEMC), "cCmd")), servername));
					ErrBox.Show();
				}

				return this;
			}
			finally
			{
				// Releases every native string built for this call, including when WrmExecute
				// throws.
				String2PszRelease(aPsz);
			}
		}

		/// <summary>
		/// This property returns the Internal nOpenIndex, which points to the current open file.
		/// </summary>
		public virtual int OpenIndex
		{
			get
			{
				return nOpenIndex;
			}
		}

		/// <summary>
		/// This method removes the current entry and updates the Internal nOpenIndex, which points to the current open file.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __OneReportLess(params __Usual[] args)
		{
			if (nOpenIndex > 0)
			{
				// Removes the current entry and makes the last remaining entry current; with one
				// entry open the index becomes 0, meaning no active file.
				uint nTemp = ALen(aOpenNames) - 1u;
				ADel(aOpenNames, (uint)nOpenIndex);
				ASize(aOpenNames, nTemp);
				nOpenIndex = (int)nTemp;
			}
			return this;
		}


		/// <summary>
		/// This method passes the given parameters to the current open report.
		/// </summary>
		[ClipperCallingConvention(new string[] { "aParams" })]
		public virtual __Usual __ReportParameters(params __Usual[] args)
		{
			__Usual aParams = default;
			List<IntPtr> aPsz = new List<IntPtr>();
			if (args != null && args.Length > 0)
				aParams = args[0];
			try
			{
				// Parameters are 1-based on the report side; nil entries are skipped but still use
				// up their position, so {"a", NIL, "c"} sets parameters 1 and 3.
				int nCount = (int)Len(aParams);
				for (int i = 1; i <= nCount; i++)
				{
					if (!IsNil(((__Array)aParams).__GetElement(i - 1)))
					{
						if (!IsString(((__Array)aParams).__GetElement(i - 1)))
							Eval(ErrorBlock(), new RCError(aParams, 1));
						// Needs an open report; the handle comes from column 2 of the current
						// entry.
						WrmSetParameter((uint)aOpenNames.__GetElement(nOpenIndex - 1, 1), i, new __Psz(String2Psz((string)((__Array)aParams).__GetElement(i - 1), aPsz)));
					}
				} // loop all parameters passed
				return this;
			}
			finally
			{
				String2PszRelease(aPsz);
			}
		}


		public virtual __Usual Filename
		{
			get
			{
				return RETname;
			}
		}


		/// <summary>
		/// This method shuts down the report engine wrappers and destroys the hidden report window.
		///</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual __TerminateCAQRT(params __Usual[] args)
		{
			if (hWpHandle != 0)
			{
				bTermWrappers = false;

				// WrmTerminate may throw; the exception is swallowed so the remaining wrappers and
				// handles are still released.
				try
				{
					WrmTerminate(hWpHandle);
				}
				catch
				{
					// no implemenation needed
				}

				// Set only after WrmTerminate has returned or thrown, so the flag is false only
				// while that call is in progress.
				bTermWrappers = true;

				WbmTerminate(hWpHandle);

				WqmTerminate(hWpHandle);
				WpTerminate(hWpHandle);

				// Each handle is zeroed after its terminate call so a second call to this method
				// skips it.
				hWpHandle = 0;
			}
			if (hRccHandle != 0)
			{
				RccTerminate(hRccHandle);
				hRccHandle = 0;
			}
			if (hDbaHandle != 0)
			{
				DbaTerminate(hDbaHandle);
				hDbaHandle = 0;
			}
			if (hCqmHandle != 0)
			{
				CqmTerminate(hCqmHandle);
				hCqmHandle = 0;
				// The database connection is only valid while hCqmHandle is open, so it is cleared
				// together with it.
				hDbConn = 0;
			}
			if (IsObject(oHiddenRptWnd))
			{
				oHiddenRptWnd.Destroy();
				oHiddenRptWnd = null;
			}
			return true;
		}


		~ReportQueue()
		{
			// Only the last queue to be finalized shuts the engine down; earlier ones just
			// decrement the shared count.
			if (nQueues > 1u)
			{
				nQueues--;
			}
			else
			{
				nQueues = 0;
				bEngineStarted = false;
				__TerminateCAQRT();
			}
		}


		public virtual __Usual Size
		{
			set
			{
				string Width;
				string Height;

				if (!IsInstanceOf(__Usual.ToObject(value), "DIMENSION"))
					Eval(ErrorBlock(), new RCError(value, 1));

				Width = AllTrim(Str(IVarGet(__Usual.ToObject(value), "Width")));
				Height = AllTrim(Str(IVarGet(__Usual.ToObject(value), "Height")));
				__QorExecute(new DDEMC(false, "APP.SIZE(" + Width + "," + Height + ")"));
			}
		}


		/// <summary>
		/// Close the report file -- which is distinct from the CLOSE ALL
		/// report command
		///</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Close(params __Usual[] args)
		{
			__QorExecute(new DDEMC(true, "FILE.CLOSE()"));
			return this;
		}


		/// <summary>
		/// Close all report files
		///</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual CloseAll(params __Usual[] args)
		{
			__QorExecute(new DDEMC(false, "WINDOW.CLOSE.ALL()"));
			return this;
		}


		/// <summary>
		/// Actually pass all the current report parameters and display the report in edit mode.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Edit(params __Usual[] args)
		{
			// Edit is simply a restore of the report application window.
			Show(0);
			return this;
		}


		/// <summary>
		/// Sets the Query clause inside the report and overrides any previous settings.
		///  </summary>
		[ClipperCallingConvention(new string[] { "sQuery" })]
		public virtual __Usual SetSQLText(params __Usual[] args)
		{
			__Usual sQuery = default;
			if (args != null && args.Length > 0)
				sQuery = args[0];

			if (IsNil(sQuery) || !IsString(sQuery))
				Eval(ErrorBlock(), new RCError(sQuery, 1));
			// Mode 5 passes the query text itself; SetSQLFile sends mode 2 with a file instead.
			__QorExecute(new DDEMC(false, "Database.Set.SQL(5, " + sQuery + ")"));
			return this;
		}

		public virtual __Usual EventType
		{
			get
			{
				return _event;
			}
		}

		public virtual __Usual ReportServer
		{
			get
			{
				return servername;
			}
		}

		/// <summary>
		/// Hides the preview window on the preview screen
		///</summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Hide(params __Usual[] args)
		{
			__QorExecute(new DDEMC(false, "APP.HIDE"));
			return this;
		}

		/// <summary>
		/// This method opens an existing report file for editing.
		/// A report name without an extension gets the .RET extension.
		///</summary>
		[ClipperCallingConvention(new string[] { "cReportName" })]
		public virtual __Usual Open(params __Usual[] args)
		{
			__Usual cReportName = default;
			if (args != null && args.Length > 0)
				cReportName = args[0];

			if (IsNil(cReportName) || !IsString(cReportName))
				Eval(ErrorBlock(), new RCError(cReportName, 1));
			// Any dot counts as an extension, so "Sales" becomes "Sales.RET" while "Sales.rpt" is
			// kept as it is.
			if (At(".", (string)cReportName) != 0) // it has an extension
				RETname = (string)cReportName;
			else
				RETname = (string)(cReportName + ".RET");
			__CreateDefinerWindow(cReportName, 2);
			return this;
		}

		[ClipperCallingConvention(new string[] { "aParams", "cPreviewTitle", "iMC" })]
		public virtual __Usual Preview(params __Usual[] args)
		{
			__Usual aParams = default;
			__Usual cPreviewTitle = default;
			__Usual iMDIChild = default;
			if (args != null && args.Length > 0)
			{
				aParams = args[0];
				if (args.Length > 1)
				{
					cPreviewTitle = args[1];
					if (args.Length > 2)
						iMDIChild = args[2];
				}
			}

			if (!IsNil(aParams))
				__ReportParameters(aParams);
			// A new preview title is set for every call; without a title the previous one is
			// cleared, so plain writer or viewer item names are used again.
			if (IsString(cPreviewTitle) && !IsNil(cPreviewTitle))
				sPreviewTitle = (string)cPreviewTitle;
			else
				sPreviewTitle = "";

			// Only a logical true turns MDI child mode on; any other value turns it off.
			if (IsLogic(iMDIChild) && iMDIChild == true)
				bMDIChild = true;
			else
				bMDIChild = false;

			__QorExecute(new DDEMC(true, "FILE.PREVIEW()"));
			return this;
		}

		public virtual __Usual Origin
		{
			set
			{
				string X;
				string Y;
				__Usual nScreenWidth;
				__Usual nScreenHeight;

				if (!IsInstanceOf(__Usual.ToObject(value), "POINT"))
					Eval(ErrorBlock(), new RCError(value, 1));

				// Coordinates past the screen edge are clamped to 5 pixels inside it, e.g. X=3000
				// on a 1920-wide screen becomes 1915.
				nScreenWidth = GetSystemMetrics(0);	// SM_CXSCREEN
				if (nScreenWidth > IVarGet(__Usual.ToObject(value), "X"))
					X = AllTrim(Str(IVarGet(__Usual.ToObject(value), "X")));
				else
					X = AllTrim(Str(nScreenWidth - 5));

				nScreenHeight = GetSystemMetrics(1);	// SM_CYSCREEN
				if (nScreenHeight > IVarGet(__Usual.ToObject(value), "Y"))
					Y = AllTrim(Str(IVarGet(__Usual.ToObject(value), "Y")));
				else
					Y = AllTrim(Str(nScreenHeight - 5));

				__QorExecute(new DDEMC(false, "APP.MOVE(" + X + "," + Y + ")"));
			}
		}

		public virtual __Usual owner
		{
			get
			{
				return oOwner;
			}
		}

		/// <summary>
		/// Pass all report parameters and send all data to the printer of choice.
		/// a valid aParams array passes all parameters.
		///</summary>
		[ClipperCallingConvention(new string[] { "aParams", "oRange", "nCopies" })]
		public virtual __Usual Print(params __Usual[] args)
		{
			__Usual aParams = default;
			__Usual oRange = default;
			__Usual nCopies = default;
			if (args != null && args.Length > 0)
			{
				aParams = args[0];
				if (args.Length > 1)
				{
					oRange = args[1];
					if (args.Length > 2)
						nCopies = args[2];
				}
			}

			// With no copy count one copy is printed; parameters are passed again before every
			// copy.
			Default(ref nCopies, 1);
			for (int nCopy = 1; nCopy <= nCopies; nCopy++)
			{
				if (!IsNil(aParams))
					__ReportParameters(aParams);
				if (IsNil(oRange))
				{
					// A range of (0,0) prints all pages; otherwise Min and Max give the page
					// range.
					__QorExecute(new DDEMC(true, "FILE.PRINT(0,0)"));
				}
				else
				{
					if (!IsInstanceOf(__Usual.ToObject(oRange), "RANGE"))
						Eval(ErrorBlock(), new RCError(oRange, 2));
					__QorExecute(new DDEMC(true, "FILE.PRINT(" + AllTrim(Str(IVarGet(__Usual.ToObject(oRange), "Min"))) + "," + AllTrim(Str(IVarGet(__Usual.ToObject(oRange), "Max"))) + ")"));
				}
				// Processes pending window messages so each print command is handled before the
				// next copy is sent.
				GetAppObject().Exec(1);
			}
			return this;
		}

		/// <summary>
		/// A courteous way to wind up the report application.
		/// </summary>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual ReportExit(params __Usual[] args)
		{
			__QorExecute(new DDEMC(true, "FILE.EXIT()"));
			return this;
		}

		[ClipperCallingConvention(new string[] { "cOutFile", "cFormat", "aParams" })]
		public virtual __Usual SaveToFile(params __Usual[] args)
		{
			__Usual cOutFile = default;
			__Usual cFormat = default;
			__Usual aParams = default;
			if (args != null && args.Length > 0)
			{
				cOutFile = args[0];
				if (args.Length > 1)
				{
					cFormat = args[1];
					if (args.Length > 2)
						aParams = args[2];
				}
			}

			if (IsNil(cOutFile) || !IsString(cOutFile))
				Eval(ErrorBlock(), new RCError(cOutFile, 1));

			if (IsNil(cFormat) || !IsString(cFormat))
				cFormat = "RTF";

			// Only RTF and TEXT are accepted; any other format shows a message and falls back to
			// RTF.
			if (__Usual.__InexactNotEquals(cFormat, "RTF") && __Usual.__InexactNotEquals(cFormat, "TEXT"))
			{
				new InfoBox(__Usual._NIL, __CavoStr(5509u), __CavoStr(5510u)).Show();
				cFormat = "RTF";
			}

			if (!IsNil(aParams))
				__ReportParameters(aParams);

			// The file name and format are put into the command without quotes or escaping.
			__QorExecute(new DDEMC(true, "EXPORT(" + cOutFile + "," + cFormat + ")"));
			return this;
		}

		[ClipperCallingConvention(new string[] { "iSize" })]
		public virtual __Usual SetPapersize(params __Usual[] args)
		{
			__Usual iSize = default;
			if (args != null && args.Length > 0)
				iSize = args[0];

			// No size given means paper size 1.
			if (IsNil(iSize))
				iSize = 1;

			__QorExecute(new DDEMC(false, "Set.Printer.Papersize(" + AllTrim(Str(iSize)) + ")"));
			return this;
		}

		[ClipperCallingConvention(new string[] { "bOrientation" })]
		public virtual __Usual SetPrinterOrientation(params __Usual[] args)
		{
			__Usual bOrientation = default;
			if (args != null && args.Length > 0)
				bOrientation = args[0];

			// No orientation given sends 0.
			if (IsNil(bOrientation))
				bOrientation = 0;

			__QorExecute(new DDEMC(false, "Set.Printer.Orientation(" + AllTrim(Str(bOrientation)) + ")"));
			return this;
		}

		/// <summary>
		/// A standard print integration call to the C/Orator select query routine.
		///</summary>
		[ClipperCallingConvention(new string[] { "sQueryName" })]
		public virtual __Usual SetReportQuery(params __Usual[] args)
		{
			__Usual sQueryName = default;
			if (args != null && args.Length > 0)
				sQueryName = args[0];

			if (IsNil(sQueryName) || !IsString(sQueryName))
				Eval(ErrorBlock(), new RCError(sQueryName, 1));
			__QorExecute(new DDEMC(false, "Database.Set.Report.Query(" + sQueryName + ")"));
			return this;
		}


		/// <summary>
		/// Passes a new SQL query to be executed by the Report application.
		/// </summary>
		[ClipperCallingConvention(new string[] { "sQuery" })]
		public virtual __Usual SetSQLFile(params __Usual[] args)
		{
			__Usual sQuery = default;
			if (args != null && args.Length > 0)
				sQuery = args[0];

			if (IsNil(sQuery) || !IsString(sQuery))
				Eval(ErrorBlock(), new RCError(sQuery, 1));
			__QorExecute(new DDEMC(false, "Database.Set.SQL(2, " + sQuery + ")"));
			return this;
		}


		/// <summary>
		/// Use the nShowState to control the report application size. Also the Minimize
		/// methods acts as an ICON on the user's windows's desktop.
		///</summary>
		[ClipperCallingConvention(new string[] { "nShowState" })]
		public virtual __Usual Show(params __Usual[] args)
		{
			__Usual nShowState = default;
			if (args != null && args.Length > 0)
				nShowState = args[0];

			// Values other than 0, 1 or 2 send no command at all.
			if (nShowState == 0)	// g_SW_RESTORE :
				__QorExecute(new DDEMC(false, "APP.RESTORE()"));
			else if (nShowState == 2)	// g_SW_ICONIC  :
				__QorExecute(new DDEMC(false, "APP.MINIMIZE()"));
			else if (nShowState == 1)	// g_SW_MAXIMIZE:
				__QorExecute(new DDEMC(false, "APP.MAXIMIZE()"));
			return this;
		}
	}
}
