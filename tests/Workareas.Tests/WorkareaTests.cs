/*
 * Exercises the DBFNTX driver on throwaway tables in a per-test temp folder: creating, filling and
 * reopening tables, moving through records, deleting, packing and zapping, codeblock scans and
 * filters, several aliased areas, structure copies, appending from delimited text, stored field
 * formats and record and file locks in shared mode. Work areas, the selected area and the Deleted
 * and Ansi settings are process-wide, so the constructor and Dispose reset them. Table, Open and
 * the small properties act on whichever area is current, so each assertion depends on the last
 * select.
 */
using System;
using System.IO;
using System.Text;
using Vulcan;
using Vulcan.RDD;
using Vulcan.Runtime;
using Xunit;
using F = QuasaTecFuncs.Functions;

// Work areas are process-wide state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Workareas.Tests
{
	/// <summary>
	/// Lets a lambda serve as a codeblock: the parameterless form ignores the arguments, and the
	/// other gets them as Eval passes them.
	/// </summary>
	sealed class Block : Codeblock
	{
		readonly Func<__Usual[], __Usual> f;
		public Block(Func<__Usual> f) { this.f = args => f(); }
		public Block(Func<__Usual[], __Usual> f) { this.f = f; }
		public override __Usual Eval(params __Usual[] args) { return f(args); }
	}

	public class WorkareaTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "wa" + Guid.NewGuid().ToString("N"));
		static readonly __Usual NIL = __Usual._NIL;

		public WorkareaTests()
		{
			Directory.CreateDirectory(dir);
			// Each test starts from area 1 with deleted records shown, whatever the test before it
			// left.
			State.Deleted = false;
			State.CurrentWorkarea = 1;
		}

		public void Dispose()
		{
			// Closes every area before the folder goes, then restores the two settings that tests
			// change through SetDeleted and SetAnsi.
			F.VODBCloseAll();
			State.Deleted = false;
			State.Ansi = true;
			Directory.Delete(dir, true);
		}

		string P(string name) { return Path.Combine(dir, name); }
		static __Array Row(string n, string t, int l, int d) { return new __Array((__Usual)n, t, l, d); }
		static __Array People()
		{
			return new __Array((__Usual)Row("NAME", "C", 10, 0), Row("AGE", "N", 3, 0), Row("PRICE", "N", 8, 2),
				Row("BORN", "D", 8, 0), Row("OK", "L", 1, 0), Row("NOTE", "M", 10, 0));
		}
		void Open(string name, string alias = "", bool shared = false)
		{
			Assert.True(F.VODBUseArea(true, "DBFNTX", P(name), alias, shared, false));
		}
		/// <summary>Creates and opens a people table with n records: NAME Pi, AGE i.</summary>
		void Table(string name, int n)
		{
			Assert.True(F.DBCreate(P(name), People()));
			Open(name);
			for (int i = 1; i <= n; i++)
			{
				Assert.True(F.DBAppend());
				F.FieldPut(1, "P" + i);
				F.FieldPut(2, i);
			}
		}
		static RDDBase Area { get { return RDDBase.CurrentWorkarea; } }
		static uint RecNo { get { return (uint)F.DBRecordInfo(4); } }
		static bool Eof { get { return (bool)F.DBInfo(27); } }
		static uint RecCount { get { uint n = 0; Area.Reccount(ref n); return n; } }
		static string Name { get { return ((string)F.FieldGet(1)).Trim(); } }
		static bool Lock(uint method, object rec)
		{
			DBLOCKINFO li = new DBLOCKINFO { uiMethod = method, itmRecID = rec };
			// The call itself must succeed even when the lock is refused; whether the lock was
			// granted comes back in fResult.
			Assert.True(Area.Lock(ref li));
			return li.fResult;
		}

		[Fact]
		public void CreateAppendCloseAndReopen()
		{
			Assert.True(F.DBCreate(P("people"), People()));
			Assert.True(File.Exists(P("people.DBF")) && File.Exists(P("people.DBT")));
			Open("people");
			F.DBAppend();
			F.FieldPut(1, "Ann");
			F.FieldPut(2, 42);
			F.FieldPut(3, 12.5);
			F.FieldPut(4, new __VODate(1980, 2, 29));
			F.FieldPut(5, true);
			F.FieldPut(6, "a note\r\nof two lines");
			F.DBAppend();
			F.FieldPut(1, "Bob");
			Assert.True(F.VODBCloseArea());
			Assert.False(F.Used());

			Open("people");
			Assert.Equal(2u, RecCount);
			// Character fields read back padded to their width of 10.
			Assert.Equal("Ann       ", (string)F.FieldGet(1));
			Assert.Equal(42, (int)F.FieldGet(2));
			Assert.Equal(12.5, (double)F.FieldGet(3));
			Assert.Equal(new DateTime(1980, 2, 29), ((__VODate)F.FieldGet(4)).ToDateTime());
			Assert.True((bool)F.FieldGet(5));
			Assert.Equal("a note\r\nof two lines", (string)F.FieldGet(6));
			F.VODBGoTo(2);
			Assert.Equal("Bob", Name);
			Assert.Equal("", (string)F.FieldGet(6));
			Assert.True(((__VODate)F.FieldGet(4)).IsEmpty);
			Assert.False((bool)F.FieldGet(5));

			// With lJustOpen DBCreate opens the table as it is.
			F.VODBCloseArea();
			Assert.True(F.DBCreate(P("people"), People(), "DBFNTX", true, "AGAIN", NIL, true));
			Assert.Equal(2u, RecCount);
		}

		[Fact]
		public void Navigate()
		{
			Table("t", 5);
			Assert.True(Area.GoTop());
			Assert.Equal(1u, RecNo);
			Assert.False(F.VODBBof() || Eof);
			Assert.True(F.DBGoBottom());
			Assert.Equal("P5", Name);
			Area.Skip(-2);
			Assert.Equal(3u, RecNo);
			Assert.True(F.VODBGoTo(4));
			Assert.Equal("P4", Name);
			Area.Skip(1);
			Assert.Equal("P5", Name);
			Assert.False(Eof);
		}

		[Fact]
		public void SkipPastTheEnds()
		{
			Table("t", 3);
			F.VODBGoTo(3);
			// Past the last record the position is RecCount + 1 = 4 with blank fields; a further
			// skip stays there and a skip back clears Eof.
			Area.Skip(1);
			Assert.True(Eof);
			Assert.Equal(4u, RecNo);
			Assert.Equal("", Name);
			Area.Skip(1);
			Assert.Equal(4u, RecNo);
			Area.Skip(-1);
			Assert.False(Eof);
			Assert.Equal(3u, RecNo);
			Area.GoTop();
			Area.Skip(-1);
			Assert.True(F.VODBBof());
			Assert.Equal(1u, RecNo);
			F.VODBGoTo(0);
			Assert.True(Eof);

			Table("empty", 0);
			Area.GoTop();
			Assert.True(F.VODBBof() && Eof);
			F.DBGoBottom();
			Assert.True(F.VODBBof() && Eof);
			Assert.Equal(1u, RecNo);
		}

		[Fact]
		public void DeleteAndRecall()
		{
			Table("t", 3);
			F.VODBGoTo(2);
			Assert.True(F.VODBDelete());
			Assert.True(F.VODBDeleted());
			F.VODBCloseArea();
			Open("t");
			Assert.False(F.VODBDeleted());
			// After reopening, the area is on record 1, which is not deleted, while
			// DBRecordInfo(1, 2) already reports true for the deleted record 2.
			Assert.True((bool)F.DBRecordInfo(1, 2));
			F.VODBGoTo(2);
			Assert.True(F.VODBDeleted());
			Assert.True(Area.Recall());
			Area.Skip(0);
			Assert.False(F.VODBDeleted());
			Assert.False((bool)F.DBRecordInfo(1, 2));
		}

		[Fact]
		public void PackAndZap()
		{
			Table("t", 4);
			F.VODBGoTo(1);
			F.VODBDelete();
			F.VODBGoTo(3);
			F.VODBDelete();
			Assert.True(F.VODBPack());
			Assert.Equal(2u, RecCount);
			// Records 1 and 3 are gone; the area lands on the first survivor, P2, and P4 follows.
			Assert.Equal("P2", Name);
			Area.Skip(1);
			Assert.Equal("P4", Name);
			Area.Skip(1);
			Assert.True(Eof);
			F.VODBCommitAll();
			// The header is 32 bytes plus 32 per field for 6 fields plus a terminator, 225 in all;
			// a record is the delete flag plus 10+3+8+8+1+10, 41 bytes. Two records and the
			// end-of-file byte give 225 + 82 + 1 = 308.
			long header = 32 + 32 * 6 + 1, record = 1 + 10 + 3 + 8 + 8 + 1 + 10;
			Assert.Equal(header + 2 * record + 1, new FileInfo(P("t.DBF")).Length);

			Assert.True(F.VODBZap());
			Assert.Equal(0u, RecCount);
			Assert.True(Eof && F.VODBBof());
			F.VODBCloseArea();
			// Zap leaves only the header and the end byte: 226.
			Assert.Equal(header + 1, new FileInfo(P("t.DBF")).Length);
		}

		[Fact]
		public void EvalAndLocateWithCodeblocks()
		{
			Table("t", 5);
			int sum = 0, count = 0;
			Assert.True(F.VODBEval(new Block(() => sum += (int)F.FieldGet(2)), NIL, NIL, NIL, NIL, false));
			// AGEs 1 to 5 sum to 15; only 3, 4 and 5 pass the AGE > 2 condition.
			Assert.Equal(15, sum);
			F.VODBEval(new Block(() => ++count), new Block(() => (int)F.FieldGet(2) > 2), NIL, NIL, NIL, false);
			Assert.Equal(3, count);

			Assert.True(F.VODBLocate(new Block(() => Name == "P4"), NIL, 0, NIL, false));
			Assert.Equal(4u, RecNo);
			Assert.True((bool)F.DBInfo(29));
			// A search with no match ends at Eof, and DBInfo(29) turns false.
			F.VODBLocate(new Block(() => Name == "P9"), NIL, 0, NIL, false);
			Assert.True(Eof);
			Assert.False((bool)F.DBInfo(29));
		}

		[Fact]
		public void Filter()
		{
			Table("t", 5);
			Area.SetFilter(new DBFILTERINFO { itmCobExpr = new Block(() => (int)F.FieldGet(2) % 2 == 0), abFilterText = "AGE % 2 = 0" });
			Assert.Equal("AGE % 2 = 0", (string)F.DBInfo(28));
			Area.GoTop();
			Assert.Equal(2u, RecNo);
			Area.Skip(1);
			Assert.Equal(4u, RecNo);
			Area.Skip(1);
			Assert.True(Eof);
			F.DBGoBottom();
			Assert.Equal(4u, RecNo);
			Area.Skip(-1);
			Area.Skip(-1);
			// Skipping back from 2 sets Bof and stays on 2, the first record the filter shows.
			Assert.True(F.VODBBof());
			Assert.Equal(2u, RecNo);

			Area.SetFilter(new DBFILTERINFO { itmCobExpr = new Block(() => false) });
			Area.GoTop();
			Assert.True(F.VODBBof() && Eof);
			F.DBGoBottom();
			Assert.True(F.VODBBof() && Eof);
			// With nothing visible, both ends give Bof and Eof at RecCount + 1 = 6.
			Assert.Equal(6u, RecNo);
		}

		[Fact]
		public void TwoAreasBySelectAndAlias()
		{
			Table("a", 1);
			F.VODBCloseArea();
			Table("b", 0);
			F.VODBCloseArea();
			Open("a", "First");
			uint n1 = F.VODBGetSelect();
			Open("b", "SECOND");
			uint n2 = F.VODBGetSelect();
			Assert.NotEqual(n1, n2);
			// Aliases are upper-cased and found regardless of case; Select() with no name gives
			// the current area.
			Assert.Equal(n1, F.Select("first"));
			Assert.Equal(n2, F.Select());
			Assert.Equal("SECOND", F.Alias0Sym().ToString());
			Assert.Equal("FIRST", F.VODBAliasSym(n1).ToString());
			Assert.Equal("SECOND", F.VODBAliasSym(0).ToString());
			// VODBSymSelect returns the area and also selects it, as the next read of P1 shows; an
			// unknown alias gives 0 and leaves n1 current.
			Assert.Equal(n1, F.VODBSymSelect(new __Symbol("FIRST")));
			Assert.Equal("P1", Name);
			Assert.Equal(0u, F.VODBSymSelect(new __Symbol("NONE")));
			Assert.Equal(n1, F.VODBGetSelect());

			F.VODBSetSelect((int)n2);
			F.DBAppend();
			F.VODBSetSelect((int)n1);
			// Writes into SECOND's current record without changing the selected area.
			F.FieldPutAlias(new __Symbol("SECOND"), new __Symbol("NAME"), "via alias");
			Assert.Equal(n1, F.VODBGetSelect());
			Assert.Equal("P1", Name);
			Error e = Assert.Throws<Error>(() => F.FieldPutAlias(new __Symbol("NONE"), new __Symbol("NAME"), "x"));
			// An unknown alias raises an error whose first argument is that alias.
			Assert.Equal("NONE", e.Args.__GetElement(0).ToString());
			F.VODBSetSelect((int)n2);
			Assert.Equal("via alias", Name);

			Assert.True(F.VODBCloseAll());
			Assert.False(F.Used());
			Assert.Equal(0u, F.Select("first"));
		}

		[Fact]
		public void StructFCountAndFieldPos()
		{
			__Array aStruct = People();
			// A character width above 255 is added to check that it survives creation, the
			// structure array and a full-width write.
			aStruct.Add((__Usual)Row("LONGTEXT", "C", 300, 0));
			Assert.True(F.DBCreate(P("t"), aStruct));
			Open("t");
			__Array s = F.DBStruct();
			Assert.Equal(7, s.Length);
			string[] expected = { "NAME C 10 0", "AGE N 3 0", "PRICE N 8 2", "BORN D 8 0", "OK L 1 0", "NOTE M 10 0", "LONGTEXT C 300 0" };
			for (int i = 0; i < 7; i++)
				Assert.Equal(expected[i], String.Join(" ", s.__GetElement(i, 0), s.__GetElement(i, 1), s.__GetElement(i, 2), s.__GetElement(i, 3)));
			Assert.Equal(7u, F.FCount());
			Assert.Equal(3u, F.FieldPos("price"));
			Assert.Equal(4u, F.FieldPosSym(new __Symbol("BORN")));
			Assert.Equal(0u, F.FieldPos("nothing"));
			F.DBAppend();
			F.FieldPut(7, new string('x', 300));
			Assert.Equal(300, ((string)F.FieldGet(7)).Length);
		}

		[Fact]
		public void TransCopiesRecordsWithMemos()
		{
			Table("src", 4);
			F.VODBGoTo(3);
			F.FieldPut(6, "memo of three");
			uint nSrc = F.VODBGetSelect();
			Table("dst", 0);
			uint nDst = F.VODBGetSelect();
			F.VODBSetSelect((int)nSrc);
			// Called from the source area, so records 3 and 4, whose AGE is over 2, go to the
			// destination with the memo of record 3.
			Assert.True(F.DBTrans(nDst, F.DBStruct(), new Block(() => (int)F.FieldGet(2) > 2), NIL, NIL, NIL, NIL));
			F.VODBSetSelect((int)nDst);
			Assert.Equal(2u, RecCount);
			Area.GoTop();
			Assert.Equal("P3", Name);
			Assert.Equal("memo of three", (string)F.FieldGet(6));
		}

		[Theory]
		[InlineData(null, true)]
		[InlineData("'", false)]
		public void AppendFromDelimitedText(string delim, bool fieldList)
		{
			// With a field list the fields are copied one by one, without one the whole record.
			string d = delim ?? "\"", price = fieldList ? "" : ",12.5";
			// With no delimiter argument, the file uses the default double quote. With a field
			// list the file has no PRICE column and PRICE stays 0; otherwise 12.5 is read into it.
			File.WriteAllText(P("lines.txt"), d + "Ann" + d + ",42" + price + ",19800229,T\r\n" + d + "Bob, Jr." + d + ",61" + price + ",20010101,F\r\n"
				+ d + "Cy" + d + ",7" + price + ",,T\r\n" + d + "Dee" + d + ",55" + price + ",19991231,T\r\n");
			Assert.True(F.DBCreate(P("t"), new __Array((__Usual)Row("NAME", "C", 10, 0), Row("AGE", "N", 3, 0), Row("PRICE", "N", 8, 2), Row("BORN", "D", 8, 0), Row("OK", "L", 1, 0))));
			Open("t");
			uint nArea = F.VODBGetSelect();
			__Usual fields = fieldList ? (__Usual)new __Array((__Usual)"NAME", "AGE", "BORN", "OK") : NIL;
			// The condition keeps the rows with AGE over 50, Bob at 61 and Dee at 55; Ann at 42
			// and Cy at 7 are skipped.
			Assert.True(F.DBAppDelim(P("lines.txt"), delim == null ? NIL : (__Usual)delim, fields, new Block(() => (int)F.FieldGet(2) > 50)));
			Assert.Equal(nArea, F.VODBGetSelect());
			// The current area is unchanged and no further area is left open.
			Assert.Null(RDDBase.GetArea(nArea + 1));
			Assert.Equal(2u, RecCount);
			Area.GoTop();
			Assert.Equal("Bob, Jr.", Name);
			Assert.Equal(61, (int)F.FieldGet(2));
			Assert.Equal(fieldList ? 0 : 12.5, (double)F.FieldGet(3));
			Assert.Equal(new DateTime(2001, 1, 1), ((__VODate)F.FieldGet(4)).ToDateTime());
			Assert.False((bool)F.FieldGet(5));
			Area.Skip(1);
			Assert.Equal("Dee", Name);
			Assert.Equal(55, (int)F.FieldGet(2));
			Assert.Equal(new DateTime(1999, 12, 31), ((__VODate)F.FieldGet(4)).ToDateTime());
			Assert.True((bool)F.FieldGet(5));
		}

		[Fact]
		public void AppendFromDelimitedTextErrors()
		{
			Table("t", 1);
			uint nArea = F.VODBGetSelect();
			__Usual kept = NIL;
			// Routes errors to a block that stores its first argument, so DBAppDelim returns false
			// instead of raising; the old block is put back in finally.
			Codeblock old = F.ErrorBlock(new Block(args => kept = args[0]));
			try
			{
				Assert.False(F.DBAppDelim(""));
				Error e = (Error)__Usual.ToObject(kept);
				Assert.Equal("DBAPPDELIM", e.FuncSym.ToString());
				Assert.Equal(new uint[] { 1, 7, 1 }, new[] { e.GenCode, e.SubCode, e.ArgNum });
				Assert.Equal(nArea, F.VODBGetSelect());
				// Nothing was created: the folder still holds only t.DBF and t.DBT.
				Assert.Equal(2, Directory.GetFiles(dir).Length);

				// A text file that is not there stops the driver's open.
				Assert.False(F.DBAppDelim(P("missing.txt")));
				e = (Error)__Usual.ToObject(kept);
				Assert.Equal("DBAPPDELIM", e.FuncSym.ToString());
				Assert.Equal(new uint[] { 21, 1001 }, new[] { e.GenCode, e.SubCode });
			}
			finally
			{
				F.ErrorBlock(old);
			}
		}

		[Fact]
		public void CopyStructureExtendedAndCreateFromIt()
		{
			__Array aStruct = People();
			aStruct.Add((__Usual)Row("LONGTEXT", "C", 300, 0));
			Assert.True(F.DBCreate(P("src"), aStruct));
			Open("src");
			uint nSrc = F.VODBGetSelect();
			Assert.True(F.DBCopyXStruct(P("xstru")));
			Assert.Equal(nSrc, F.VODBGetSelect());
			Assert.True(F._DBCreate(P("copy"), P("xstru")));
			Assert.Equal("COPY", F.Alias0Sym().ToString());
			__Array s = F.DBStruct();
			Assert.Equal(7, s.Length);
			Assert.Equal("LONGTEXT", (string)s.__GetElement(6, 0));
			Assert.Equal(300, (int)s.__GetElement(6, 2));
			Assert.Equal(2, (int)s.__GetElement(2, 3));
		}

		[Fact]
		public void SetDeletedHidesDeletedRecords()
		{
			Table("t", 4);
			F.VODBGoTo(1);
			F.VODBDelete();
			F.VODBGoTo(4);
			F.VODBDelete();
			F.SetDeleted(true);
			Area.GoTop();
			Assert.Equal("P2", Name);
			Area.Skip(1);
			Assert.Equal("P3", Name);
			Area.Skip(1);
			Assert.True(Eof);
			F.DBGoBottom();
			Assert.Equal("P3", Name);
			int count = 0;
			F.VODBEval(new Block(() => ++count), NIL, NIL, NIL, NIL, false);
			Assert.Equal(2, count);
			F.SetDeleted(false);
			Area.GoTop();
			Assert.Equal("P1", Name);
		}

		[Fact]
		public void NumericAndDateFieldFormats()
		{
			F.SetAnsi(false);
			// With Ansi off, the new table stores text in the OEM code page, which the byte checks
			// below confirm.
			Assert.True(F.DBCreate(P("t"), new __Array((__Usual)Row("AMT", "N", 6, 2), Row("QTY", "N", 3, 0), Row("DAY", "D", 8, 0), Row("BIG", "N", 12, 0), Row("TXT", "C", 5, 0))));
			Open("t");
			F.DBAppend();
			F.FieldPut(1, 3.14159);
			F.FieldPut(2, -12);
			F.FieldPut(3, new __VODate(2024, 2, 29));
			F.FieldPut(4, 123456789012L);
			F.FieldPut(5, "abcd\u00e9fgh");
			F.VODBCloseArea();
			byte[] file = File.ReadAllBytes(P("t.DBF"));
			// Bytes 8 and 9 of a DBF hold the header length, and each record starts with its
			// one-byte delete flag, so the fields begin at header + 1.
			int header = BitConverter.ToUInt16(file, 8);
			// AMT, 6 wide with 2 decimals, gives "  3.14"; then come QTY "-12", DAY "20240229",
			// all 12 digits of BIG and TXT's first four letters. Its fifth, é, is the next byte
			// and fgh is cut off.
			Assert.Equal("  3.14-1220240229123456789012abcd", Encoding.ASCII.GetString(file, header + 1, 33));
			Assert.Equal(0x82, file[header + 34]);	// the OEM code page 437
			Assert.Equal(0x1A, file[header + 35]);
			F.SetAnsi(true);
			Open("t");
			Assert.False((bool)F.DBInfo(25));
			// Reopened with Ansi on, the table keeps its OEM setting and é reads back correctly.
			Assert.Equal("abcd\u00e9", (string)F.FieldGet(5));
			__Usual amt = F.FieldGet(1);
			Assert.Equal(UsualType.FLOAT, amt.UsualType);
			Assert.Equal(6, ((__VOFloat)amt).Digits);
			Assert.Equal(2, ((__VOFloat)amt).Decimals);
			Assert.Equal(UsualType.LONG, F.FieldGet(2).UsualType);
			Assert.Equal(123456789012.0, (double)F.FieldGet(4));
			Assert.Equal(new DateTime(2024, 2, 29), ((__VODate)F.FieldGet(3)).ToDateTime());

			// 1000 does not fit QTY's 3 digits; a string put into a number or date field is
			// refused with another code.
			Assert.Equal(34u, Assert.Throws<Error>(() => F.FieldPut(2, 1000)).GenCode);
			Assert.Equal(33u, Assert.Throws<Error>(() => F.FieldPut(1, "1")).GenCode);
			Assert.Equal(33u, Assert.Throws<Error>(() => F.FieldPut(3, "20240229")).GenCode);
			F.FieldPut(3, __VODate.NullDate());
			Assert.True(((__VODate)F.FieldGet(3)).IsEmpty);
		}

		[Fact]
		public void Locking()
		{
			Table("t", 3);
			F.VODBCloseArea();
			Open("t", "A1", true);
			uint n1 = F.VODBGetSelect();
			Open("t", "A2", true);
			uint n2 = F.VODBGetSelect();

			F.VODBSetSelect((int)n1);
			// Two shared areas on the same file: A1 holds record 1, so A2 is refused record 1 but
			// gets record 2.
			Assert.True(Lock(DBF.DBLM_MULTIPLE, 1u));
			Assert.True((bool)F.DBRecordInfo(2, 1));
			Assert.Equal(1, (int)F.DBInfo(31));
			F.VODBSetSelect((int)n2);
			Assert.False(Lock(DBF.DBLM_MULTIPLE, 1u));
			Assert.True(Lock(DBF.DBLM_MULTIPLE, 2u));
			F.VODBGoTo(3);
			// Writing in a shared area needs the record's lock: A2 may write record 2 but not
			// record 3.
			Assert.Equal(38u, Assert.Throws<Error>(() => F.FieldPut(1, "x")).GenCode);
			F.VODBGoTo(2);
			F.FieldPut(1, "two");
			Assert.True(F.VODBUnlock(NIL));
			// VODBUnlock(NIL) drops all of A2's locks, yet its file lock fails while A1 still
			// holds record 1.
			Assert.False(Lock(DBF.DBLM_FILE, null));

			F.VODBSetSelect((int)n1);
			F.VODBGoTo(2);
			Assert.Equal("two", Name);
			Assert.True(F.VODBUnlock(1));
			Assert.False((bool)F.DBRecordInfo(2, 1));
			F.VODBSetSelect((int)n2);
			Assert.True(Lock(DBF.DBLM_FILE, null));
			F.VODBSetSelect((int)n1);
			Assert.False(Lock(DBF.DBLM_EXCLUSIVE, 1u));
			// With A2 holding the file lock, A1 can neither lock exclusively, append nor pack,
			// while A2 appends record 4.
			Assert.Throws<Error>(() => F.DBAppend());
			Assert.False(F.VODBPack());
			F.VODBSetSelect((int)n2);
			Assert.True(F.DBAppend());
			Assert.Equal(4u, RecNo);

			F.VODBCloseAll();
			Open("t");
			Assert.Equal(4u, RecCount);
			// The exclusive open of t makes a second, shared open fail and sets NetErr.
			Assert.False(F.VODBUseArea(true, "DBFNTX", P("t"), "AGAIN", true, false));
			Assert.True(F.NetErr());
		}
	}
}
