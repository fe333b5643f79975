/*
 * Covers a spread of runtime functions: strings, number formatting, dates, arrays with code
 * blocks, symbols, late binding, memory and PSZ strings, the error block, console output and a few
 * others. GreaterBlock and KeepBlock are hand-written Codeblock subclasses passed where the
 * runtime takes a block, and Customer is the target of the late-bound calls. Tests that change
 * global settings (decimals, separators, date settings, the error block, Console.Out) save them
 * first and restore them in finally blocks.
 */
using System;
using System.IO;
using Vulcan;
using Vulcan.Runtime;
using Xunit;
using F = QuasaTecFuncs.Functions;

namespace Runtime.Tests
{
    /// <summary>A block of the test: {|a, b| a > b}.</summary>
    internal sealed class GreaterBlock : Codeblock
    {
        /// <summary>
        /// base(2) declares two parameters. Eval returns whether the first argument is greater than
        /// the second, which makes ASort sort in descending order.
        /// </summary>
        public GreaterBlock() : base(2) { }
        public override __Usual Eval(params __Usual[] a) { return a[0] > a[1]; }
    }

    /// <summary>A block that keeps the value it was called with.</summary>
    internal sealed class KeepBlock : Codeblock
    {
        public __Usual Kept;
        public KeepBlock() : base(1) { }
        /// <summary>
        /// Remembers its first argument, or NIL when called with none, and always returns true, so
        /// AScan stops at the first element it sees.
        /// </summary>
        public override __Usual Eval(params __Usual[] a) { Kept = a.Length > 0 ? a[0] : __Usual._NIL; return true; }
    }

    /// <summary>
    /// Name is a public field, Age a property and Greet a method, so the late-bound calls cover one
    /// member of each kind.
    /// </summary>
    public class Customer
    {
        public string Name = "Jane";
        public int Age { get; set; }
        public string Greet(string cWhom) { return "Hello " + cWhom + " from " + Name; }
    }

    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, and that matters here because
    /// these tests change global runtime settings.
    /// </summary>
    [Collection("Runtime state")]
    public class FunctionsTests
    {
        [Fact]
        public void Strings()
        {
            Assert.Equal("ab", F.AllTrim("  ab  "));
            // Trim removes trailing blanks only, and LTrim removes leading ones only.
            Assert.Equal("  ab", F.Trim("  ab  "));
            Assert.Equal("ab  ", F.LTrim("  ab  "));
            Assert.Equal("ABC", F.Upper("abc"));
            Assert.Equal("ab", F.Left("abc", 2));
            Assert.Equal("bc", F.Right("abc", 2));
            Assert.Equal("cde", F.SubStr2("abcde", 3));
            Assert.Equal("bc", F.SubStr3("abcde", 2, 2));
            // A negative start counts from the end, so -2 starts at "d".
            Assert.Equal("de", F.SubStr("abcde", -2));
            Assert.True(F.InStr("cd", "abcde"));
            Assert.Equal("xyxyxy", F.Replicate("xy", 3));
            Assert.Equal("a-b-c", F.StrTran("a b c", " ", "-"));
            Assert.Equal("a b-c", F.StrTran("a b c", " ", "-", 2));
            Assert.Equal("Hello World", F.Proper("hELLO wORLD"));
            // Positions are 1-based: the last "a" in "abca" is at 4, and 0 means not found.
            Assert.Equal(4u, F.RAt2("a", "abca"));
            Assert.Equal(2u, F.Occurs("ab", "abxab"));
            // AtLine gives the 1-based number of the line that holds the text, with lines split at
            // CR LF; RAtLine gives the last such line.
            Assert.Equal(2u, F.AtLine("x", "ab\r\ncx"));
            Assert.Equal(0u, F.AtLine("z", "ab\r\ncx"));
            Assert.Equal(2u, F.RAtLine("b", "ab\r\nb"));
            // A bad format directive yields an error marker, followed by " | " and the argument.
            Assert.Equal("<error in format string: '%V0$s'> | a", F.VO_Sprintf("%V0$s", "a"));
        }

        [Fact]
        public void NumbersFormat()
        {
            // SetDecimal returns the previous setting so that the finally block can restore it.
            uint nOldDec = F.SetDecimal(2);
            try
            {
                // Without a width, an integer is right-aligned in 10 characters. Str(3.6, 4)
                // rounds to no decimals, and a number too wide for its width becomes stars.
                Assert.Equal("        42", F.Str(42));
                Assert.Equal("  3.14", F.Str(3.14159, 6, 2));
                Assert.Equal("   4", F.Str(3.6, 4));
                Assert.Equal("**", F.Str(1234, 2));
                Assert.Equal("00042", F.StrZero(42, 5));
                // The sign takes the first position and zeros fill the rest.
                Assert.Equal("-0042", F.StrZero(-42, 5));
                Assert.Equal("42", F.NTrim(42));
                Assert.Equal("1,234.50", F.AllTrim(F.Transform(1234.5, "9,999.99")));
                // @R inserts the template's literal '-' without using up input, and ! upper-cases.
                // Without @R the '-' takes the place of "1", so "abc12" gives ABC, -, 2 and a
                // blank for the last 9.
                Assert.Equal("ABC-12", F.Transform("abc12", "@R! XXX-99"));
                Assert.Equal("ABC-2 ", F.Transform("abc12", "@! XXX-99"));
                Assert.Equal("Y", F.Transform(true, "@Y"));
                // Halves round away from zero, so 2.345 becomes 2.35 and -2.5 becomes -3.
                Assert.Equal(2.35, (double)F.Round(2.345, 2));
                Assert.Equal(-3.0, (double)F.Round(-2.5, 0));
                Assert.Equal(1, (int)F.Min(1, 2));
                // The low byte becomes the first character.
                Assert.Equal("ABCD", F.L2Bin(0x44434241));
                // Leading blanks are skipped and a 0x prefix is read as hex, so 1F gives 31.
                Assert.Equal(31, (int)F.Val(" 0x1F"));
                // Changing the decimal separator changes only the output character; the finally
                // block sets '.' back.
                F.SetDecimalSep(',');
                Assert.Equal("  3,14", F.Str(3.14159, 6, 2));
            }
            finally
            {
                F.SetDecimalSep('.');
                F.SetDecimal(nOldDec);
            }
        }

        [Fact]
        public void DatesByFormatCenturyAndEpoch()
        {
            // Four global date settings are saved here and restored in the finally block.
            string cOld = F.GetDateFormat();
            bool lCentury = F.SetCentury();
            uint nEpoch = F.SetEpoch();
            uint nCountry = F.SetDateCountry();
            try
            {
                F.SetDateFormat("dd.mm.yyyy");
                __VODate d = new __VODate(2024, 3, 5);
                Assert.Equal("05.03.2024", F.DToC(d));
                // CToD accepts days and months without leading zeros.
                Assert.Equal(d, F.CToD("5.3.2024"));
                Assert.Equal(d, F.SToD("20240305"));
                Assert.Equal("20240305", F.DToS(d));
                F.SetCentury(false);
                Assert.False(F.SetCentury());
                Assert.Equal("05.03.24", F.DToC(d));
                F.SetDateCountry(5);
                // SetDateCountry returns the previous value. Passing 0 leaves 5 in place, as the
                // next call shows, and the explicit dd.mm format stays in use.
                Assert.Equal(5u, F.SetDateCountry(0));
                Assert.Equal(5u, F.SetDateCountry());
                Assert.Equal("05.03.24", F.DToC(d));
                F.SetEpoch(1950);
                // With epoch 1950, the two-digit years 50 to 99 map to 19xx and 00 to 49 to 20xx,
                // so 49 becomes 2049 and 50 becomes 1950.
                Assert.Equal(2049, F.CToD("01.01.49").Year);
                Assert.Equal(1950, F.CToD("01.01.50").Year);
                // An empty date shows as blanks with the separators kept, and an impossible date
                // such as 31 February gives a date whose year is 0.
                Assert.Equal("  .  .  ", F.DToC(__VODate.NullDate()));
                Assert.Equal(0, F.CToD("31.02.24").Year);
                Assert.Equal("01:02:03", F.ConTime(1, 2, 3));
                Assert.Equal(8, F.Time().Length);
            }
            finally
            {
                F.SetDateFormat(cOld);
                F.SetCentury(lCentury);
                F.SetEpoch(nEpoch);
                // Assigned directly, because SetDateCountry(0) was shown above to leave the value
                // unchanged.
                State.DateCountry = nCountry;
            }
        }

        [Fact]
        public void ArraysWithCodeblocks()
        {
            __Array a = new __Array((__Usual)3, (__Usual)1, (__Usual)2);
            // With GreaterBlock over elements 1 to 3 the order becomes 3, 2, 1, whereas ASort
            // without a block sorts ascending.
            F.ASort(a, 1, 3, new GreaterBlock());
            Assert.Equal(3, (int)a.__GetElement(0));
            Assert.Equal(1, (int)a.__GetElement(2));
            F.ASort(a);
            Assert.Equal(1, (int)a.__GetElement(0));
            // AScan returns 1-based positions and 0 when nothing matches. With a block and start 2
            // it returns 2, because KeepBlock matches the first element it is given.
            Assert.Equal(3u, F.AScan(a, 3));
            Assert.Equal(2u, F.AScan(a, new KeepBlock(), 2));
            Assert.Equal(0u, F.AScan(a, 9));
            __Array nested = new __Array((__Usual)new __Array((__Usual)1));
            // AClone copies nested arrays too, so changing the copy's inner array leaves the
            // original's value at 1.
            __Array copy = F.AClone(nested);
            ((__Array)copy.__GetElement(0)).__SetElement(5, 0);
            Assert.Equal(1, (int)((__Array)nested.__GetElement(0)).__GetElement(0));
            // ADel removes the first element, shifts the rest left and fills the last slot with
            // NIL, so the length stays 3.
            F.ADel(a, 1);
            Assert.Equal(3u, F.ALen(a));
            Assert.True(a.__GetElement(2).IsNil);
            KeepBlock keep = new KeepBlock();
            F.Eval(keep, "x");
            Assert.Equal("x", (string)keep.Kept);
            // ArrayNew(2, 3) makes 2 rows of 3, and ALen counts only the outer level.
            Assert.Equal(2u, F.ALen(F.ArrayNew(2, 3)));
        }

        [Fact]
        public void Symbols()
        {
            // Symbols are upper-cased, so "abc" and "Abc" give the same symbol, and a symbol's
            // ValType is "#".
            __Symbol s = F.String2Symbol("abc");
            Assert.Equal("ABC", F.Symbol2String(s));
            Assert.Equal(s, F.AsSymbol((__Usual)"Abc"));
            Assert.Equal("#", ((__Usual)s).ValType);
        }

        [Fact]
        public void LateBindingIgnoresCase()
        {
            // Member names resolve without regard to case for fields, properties and methods.
            // ClassName comes back in upper case, and an unknown name throws Error.
            Customer c = new Customer();
            Assert.Equal("Jane", (string)F.IVarGet(c, "NAME"));
            F.IVarPut(c, "age", 41);
            Assert.Equal(41, c.Age);
            Assert.Equal("Hello Joe from Jane", (string)F.Send(new __Usual(c), "GREET", "Joe"));
            Assert.True(F.IsMethod(c, "greet"));
            Assert.True(F.IsAccess(c, "AGE"));
            Assert.True(F.IsInstanceOf(c, "customer"));
            Assert.Equal("CUSTOMER", F.ClassName(c).ToString());
            Assert.Throws<Error>(() => F.IVarGet(c, "Nothing"));
        }

        [Fact]
        public unsafe void MemoryAndPszRoundTrips()
        {
            // PszLen 5 for "héllo" means one byte per character, é included; MemFree returns 0 on
            // success.
            __Psz p = F.String2Psz("héllo");
            Assert.Equal(5u, F.PszLen(p));
            Assert.Equal("héllo", F.Psz2String(p));
            Assert.Equal(0, F.MemFree((void*)p.Address));
            void* m = F.MemAlloc(8);
            F.MemSet(m, (byte)'x', 8);
            // Copies 2 characters over the start of the 'x'-filled block and leaves the other 6
            // unchanged.
            F.MemCopyString(m, "ab", 2);
            Assert.Equal("abxxxxxx", F.Mem2String(m, 8));
            Assert.Equal(0, F.MemFree(m));
        }

        [Fact]
        public void ErrorBlockReceivesTheRuntimeError()
        {
            KeepBlock keep = new KeepBlock();
            // ErrorBlock installs the new block and returns the old one, which the finally block
            // puts back.
            Codeblock old = F.ErrorBlock(keep);
            try
            {
                // With all areas closed, DBCopyXStruct raises a runtime error, which goes to
                // KeepBlock instead of propagating as an exception.
                F.VODBCloseAll();
                F.DBCopyXStruct(Path.Combine(Path.GetTempPath(), "never.dbf"));
            }
            finally
            {
                F.ErrorBlock(old);
            }
            // The block received the Error object, which names the failing function and carries
            // generic code 35.
            Error e = (Error)__Usual.ToObject(keep.Kept);
            Assert.Equal("DBCOPYXSTRUCT", e.FuncSym.ToString());
            Assert.Equal(35u, e.GenCode);
        }

        [Fact]
        public void ConsoleOutput()
        {
            TextWriter old = Console.Out;
            StringWriter sw = new StringWriter();
            Console.SetOut(sw);
            try
            {
                // QOut starts a new line and separates its arguments with a blank, while QQOut
                // appends without a new line.
                F.QOut("a", 1);
                F.QQOut("b");
            }
            finally
            {
                Console.SetOut(old);
            }
            Assert.Equal(Environment.NewLine + "a 1b", sw.ToString());
        }

        [Fact]
        public void MiscFunctions()
        {
            // For resource number 4711, LoadResString is expected to return the string given as
            // its first argument.
            Assert.Equal("fallback", F.LoadResString("fallback", 4711));
            Environment.SetEnvironmentVariable("RUNTIME_TEST_VAR", "v1");
            Assert.Equal("v1", F.GetEnv("RUNTIME_TEST_VAR"));
            // ProcName gives the calling method as CLASS:METHOD in upper case.
            Assert.Equal("FUNCTIONSTESTS:MISCFUNCTIONS", F.ProcName());
            Assert.Equal("T", F.SetLiteral(101));
        }
    }
}
