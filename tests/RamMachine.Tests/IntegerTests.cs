/*
 * Compares the big Integer type with BigInteger on random numbers for arithmetic, truncating
 * division and comparisons. Also checks how text is parsed and that zero has a single form.
 */
using System;
using System.Numerics;
using System.Text;

using RamMachine.Structures.Math;
using Xunit;

namespace RamMachine.Tests
{
    public class IntegerTests
    {
        /// <summary>
        /// Produces up to 39 digits with a random sign. The first digit is nonzero whenever there
        /// is more than one digit, so there are no leading zeros. A single 0 with a minus gives
        /// "-0", which exercises the zero handling.
        /// </summary>
        private static string RandomNumber(Random random)
        {
            StringBuilder text = new StringBuilder();
            if (random.Next(2) == 0)
                text.Append('-');
            int digits = random.Next(1, 40);
            for (int i = 0; i < digits; i++)
                text.Append((char)('0' + random.Next(i == 0 && digits > 1 ? 1 : 0, 10)));
            return text.ToString();
        }

        [Fact]
        public void ArithmeticAndComparisonMatchBigInteger()
        {
            // The fixed seed makes the same 400 pairs appear on every run.
            Random random = new Random(2006);
            for (int n = 0; n < 400; n++)
            {
                // Every tenth pair uses the same text twice, so equality and the non-strict
                // comparisons also get their true case.
                string a = RandomNumber(random), b = n % 10 == 0 ? a : RandomNumber(random);
                Integer x = new Integer(a), y = new Integer(b);
                BigInteger p = BigInteger.Parse(a), q = BigInteger.Parse(b);
                string pair = a + " " + b;

                Assert.True((p + q).ToString() == (x + y).ToString(), pair + " +");
                Assert.True((p - q).ToString() == (x - y).ToString(), pair + " -");
                Assert.True((p * q).ToString() == (x * y).ToString(), pair + " *");
                // A zero divisor is skipped. BigInteger.Divide truncates toward zero, so Integer
                // division is expected to do the same, for example -7 / 2 gives -3.
                if (!q.IsZero)
                    Assert.True(BigInteger.Divide(p, q).ToString() == (x / y).ToString(), pair + " /");
                Assert.True((p < q) == (x < y), pair + " <");
                Assert.True((p <= q) == (x <= y), pair + " <=");
                Assert.True((p > q) == (x > y), pair + " >");
                Assert.True((p >= q) == (x >= y), pair + " >=");
                Assert.True((p == q) == x.Equals(y), pair + " ==");
            }
        }

        [Fact]
        public void ParsesTextAndKeepsOneZero()
        {
            // Characters other than digits and the minus are dropped, so "a-1b2" parses as -12. A
            // lone minus yields null.
            Assert.Equal("-12", Integer.GetParsedInteger("a-1b2").ToString());
            Assert.Null(Integer.GetParsedInteger("-"));
            // A negative zero prints as "0". Length10 ignores leading zeros, so "0007" has length
            // 1.
            Assert.Equal("0", new Integer("-000").ToString());
            Assert.Equal(1, new Integer("0007").Length10);
            Assert.True(new Integer("-0").Equals(0));
        }
    }
}
