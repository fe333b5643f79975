/*
 * Checks the runtime's macro compiler: evaluating expression strings, compiling code blocks, the
 * Type check, filters on a DBF work area, xBase operator precedence, exact and inexact string
 * comparison, and the error numbers for bad syntax. Evaluate compiles and runs a string in one
 * step. MCompile returns a Codeblock, which MExec runs or, for a block literal, hands back as a
 * block value for Eval. Tests that change process-wide state (AppModule, SetExact, the current
 * work area) put it back in finally blocks.
 */
using System;
using Vulcan;
using Vulcan.RDD;
using Vulcan.Runtime;
using Xunit;
using F = QuasaTecFuncs.Functions;

namespace Macro.Tests
{
    public class MacroTests
    {
        [Fact]
        public void EvaluateCallsRuntimeAndModuleFunctions()
        {
            // SubStr('hello world', 7, 5) is "world", which upper turns into "WORLD"; Str(42, 3)
            // pads 42 to " 42".
            Assert.Equal("WORLD 42", (string)F.Evaluate("upper(SubStr('hello world', 7, 5)) + Str(42, 3)"));
            // Pointing AppModule at this assembly lets the macro compiler see the Functions class
            // below. The finally block sets it back to null so that other macros use the runtime's
            // Upper.
            State.AppModule = typeof(Functions).Module;
            try
            {
                // the module's Functions class first, then the runtime's
                Assert.Equal("[ab]", (string)F.Evaluate("Upper('ab')"));
                Assert.Equal(3, (int)F.Evaluate("Len('abc')"));
            }
            finally { State.AppModule = null; }
        }

        [Fact]
        public void MCompiledBlockTakesParametersThroughEval()
        {
            // A block with two parameters and a list of two expressions, whose value is the last
            // one: Eval(block, 5, 3) gives 5 - 3 = 2, not 53.
            Codeblock cb = F.MCompile("{|a, b| a * 10 + b, a - b }");
            Assert.Equal(2, cb.PCount());
            // MExec on a block literal returns the block itself rather than running it; a plain
            // expression such as "2 + 3" is run.
            __Usual block = F.MExec(cb);
            Assert.True(block.IsCodeBlock);
            Assert.Equal(2, (int)F.Eval(block, 5, 3));
            Assert.Equal(5, (int)F.MExec(F.MCompile("2 + 3")));
        }

        [Fact]
        public void TypeTellsValidFromInvalid()
        {
            Assert.Equal("C", F.Type("Upper('a')"));
            Assert.Equal("L", F.Type("1 = 1"));
            // UE marks a syntax error, while a well-formed name that cannot be resolved gives only
            // U.
            Assert.Equal("UE", F.Type("1 +"));
            Assert.Equal("U", F.Type("NOSUCHFIELD"));
        }

        [Fact]
        public void TextFilterSelectsRecordsOfATable()
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "macro" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            // The current work area number is global, so it is saved here and reset by the finally
            // block after the areas are closed.
            uint save = State.CurrentWorkarea;
            try
            {
                string file = System.IO.Path.Combine(dir, "people");
                // Two fields: NAME, character 10 wide, and AGE, numeric 3 wide with no decimals.
                Assert.True(F.DBCreate(file, new __Array((__Usual)new __Array((__Usual)"NAME", "C", 10, 0), new __Array((__Usual)"AGE", "N", 3, 0))));
                Assert.True(F.VODBUseArea(true, "DBFNTX", file, "PEOPLE", false, false));
                // The records in order are al 42, bo 50, Al 20 and cy 35.
                string[] names = { "al", "bo", "Al", "cy" };
                int[] ages = { 42, 50, 20, 35 };
                for (int i = 0; i < names.Length; i++)
                {
                    Assert.True(F.DBAppend());
                    F.FieldPut(1, names[i]);
                    F.FieldPut(2, ages[i]);
                }
                RDDBase area = RDDBase.CurrentWorkarea;
                // .AND. binds tighter than .OR., so (Upper(NAME) = 'AL' .AND. AGE > 30) .OR. AGE =
                // 35 keeps al 42 and cy 35. Al 20 fails on the age and bo 50 on the name.
                Assert.True(area.Compile("Upper(NAME) = 'AL' .AND. AGE > 30 .OR. AGE = 35"));
                // Compile leaves the compiled block in m_valResult, and the filter uses that block
                // as its expression.
                Assert.True(area.SetFilter(new DBFILTERINFO { itmCobExpr = (ICodeblock)area.m_valResult, abFilterText = "..." }));
                var seen = new System.Collections.Generic.List<int>();
                bool eof = false;
                // Eof reports the end through its ref argument, while its return value says
                // whether the call worked, so the loop checks both.
                for (area.GoTop(); area.Eof(ref eof) && !eof; area.Skip(1))
                    seen.Add((int)F.FieldGet(2));
                Assert.Equal(new[] { 42, 35 }, seen);
                area.GoTop();
                // After GoTop the first visible record is al 42, so the alias expression
                // People->AGE + 1 gives 43.
                Assert.Equal(43, (int)F.Evaluate("People->AGE + 1"));
                // A failed compile returns false and leaves the compiler's exception inside
                // State.ErrInfo, with the same 2003 that an unclosed parenthesis gives.
                Assert.False(area.Compile("AGE >"));
                Assert.Equal(2003, ((MacroCompilerException)State.ErrInfo.InnerExcept).ErrorNumber);
            }
            finally
            {
                F.VODBCloseAll();
                State.CurrentWorkarea = save;
                System.IO.Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void OperatorsFollowXBasePrecedence()
        {
            // ^ binds before * and /, which go left to right: 4 ^ 2 = 16, 3 * 16 = 48, 48 / 8 = 6
            // and 2 + 6 = 8, returned as a double.
            Assert.Equal(8.0, (double)F.Evaluate("2 + 3 * 4 ^ 2 / 8"));
            // Unary minus binds before **, so this is (-2) ** 2 = 4, not -(2 ** 2) = -4.
            Assert.Equal(4.0, (double)F.Evaluate("-2 ** 2"));
            Assert.Equal(20, (int)F.Evaluate("(2 + 3) * 4"));
            // % and * share a level and go left to right: 10 % 4 = 2, then 2 * 2 = 4.
            Assert.Equal(4, (int)F.Evaluate("10 % 4 * 2"));
            // .AND. is applied first, so .T. .OR. (.F. .AND. .F.) is true, whereas applying .OR.
            // first would give false.
            Assert.True((bool)F.Evaluate(".T. .OR. .F. .AND. .F."));
            // ! binds looser than + and =, so !(1 + 1 = 3) is true, and 'a' $ 'cab' is true
            // because 'a' occurs in 'cab'.
            Assert.True((bool)F.Evaluate("!1 + 1 = 3 .AND. 'a' $ 'cab'"));
            // IIF evaluates only the chosen branch, so 1 / 0 is never run.
            Assert.Equal(1, (int)F.Evaluate("IIF(.T., 1, 1 / 0)"));
        }

        [Fact]
        public void StringEqualityFollowsSetExact()
        {
            // SetExact returns the old setting, which the finally block restores.
            bool old = F.SetExact(false);
            try
            {
                // With exact off, = compares only as many characters as the right side has, so
                // 'abc' = 'ab' is true but 'ab' = 'abc' is false. == is always exact, and <> is
                // the negation of =.
                Assert.True((bool)F.Evaluate("'abc' = 'ab'"));
                Assert.False((bool)F.Evaluate("'ab' = 'abc'"));
                Assert.False((bool)F.Evaluate("'abc' == 'ab'"));
                Assert.False((bool)F.Evaluate("'abc' <> 'ab'"));
                F.SetExact(true);
                Assert.False((bool)F.Evaluate("'abc' = 'ab'"));
                // With exact on, trailing blanks are ignored, so 'ab  ' equals [ab], a string in
                // bracket quotes.
                Assert.True((bool)F.Evaluate("'ab  ' = [ab]"));
                Assert.True((bool)F.Evaluate("'abc' # \"ab\""));
            }
            finally { F.SetExact(old); }
        }

        [Fact]
        public void BadSyntaxGivesItsErrorNumber()
        {
            // The numbers by input: 2001 for the stray @, 2002 for an unterminated string, 2003
            // for an unclosed parenthesis or block, and 2801 for an unknown function name.
            Assert.Equal(2001, CompileError("1 @ 2"));
            Assert.Equal(2002, CompileError("'abc"));
            Assert.Equal(2003, CompileError("(1 + 2"));
            Assert.Equal(2003, CompileError("{|a| a"));
            Assert.Equal(2801, CompileError("NoSuchFunction(1)"));
            // Evaluate wraps the compiler exception in a runtime Error whose description starts
            // with VN followed by the number.
            Error e = Assert.Throws<Error>(() => F.Evaluate("1 2"));
            Assert.StartsWith("VN2003:", e.Description);
        }

        [Fact]
        public void BlockParametersAreScoped()
        {
            // The inner block captures x from the outer call: Eval(adder, 1) gives {|y| 1 + y},
            // and calling that with 2 gives 3.
            __Usual adder = F.Evaluate("{|x| {|y| x + y } }");
            Assert.Equal(3, (int)F.Eval(F.Eval(adder, 1), 2));
            // A parameter that receives no argument is NIL.
            Assert.True((bool)F.Eval(F.MCompile("{|a, b| b == NIL }"), 1));
            // A compiled expression that is not a block reports -1 parameters.
            Assert.Equal(-1, F.MCompile("1").PCount());
        }

        /// <summary>
        /// Compiles straight through State.MacroCompiler, so the MacroCompilerException comes out
        /// unwrapped, and returns its number.
        /// </summary>
        private static int CompileError(string macro)
        {
            bool isBlock = false;
            return Assert.Throws<MacroCompilerException>(() => State.MacroCompiler.Compile(macro, true, null, ref isBlock)).ErrorNumber;
        }
    }

    /// <summary>The test module's own functions class, searched before the runtime's.</summary>
    public static class Functions
    {
        /// <summary>
        /// Returns its argument in brackets, so a call to this Upper can be told apart from the
        /// runtime's.
        /// </summary>
        public static string Upper(string c) { return "[" + c + "]"; }
    }
}
