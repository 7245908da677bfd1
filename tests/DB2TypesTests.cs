/*
 * Tests DB2DecimalFloat parsing, formatting, rounding and range handling, and the time units of
 * DB2DateTime.
 */
using System;
using System.Globalization;
using System.Threading;
using IBM.Data.DB2Types;
using Xunit;

namespace BackEnd.Tests
{
    public class DB2TypesTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every one; decimal points
        /// in the parsed and printed text then do not depend on the machine's culture.
        /// </summary>
        public DB2TypesTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void DecimalFloatParsesAndConverts()
        {
            // Trailing zeros are kept: 7.50 has three digits (precision 3), two of them after the
            // point (scale 2), and it converts to 7.50m exactly.
            DB2DecimalFloat df = DB2DecimalFloat.Parse("7.50");
            Assert.Equal("7.50", df.ToString());
            Assert.Equal(3, df.Precision);
            Assert.Equal(2, df.Scale);
            Assert.Equal(7.50m, (decimal)df);
        }

        [Fact]
        public void DecimalFloatRoundsExcessDigitsByMode()
        {
            // The 35th digit is an exact tie. The default mode gives ...000 and HalfUp rounds away
            // to ...001. Ceiling on the negative value rounds toward positive infinity, which
            // drops the digit and gives -1.000...000.
            string tie = "1.0000000000000000000000000000000005";   // 35 digits, one past DECFLOAT(34)
            Assert.Equal("1.000000000000000000000000000000000", DB2DecimalFloat.Parse(tie).ToString());
            Assert.Equal("1.000000000000000000000000000000001", DB2DecimalFloat.Parse(tie, DB2RoundingMode.HalfUp).ToString());
            Assert.Equal("-1.000000000000000000000000000000000", DB2DecimalFloat.Parse("-" + tie, DB2RoundingMode.Ceiling).ToString());
        }

        [Fact]
        public void DecimalFloatOverflowsToInfinityOrLargestValue()
        {
            // 1E+6145 lies past the largest exponent. By default it becomes Infinity, which
            // converts to a double infinity, while Down clamps it to MaxValue. 0.6E-6176 lies
            // below the smallest step and rounds up to 1E-6176.
            Assert.Equal("Infinity", DB2DecimalFloat.Parse("1E+6145").ToString());
            Assert.True(double.IsPositiveInfinity((double)DB2DecimalFloat.Parse("1E+6145")));
            Assert.Equal(DB2DecimalFloat.MaxValue.ToString(), DB2DecimalFloat.Parse("1E+6145", DB2RoundingMode.Down).ToString());
            Assert.Equal("1E-6176", DB2DecimalFloat.Parse("0.6E-6176").ToString());
        }

        [Fact]
        public void DecimalFloatRejectsMalformedText()
        {
            // A second decimal point, and an exponent marker with no digits after it, each raise
            // FormatException.
            Assert.Throws<FormatException>(() => DB2DecimalFloat.Parse("1.2.3"));
            Assert.Throws<FormatException>(() => DB2DecimalFloat.Parse("1E"));
        }

        [Fact]
        public void DateTimeUnitsEndAtTheGivenUnit()
        {
            // Hour, minute and second ending at Second start at Hour; three parts ending at Month
            // are refused as out of range.
            DB2DateTime t = new DB2DateTime(10, 30, 15, DB2TimeUnit.Second);
            Assert.Equal(DB2TimeUnit.Hour, t.StartTimeUnit);
            Assert.Throws<ArgumentOutOfRangeException>(() => new DB2DateTime(1, 2, 3, DB2TimeUnit.Month));
        }
    }
}
