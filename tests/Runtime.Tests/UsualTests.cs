/*
 * Checks the runtime's variant value type: which kind a cast or constructor picks, how arithmetic
 * and the string and date operators combine kinds, and how comparisons behave, including the
 * exactness switch that changes string equality. Each test builds values by implicit conversion
 * and reads them back through explicit casts or the UsualType and ValType properties.
 */
using System;
using Vulcan;
using Vulcan.Runtime;
using Xunit;
using F = QuasaTecFuncs.Functions;

namespace Runtime.Tests
{
    /// <summary>
    /// The collection name groups this class with other tests that change process-wide runtime
    /// settings, and xUnit never runs tests of one collection in parallel; SetExact below is such a
    /// setting.
    /// </summary>
    [Collection("Runtime state")]
    public class UsualTests
    {
        [Fact]
        public void ConversionsKeepKindAndValue()
        {
            Assert.Equal(UsualType.LONG, ((__Usual)(short)5).UsualType);
            Assert.Equal(UsualType.INT64, ((__Usual)5000000000L).UsualType);
            // uint.MaxValue does not fit a 32-bit signed value, so it is widened to INT64 rather
            // than wrapped into LONG.
            Assert.Equal(UsualType.INT64, ((__Usual)uint.MaxValue).UsualType);
            Assert.Equal(UsualType.FLOAT, ((__Usual)1.5).UsualType);
            Assert.Equal(UsualType.DATE, ((__Usual)new __VODate(2020, 2, 29)).UsualType);
            Assert.Equal(UsualType.SYMBOL, ((__Usual)new __Symbol("abc")).UsualType);
            Assert.Equal(UsualType.NIL, ((__Usual)(string)null).UsualType);
            Assert.Equal(UsualType.LONG, new __Usual(DayOfWeek.Friday).UsualType);
            __Usual boxed = new __Usual((object)(__Usual)"x");
            Assert.Equal("x", (string)boxed);
            Assert.Equal(42, (int)new __Usual((object)42));
            Assert.Equal(3, (int)(__Usual)3.7);
            Assert.Equal("N", ((__Usual)1).ValType);
            Assert.Equal("C", ((__Usual)"a").ValType);
            Assert.Equal("U", __Usual._NIL.ValType);
            Assert.Null(__Usual.ToObject(__Usual._NIL));
            Assert.Throws<Error>(() => (bool)(__Usual)"text");
        }

        [Fact]
        public void ArithmeticPromotesAcrossKinds()
        {
            __Usual i = 7, j = 2;
            Assert.Equal(UsualType.LONG, (i + j).UsualType);
            Assert.Equal(9, (int)(i + j));
            // Integer division yields FLOAT when there is a remainder (7 / 2 = 3.5) but stays LONG
            // when it is exact, as 8 / 2 shows below.
            __Usual q = i / j;
            Assert.Equal(UsualType.FLOAT, q.UsualType);
            Assert.Equal(3.5, (double)q);
            Assert.Equal(UsualType.LONG, ((__Usual)8 / j).UsualType);
            Assert.Equal(1, (int)(i % j));
            __Usual big = int.MaxValue;
            // Adding 1 to int.MaxValue does not wrap to a negative number; the sum compares equal
            // to 2147483648 as a double.
            Assert.Equal((double)int.MaxValue + 1, (double)(big + 1));
            Assert.Equal(UsualType.INT64, ((__Usual)5000000000L + 1).UsualType);
            Assert.Equal(4.5, (double)((__Usual)1.5 * 3));
            __Usual n = 1;
            n++;
            Assert.Equal(2, (int)n);
            Assert.Throws<Error>(() => i / 0);
            Assert.Throws<Error>(() => i + "a");
        }

        [Fact]
        public void StringAndDateOperators()
        {
            Assert.Equal("ab", (string)((__Usual)"a" + "b"));
            // the xBase minus moves the trailing blanks of the left side to the end
            Assert.Equal("abc   ", (string)((__Usual)"ab  " - "c "));
            __Usual d = new __VODate(2024, 2, 28);
            Assert.Equal(new __VODate(2024, 3, 1), (__VODate)(d + 2));
            Assert.Equal(new __VODate(2024, 2, 27), (__VODate)(d - 1));
            // Subtracting two dates gives their distance in days as a number: 2024 is a leap year,
            // so 1 day to 29 February plus 30 to 30 March is 31.
            Assert.Equal(31, (int)((__Usual)new __VODate(2024, 3, 30) - (__Usual)new __VODate(2024, 2, 28)));
        }

        [Fact]
        public void ComparisonsAndSetExact()
        {
            Assert.True((__Usual)1 == (__Usual)1.0);
            Assert.True((__Usual)2 < (__Usual)2.5);
            Assert.True((__Usual)"abc" < (__Usual)"abd");
            Assert.True((__Usual)new __VODate(2020, 1, 1) < (__Usual)new __VODate(2020, 1, 2));
            Assert.True(__Usual._NIL == default(__Usual));
            Assert.False(__Usual._NIL == (__Usual)0);
            Assert.False((__Usual)"abc" == (__Usual)"ab");
            Assert.True(!(__Usual)false);
            Assert.Throws<Error>(() => (__Usual)1 < (__Usual)"a");
            // With exactness off, the left string matches when it begins with the right, so an
            // empty right side matches anything, but a shorter left side never matches a longer
            // right.
            bool lOld = F.SetExact(false);
            try
            {
                Assert.True(__Usual.__InexactEquals("abc", "ab"));
                Assert.True(__Usual.__InexactEquals("abc", ""));
                Assert.False(__Usual.__InexactEquals("ab", "abc"));
                F.SetExact(true);
                Assert.False(__Usual.__InexactEquals("abc", "ab"));
                Assert.True(__Usual.__InexactEquals("abc  ", "abc"));
            }
            finally
            {
                // Restored in finally so a failed assertion cannot leave the process-wide setting
                // changed for later tests.
                F.SetExact(lOld);
            }
            Assert.True(__Usual.__InexactNotEquals(1, __Usual._NIL));
        }
    }
}
