/*
 * Unit checks for three pieces the explorer relies on: GoogleFilter deciding which names fit a
 * search text, IniFileSpec reading and rewriting an ini file in place, and the window's __GetDir
 * turning raw listing rows into display rows.
 */
using System;
using System.IO;
using System.Linq;
using FTP_Explorer;
using Vulcan;
using Xunit;
using RT = QuasaTecFuncs.Functions;

namespace FTPExplorer.Tests
{
	/// <summary>The rules the server search and the setup rest on.</summary>
	public class RuleTests
	{
		/// <summary>
		/// Builds one filter and keeps, in their given order, the names for which Fit returns true.
		/// </summary>
		private static string[] Fitting(string cFilter, params string[] aNames)
		{
			GoogleFilter oFilter = new GoogleFilter(cFilter);
			return aNames.Where(c => (bool)oFilter.Fit(c)).ToArray();
		}

		[Fact]
		public void GoogleFilterWordsQuotesPlusAndMinus()
		{
			string[] aNames = { "alpha.example.org", "beta.example.org", "alpha.test.net", "gamma two.org" };
			// a plain text (as the upper-case picture gives it) is a part of the name
			Assert.Equal(new[] { "alpha.example.org", "beta.example.org" }, Fitting("EXAMPLE", aNames));
			Assert.Equal(new[] { "alpha.example.org", "beta.example.org" }, Fitting("Example", aNames));
			// words: any one of them; + must be there, - must not
			Assert.Equal(new[] { "beta.example.org", "alpha.test.net" }, Fitting("beta test", aNames));
			// In "alpha +net" the word net is required, so of the two alpha names only
			// alpha.test.net is left; with -net it is the other one.
			Assert.Equal(new[] { "alpha.test.net" }, Fitting("alpha +net", aNames));
			Assert.Equal(new[] { "alpha.example.org" }, Fitting("alpha -net", aNames));
			// one word with + or - is a word too, not a text to look for
			Assert.Equal(new[] { "alpha.example.org", "alpha.test.net" }, Fitting("+ALPHA", aNames));
			Assert.Empty(Fitting("-net", aNames));
			// quotes keep a text with a blank together
			Assert.Equal(new[] { "gamma two.org" }, Fitting("\"GAMMA TWO\"", aNames));
			Assert.Equal(new[] { "gamma two.org" }, Fitting("+\"Two\" -alpha", aNames));
		}

		private static string[] Names(IniFileSpec oIni)
		{
			__Array aNames = (__Array)oIni.GetSectionNames();
			return Enumerable.Range(0, aNames.Length).Select(i => (string)aNames[i]).ToArray();
		}

		[Fact]
		public void IniFileSpecSectionsAndEntries()
		{
			string cFile = Path.Combine(Path.GetTempPath(), "ftpx-" + Guid.NewGuid().ToString("N") + ".ini");
			// A comment line, a value padded inside quotes and a number followed by letters; the
			// later asserts check how each is read and that untouched lines survive a rewrite.
			File.WriteAllLines(cFile, new[] { "; kept", "[First]", "Name = \"  quoted  \"", "Count=12abc", "", "[Second]", "Flag=1" });
			try
			{
				IniFileSpec oIni = new IniFileSpec(cFile);
				Assert.Equal(new[] { "First", "Second" }, Names(oIni));
				// Section and key are found regardless of case, and the quotes and the blanks
				// inside them are dropped.
				Assert.Equal("quoted", (string)oIni.GetString("first", "NAME", ""));
				Assert.Equal(12, (int)oIni.GetInt("First", "Count", 0));
				Assert.True((bool)oIni.GetLogic("Second", "Flag", false));
				Assert.Equal("none", (string)oIni.GetString("Third", "Name", "none"));

				oIni.WriteString("First", "Added", "x y");
				oIni.WriteLogic("Third", "On", true);
				oIni.WriteString("second", "flag", "0");
				oIni.DeleteEntry("First", "Count");
				// Added lands after First's last entry and before its blank line, Third is
				// appended at the end, flag keeps the case it was written with, and Count is
				// removed.
				Assert.Equal(new[] { "; kept", "[First]", "Name = \"  quoted  \"", "Added=x y", "", "[Second]", "flag=0", "[Third]", "On=1" }, File.ReadAllLines(cFile));
				__Array aSection = (__Array)oIni.GetSection("First");
				Assert.Equal(2, aSection.Length);
				Assert.Equal("x y", (string)((__Array)aSection[1])[1]);
				oIni.DeleteSection("First");
				Assert.Equal(new[] { "Second", "Third" }, Names(oIni));
			}
			finally
			{
				File.Delete(cFile);
			}
		}

		private static __Array Row(string cName, int nSize, string cAttr)
		{
			// A listing row: name, size, today's date, a fixed time and the attribute text.
			return new __Array(new __Usual[] { cName, nSize, RT.Today(), "12:00:00", cAttr });
		}

		[Fact]
		public void GetDirBracketsFoldersAndAddsTheParent()
		{
			using (Driver d = new Driver())
			{
				// "." is dropped and ".." becomes [..]. The folder sub gets brackets and <Dir> as
				// its size, and the file whose own name has brackets keeps it unchanged with its
				// size of 5.
				__Array aDir = (__Array)d.oWin.__GetDir(new __Array(new __Usual[] { Row(".", 0, "D"), Row("..", 0, "D"), Row("sub", 0, "D"), Row("[x].txt", 5, "A") }));
				Assert.Equal(new[] { "[..]", "[sub]", "[x].txt" }, Enumerable.Range(0, aDir.Length).Select(i => (string)((__Array)aDir[i])[0]));
				Assert.Equal("<Dir>", (string)((__Array)aDir[1])[1]);
				Assert.Equal(5, (int)((__Array)aDir[2])[1]);
				// without a parent entry one is added at the end
				aDir = (__Array)d.oWin.__GetDir(new __Array(new __Usual[] { Row("a.txt", 1, "") }));
				Assert.Equal(new[] { "a.txt", "[..]" }, Enumerable.Range(0, aDir.Length).Select(i => (string)((__Array)aDir[i])[0]));
			}
		}
	}
}
