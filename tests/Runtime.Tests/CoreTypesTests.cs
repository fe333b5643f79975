/*
 * Checks core runtime types: nested arrays and their lock, case-folded symbols, day arithmetic on
 * dates, float comparisons and arithmetic, and the codes and arguments that runtime errors carry.
 */
using System;
using Vulcan;
using Vulcan.Runtime;
using Xunit;

namespace Runtime.Tests
{
    /// <summary>
    /// Tests in the Runtime state collection run one after another, not in parallel with each
    /// other.
    /// </summary>
    [Collection("Runtime state")]
    public class CoreTypesTests
    {
        [Fact]
        public void ArraysNestAndLock()
        {
            // Two rows of three: Length counts the rows and indices are zero-based, so (1, 2) is
            // the last cell of the second row.
            __Array a = __Array.__ArrayNew(2, 3);
            Assert.Equal(2, a.Length);
            a.__SetElement("x", 1, 2);
            Assert.Equal("x", (string)a.__GetElement(1, 2));
            __Array b = new __Array((__Usual)1, (__Usual)"two");
            Assert.Equal(2, b.Count);
            Assert.Equal("two", (string)b.__GetElement(1));
            b.Add(b);
            Assert.Equal(4, b.Count);
            b.Lock(true);
            Assert.Throws<Error>(() => b.Add(3));
        }

        [Fact]
        public void SymbolsAreCaseFoldedAndInterned()
        {
            __Symbol s = "name";
            Assert.Equal("NAME", s.ToString());
            Assert.True(s == new __Symbol("NAME"));
            Assert.True(new __Symbol("ABC") < new __Symbol("ABD"));
            __Symbol n = (string)null;
            Assert.True(n.IsEmpty);
            __Symbol m = __Symbol.Find("TEXT NO SYMBOL HOLDS");
            Assert.False(m == "x");
            Assert.True(m.CompareTo("x") < 0);
        }

        [Fact]
        public void DatesCountDays()
        {
            __VODate d1 = new __VODate(2024, 1, 31), d2 = new __VODate(2024, 3, 1);
            // 2024 is a leap year: 29 days to the end of February plus one to March 1 make 30.
            Assert.Equal(30, d2 - d1);
            // a usual on the right: a date gives the days between, a number the date before
            __Usual uDays = d2 - (__Usual)d1, uDate = d2 - (__Usual)30;
            Assert.Equal(30, (int)uDays);
            Assert.Equal(d1, (__VODate)uDate);
            Assert.Equal(new __VODate(2024, 2, 1), d1 + 1);
            // February 30 is no date, so the year reads 0.
            Assert.Equal(0, new __VODate(2023, 2, 30).Year);
        }

        [Fact]
        public void FloatsCompareWithoutRecursion()
        {
            __VOFloat f1 = new __VOFloat(1.25, 2), f2 = new __VOFloat(1.25, 1);
            // Equality and >= look at the value, not at the decimals setting of 2 or 1.
            Assert.True(f1 == f2);
            Assert.False(f1 != f2);
            Assert.True(f1 >= f2);
            Assert.Equal(2.5, (f1 + f2).Value);
            // Add and Subtract return new floats, and f1 stays 1.25 after each.
            Assert.Equal(2.25, f1.Add((__Usual)1).Value);
            Assert.Equal(1.25, f1.Value);
            Assert.Equal(0.25, f1.Subtract((__Usual)1).Value);
            Assert.Equal(1.25, f1.Value);
        }

        [Fact]
        public void RuntimeErrorsCarryCodeDescriptionAndArguments()
        {
            // A string times a number fails with code 1 and both operands in Args; division by
            // zero gives code 5.
            Error e = Assert.Throws<Error>(() => (__Usual)"a" * (__Usual)2);
            Assert.Equal(1u, e.GenCode);
            Assert.Equal("Arguments are incompatible", e.Description);
            Assert.Equal(2, e.Args.Length);
            Assert.Equal("a", (string)e.Args.__GetElement(0));
            Error z = Assert.Throws<Error>(() => (__Usual)1 / (__Usual)0);
            Assert.Equal(5u, z.GenCode);
        }
    }
}
