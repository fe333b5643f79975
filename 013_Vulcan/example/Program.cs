// Short example of the report classes: a report queue opens reports in the report engine (its
// stand-in prints each call it gets, or writes it to the file named by REPORT_ENGINE_LOG) and
// sends it the jobs; the queue's status messages and its list of open reports are printed after
// each step.
using System;
using Vulcan;
using Vulcan.VO;

namespace ReportExample
{
	/// <summary>The queue's owner: shows the queue's status messages.</summary>
	public class StatusWindow : Window
	{
		public __Usual StatusMessage(params __Usual[] a)
		{
			Console.WriteLine("  status: " + (string)a[0]);
			return default(__Usual);
		}
	}

	public static class Program
	{
		private static App oApp;
		private static ReportQueue oQueue;

		public static int Main()
		{
			oApp = new App();
			oQueue = new ReportQueue(new StatusWindow());
			Step("Open SALES and preview it with two parameters", () => { oQueue.Open("SALES"); oQueue.Preview(new __Array("2024", "North")); });
			Step("Print all pages, then pages 2 to 3 twice", () => { oQueue.Print(); oQueue.Print(__Usual._NIL, new Range(2, 3), 2); });
			Step("Export to RTF and to text", () => { oQueue.SaveToFile("sales.rtf"); oQueue.SaveToFile("sales.txt", "TEXT"); });
			Step("Set the SQL text", () => oQueue.SetSQLText("SELECT region, total FROM sales"));
			Step("Paper size 9, landscape", () => { oQueue.SetPapersize(9); oQueue.SetPrinterOrientation(2); });
			Step("Move, size, maximize and hide the engine's window", () =>
			{
				oQueue.Origin = new Point(100, 50);
				oQueue.Size = new Dimension(640, 480);
				oQueue.Show(1);
				oQueue.Hide();
			});
			Step("Open STOCK.RPT, then close it", () => { oQueue.Open("STOCK.RPT"); oQueue.Close(); });
			Step("Close all reports", () => oQueue.CloseAll());
			Step("Open SALES again and end the engine", () => { oQueue.Open("SALES"); oQueue.ReportExit(); });
			return 0;
		}

		/// <summary>Runs a step, lets the engine's notifications in, then lists the open reports.</summary>
		private static void Step(string cTitle, Action oStep)
		{
			Console.WriteLine(cTitle + ":");
			oStep();
			for (int i = 0; i < 10; i++)
				oApp.Exec(1);
			string cNames = "";
			for (int i = 0; i < (int)oQueue.OpenNames.Length; i++)
				cNames += " " + (string)oQueue.OpenNames.__GetElement(i, 0);
			Console.WriteLine("  open reports:" + (cNames == "" ? " none" : cNames));
		}
	}
}
