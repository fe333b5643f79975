using System;
using Vulcan;
using Vulcan.Runtime;
using Xunit;
using F = QuasaTecFuncs.Functions;

namespace Runtime.Tests
{
    public class UsualTests
    {
        [Fact]
        public void ArithmeticPromotesAcrossKinds()
        {
            __Usual i = 7, j = 2;
            Assert.Equal(UsualType.LONG, (i + j).UsualType);
            Assert.Equal(9, (int)(i + j));
            __Usual q = i / j;
            Assert.Equal(UsualType.FLOAT, q.UsualType);
            Assert.Equal(3.5, (double)q);
            Assert.Equal(UsualType.LONG, ((__Usual)8 / j).UsualType);
            __Usual big = int.MaxValue;
            Assert.Equal((double)int.MaxValue + 1, (double)(big + 1));
            Assert.Equal("ab", (string)((__Usual)"a" + "b"));
        }
    }
}
