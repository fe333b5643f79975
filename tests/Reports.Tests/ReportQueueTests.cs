/*
 * Drives a ReportQueue owned by an Owner window and compares the call log in the file named by
 * REPORT_ENGINE_LOG with the calls each queue method should cause. Calls returns the report and
 * command lines logged since its last use and empties the file, so each assertion sees only what
 * the steps since then sent. Pump runs the application's event loop, through which the engine's
 * notifications reach the queue. Commands held behind a running job, and entries removed on close,
 * only show up after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Vulcan;
using Vulcan.VO;
using Xunit;
using Win32 = VulcanVOWin32APILibrary.Functions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Reports.Tests
{
	/// <summary>The queue's owner, which gets the queue's status messages.</summary>
	public class Owner : Window
	{
		/// <summary>
		/// Every status text the queue passes to StatusMessage, oldest first; only the first
		/// argument is kept.
		/// </summary>
		public readonly List<string> aStatus = new List<string>();

		public __Usual StatusMessage(params __Usual[] a)
		{
			aStatus.Add((string)a[0]);
			return default(__Usual);
		}
	}

	/// <summary>
	/// Each test drives a report queue as a program does and reads what reached the report
	/// engine's stand-in (its record of calls) and the queue's list of open reports.
	/// </summary>
	public class ReportQueueTests : IDisposable
	{
		private static readonly App oApp = new App();
		private readonly string cLog = Path.GetTempFileName();
		private readonly Owner oOwner = new Owner();
		private readonly ReportQueue oQueue;
		private readonly uint hWp;

		public ReportQueueTests()
		{
			// Each test gets its own empty log file, set before the queue is made.
			Environment.SetEnvironmentVariable("REPORT_ENGINE_LOG", cLog);
			oQueue = new ReportQueue(oOwner);
			hWp = VulcanVOReportClasses.Functions.RetWpHandle();
		}

		public void Dispose()
		{
			Pump();
			File.Delete(cLog);
		}

		/// <summary>Lets the engine's notifications in, as the program's event loop does.</summary>
		private static void Pump()
		{
			for (int i = 0; i < 10; i++)
				oApp.Exec(1);
		}

		/// <summary>The engine calls about reports and commands since the last call of this, in order.</summary>
		private string[] Calls()
		{
			string[] aLines = File.ReadAllLines(cLog).Where(c => c.StartsWith("WrmExecute") || c.StartsWith("WrmSetParameter") || c.StartsWith("WrmCloseReportWindow") || c.StartsWith("WrmCreate")).ToArray();
			File.WriteAllText(cLog, "");
			return aLines;
		}

		private string Command(string cTopic, string cCommand)
		{
			// Builds the expected log line, e.g. WrmExecute(hWp, "SYSTEM", "APP.SIZE(300,200)")
			// with hWp written as its number.
			return "WrmExecute(" + hWp + ", \"" + cTopic + "\", \"" + cCommand + "\")";
		}

		private string Writer(string cCommand, string cReport = "SALES.RET")
		{
			return Command("CA - Report Writer : [" + cReport + "]", cCommand);
		}

		private string[] Names()
		{
			return Enumerable.Range(0, oQueue.OpenNames.Length).Select(i => (string)oQueue.OpenNames.__GetElement(i, 0)).ToArray();
		}

		private uint Handle(int nEntry)
		{
			return (uint)oQueue.OpenNames.__GetElement(nEntry, 1);
		}

		/// <summary>Opens SALES and lets the open finish.</summary>
		private void OpenSales()
		{
			oQueue.Open("SALES");
			Pump();
			Calls();
		}

		[Fact]
		public void OpenAndPreviewWithParameters()
		{
			oQueue.Open("SALES");
			// The NIL second element sends no parameter: only parameters 1 and 3 are set, numbered
			// from 1.
			oQueue.Preview(new __Array("2024", __Usual._NIL, "North"));
			Pump();
			uint h = Handle(0);
			Assert.Equal(new[] { "WrmCreateDefinerWindow(" + hWp + ", 2) = " + h, Writer("FILE.OPEN(SALES.RET)"),
				"WrmSetParameter(" + h + ", 1, \"2024\")", "WrmSetParameter(" + h + ", 3, \"North\")", Writer("FILE.PREVIEW()") }, Calls());
			// Open adds .RET to a name given without an extension, as the entry and the status
			// text show.
			Assert.Equal(new[] { "SALES.RET" }, Names());
			Assert.Equal("Report Editor: FILE.PREVIEW() for SALES.RET", oOwner.aStatus.Last());
			// a title command during a preview with a title renames the entry
			oQueue.Preview(__Usual._NIL, "Sales 2024");
			oQueue.__QorExecute(new DDEMC(false, "SET.TITLE(Totals)"));
			Pump();
			Assert.Equal(new[] { Writer("FILE.PREVIEW()"), Writer("SET.TITLE(Totals)") }, Calls());
			Assert.Equal(new[] { "Totals" }, Names());
		}

		[Fact]
		public void PrintAllPagesAndARangeWithCopies()
		{
			OpenSales();
			oQueue.Print();
			// Two copies of pages 2 to 5: the parameter and the print command go out once per
			// copy, after the earlier all-pages print sent as FILE.PRINT(0,0).
			oQueue.Print(new __Array("x"), new Range(2, 5), 2);
			Pump();
			string cParam = "WrmSetParameter(" + Handle(0) + ", 1, \"x\")";
			Assert.Equal(new[] { Writer("FILE.PRINT(0,0)"), cParam, Writer("FILE.PRINT(2,5)"), cParam, Writer("FILE.PRINT(2,5)") }, Calls());
		}

		[Fact]
		public void ExportToRtfAndText()
		{
			OpenSales();
			oQueue.SaveToFile("out.rtf");
			oQueue.SaveToFile("out.txt", "TEXT");
			Pump();
			Assert.Equal(new[] { Writer("EXPORT(out.rtf,RTF)"), Writer("EXPORT(out.txt,TEXT)") }, Calls());
		}

		[Fact]
		public void SetTheSqlText()
		{
			OpenSales();
			oQueue.SetSQLText("SELECT * FROM sales");
			// No Pump here: with no job running, the command is in the log as soon as SetSQLText
			// returns.
			Assert.Equal(new[] { Writer("Database.Set.SQL(5, SELECT * FROM sales)") }, Calls());
		}

		[Fact]
		public void SetPaperSizeAndOrientation()
		{
			OpenSales();
			oQueue.SetPapersize(9);
			oQueue.SetPrinterOrientation(2);
			oQueue.SetPapersize();
			Assert.Equal(new[] { Writer("Set.Printer.Papersize(9)"), Writer("Set.Printer.Orientation(2)"), Writer("Set.Printer.Papersize(1)") }, Calls());
		}

		[Fact]
		public void MoveSizeShowAndHideTheEngineWindow()
		{
			OpenSales();
			oQueue.Origin = new Point(100, 50);
			oQueue.Origin = new Point(100000, 50);
			oQueue.Size = new Dimension(640, 480);
			oQueue.Show(1);
			oQueue.Show(2);
			oQueue.Hide();
			// The x of 100000 is cut to GetSystemMetrics(0) less 5; Show(1) maximizes, Show(2)
			// minimizes and Hide sends APP.HIDE without parentheses.
			Assert.Equal(new[] { Writer("APP.MOVE(100,50)"), Writer("APP.MOVE(" + (Win32.GetSystemMetrics(0) - 5) + ",50)"), Writer("APP.SIZE(640,480)"),
				Writer("APP.MAXIMIZE()"), Writer("APP.MINIMIZE()"), Writer("APP.HIDE") }, Calls());
		}

		[Fact]
		public void CloseOneReportWhenTheEngineHasClosedIt()
		{
			OpenSales();
			oQueue.Open("STOCK.RPT");
			Pump();
			uint hStock = Handle(1);
			Calls();
			// Close targets the last opened report, STOCK.RPT, whose name already had an
			// extension; its entry stays until the engine's notification is pumped in.
			oQueue.Close();
			Assert.Equal(new[] { "SALES.RET", "STOCK.RPT" }, Names());
			Pump();
			Assert.Equal(new[] { "SALES.RET" }, Names());
			Assert.Equal(new[] { "WrmCloseReportWindow(" + hWp + ", " + hStock + ")" }, Calls());
		}

		[Fact]
		public void CloseWithNoReportOpenLeavesTheNextReportOpen()
		{
			// Closing with nothing open does not carry over to the report opened next.
			oQueue.Close();
			oQueue.Open("SALES");
			oQueue.Preview();
			Pump();
			Assert.Equal(new[] { "SALES.RET" }, Names());
			Assert.Equal(new[] { "WrmCreateDefinerWindow(" + hWp + ", 2) = " + Handle(0), Writer("FILE.OPEN(SALES.RET)"), Writer("FILE.PREVIEW()") }, Calls());
		}

		[Fact]
		public void CloseAllReportsOnTheSystemTopic()
		{
			OpenSales();
			oQueue.Open("STOCK");
			Pump();
			Calls();
			// CloseAll empties the list at once, and with no report open later commands go to the
			// SYSTEM topic.
			oQueue.CloseAll();
			Assert.Empty(Names());
			oQueue.Size = new Dimension(300, 200);
			Assert.Equal(new[] { Command("SYSTEM", "WINDOW.CLOSE.ALL()"), Command("SYSTEM", "APP.SIZE(300,200)") }, Calls());
		}

		[Fact]
		public void ExitTheEngine()
		{
			OpenSales();
			oQueue.ReportExit();
			Pump();
			Assert.Equal(new[] { Writer("FILE.EXIT()") }, Calls());
		}

		[Fact]
		public void CommandsWaitWhileTheEngineRunsAJobAndGoOutInOrder()
		{
			OpenSales();
			oQueue.Preview();
			oQueue.SetPapersize(3);
			oQueue.SaveToFile("out.rtf");
			oQueue.Close();
			// Only the preview is out: the paper size, the export and the close wait for the job
			// to end and go out in call order on the next pump.
			Assert.Equal(new[] { Writer("FILE.PREVIEW()") }, Calls());
			uint h = Handle(0);
			Pump();
			Assert.Equal(new[] { Writer("Set.Printer.Papersize(3)"), Writer("EXPORT(out.rtf,RTF)"), "WrmCloseReportWindow(" + hWp + ", " + h + ")" }, Calls());
			Assert.Empty(Names());
		}

		[Fact]
		public void WrongArgumentsRaiseTheReportClassError()
		{
			// An Open argument that is not a string raises RCError naming argument 1; a Dimension
			// given as Origin raises too, and neither reaches the engine.
			RCError oErr = Assert.Throws<RCError>(() => oQueue.Open(42));
			Assert.Equal("Wrong argument for the report queue", oErr.Description);
			Assert.Equal("Report Class", oErr.SubSystem);
			Assert.Equal(1u, oErr.ArgNum);
			Assert.Throws<RCError>(() => oQueue.Origin = new Dimension(1, 2));
			Assert.Empty(Calls());
		}
	}
}
