/*
 * Checks the BCD and SQL timestamp units against worked values. The BCD tests cover parsing text,
 * arithmetic, comparison, rounding and conversion. The timestamp tests cover parsing, field
 * access, round trips through TDateTime, formatting, and addition whose overflow in one field
 * carries into the next. Each test builds its values from text with StrToBcd or StrToSQLTimeStamp
 * and mostly compares results as text, so formatting is tested along with the arithmetic. The two
 * unit aliases keep the same-named Unit classes of both namespaces apart.
 */
using Elrevia.Delphi.System;
using Elrevia.Vcl.FMTBcd;
using Elrevia.Vcl.SqlTimSt;
using Xunit;
using BcdUnit = Elrevia.Vcl.FMTBcd.Unit;
using TimeStampUnit = Elrevia.Vcl.SqlTimSt.Unit;

namespace Elrevia.Vcl.Db.Tests
{
    public class BcdTimeStampTests
    {
        [Fact]
        public void BcdArithmeticRoundingAndText()
        {
            TBcd a = BcdUnit.StrToBcd("12.345");
            TBcd b = BcdUnit.StrToBcd("-0.005");
            TBcd sum = default, product = default, quotient = default;
            // 12.345 + -0.005 = 12.340, and the string form drops the trailing zero to give 12.34,
            // just as 24.690 becomes 24.69 below.
            BcdUnit.BcdAdd(a, b, ref sum);
            BcdUnit.BcdMultiply(a, BcdUnit.StrToBcd("2"), ref product);
            BcdUnit.BcdDivide(BcdUnit.StrToBcd("1"), BcdUnit.StrToBcd("8"), ref quotient);
            Assert.Equal("12.34", BcdUnit.BcdToStr(sum));
            Assert.Equal("24.69", BcdUnit.BcdToStr(product));
            Assert.Equal("0.125", BcdUnit.BcdToStr(quotient));
            Assert.True(BcdUnit.IsBcdNegative(b));
            // 1 means the first argument is the greater one: 12.345 > -0.005.
            Assert.Equal(1, BcdUnit.BcdCompare(a, b));
            // RoundAt works on text and rounds the 5 in the third decimal up, so 12.345 to two
            // places is 12.35.
            Assert.Equal("12.35", BcdUnit.RoundAt("12.345", 2));
            Assert.Equal(12.345, BcdUnit.BcdToDouble(a));
            // Dividing by a zero BCD throws rather than leaving a value in quotient.
            Assert.Throws<EBcdDivByZero>(() => BcdUnit.BcdDivide(a, BcdUnit.StrToBcd("0"), ref quotient));
            TBcd bad = BcdUnit.NullBcd();
            Assert.False(BcdUnit.TryStrToBcd("12x", ref bad));
        }

        /// <summary>Values of different scales compare by value: trailing fractional zeros do not count.</summary>
        [Fact]
        public void BcdsOfDifferentScalesCompareByValue()
        {
            // The expected results are as follows. 1.10 and 1.1 are equal (0). 1.2 against 1.10
            // gives 1, since 1.20 > 1.10 once the scales match. 9.5 against 10.25 gives -1 even
            // though 9 > 1 in the first digit. The == and < operators agree with BcdCompare.
            string results = $"{BcdUnit.BcdCompare(BcdUnit.StrToBcd("1.10"), BcdUnit.StrToBcd("1.1"))} {BcdUnit.BcdCompare(BcdUnit.StrToBcd("1.2"), BcdUnit.StrToBcd("1.10"))} "
                + $"{BcdUnit.BcdCompare(BcdUnit.StrToBcd("9.5"), BcdUnit.StrToBcd("10.25"))} {BcdUnit.StrToBcd("1.5") == BcdUnit.StrToBcd("1.50")} {BcdUnit.StrToBcd("1.2") < BcdUnit.StrToBcd("1.10")}";
            Assert.Equal("0 1 -1 True False", results);
        }

        /// <summary>A sum gains an integer digit, an integer quotient drops its fraction, and digits past Currency's four decimals are left out.</summary>
        [Fact]
        public void SumsCarryIntegerQuotientsTruncateAndLongFractionsBecomeCurrency()
        {
            TBcd sum = default;
            BcdUnit.BcdAdd(BcdUnit.StrToBcd("99"), BcdUnit.StrToBcd("1"), ref sum);
            Assert.Equal("100", BcdUnit.BcdToStr(sum));
            // op_IntDivide is the integer division operator: 5 div 2 = 2, with the .5 dropped.
            Assert.Equal(2, TBcd.op_IntDivide(BcdUnit.StrToBcd("5"), BcdUnit.StrToBcd("2")));
            // The expected 1.1235 shows the digits after the fourth decimal rounding the 4 up to
            // 5, rather than the value being cut to 1.1234.
            Assert.Equal((Currency)1.1235, (Currency)BcdUnit.StrToBcd("1.123456789012345"));
        }

        [Fact]
        public void SqlTimeStampsConvertToAndFromDatesAndText()
        {
            // The text is read month first on a 12-hour clock: 3/5 is March 5, and 2:30 PM gives
            // hour 14.
            TSQLTimeStamp ts = TimeStampUnit.StrToSQLTimeStamp("3/5/2024 2:30:15 PM");
            Assert.Equal(2024, ts.Year);
            Assert.Equal(3, ts.Month);
            Assert.Equal(5, ts.Day);
            Assert.Equal(14, ts.Hour);
            Assert.Equal(15, ts.Second);
            TDateTime dt = TimeStampUnit.SQLTimeStampToDateTime(ts);
            // Converting to TDateTime and back gives an equal timestamp, so none of the fields
            // checked above change in the round trip.
            Assert.Equal(ts, TimeStampUnit.DateTimeToSQLTimeStamp(dt));
            // In this format mm is the month and nn is the minutes.
            Assert.Equal("2024-03-05 14:30", TimeStampUnit.SQLTimeStampToStr("yyyy-mm-dd hh:nn", ts));
            TSQLTimeStamp bad = default;
            // Month 13 and day 45 are out of range, so parsing reports false instead of throwing.
            Assert.False(TimeStampUnit.TryStrToSQLTimeStamp("13/45/2024", ref bad));
            Assert.True(TimeStampUnit.VarIsSQLTimeStamp(TimeStampUnit.VarSQLTimeStampCreate(ts)));
        }

        /// <summary>A sum past the end of its month goes on into the next month.</summary>
        [Fact]
        public void SumPastTheMonthsLastDayCarriesIntoTheNextMonth()
        {
            // A default timestamp with only Day set acts as a span of one day when added.
            TSQLTimeStamp day = default;
            day.Day = 1;
            TSQLTimeStamp sum = TimeStampUnit.StrToSQLTimeStamp("1/31/2024") + day;
            Assert.Equal("2024-02-01", TimeStampUnit.SQLTimeStampToStr("yyyy-mm-dd", sum));
        }

        /// <summary>Seconds, minutes, hours and months past their range carry into the next field.</summary>
        [Fact]
        public void SumPastAFieldsRangeCarriesIntoTheNextField()
        {
            TSQLTimeStamp seconds = default, month = default;
            seconds.Second = 20;
            month.Month = 1;
            // 23:59:50 + 20 s = 24:00:10, which carries through minutes, hours, day and month into
            // 2024-01-01 00:00:10.
            Assert.Equal("2024-01-01 00:00:10", TimeStampUnit.SQLTimeStampToStr("yyyy-mm-dd hh:nn:ss", TimeStampUnit.StrToSQLTimeStamp("12/31/2023 11:59:50 PM") + seconds));
            // December plus one month carries into January of the next year: 2024-12-15 becomes
            // 2025-01-15.
            Assert.Equal("2025-01-15", TimeStampUnit.SQLTimeStampToStr("yyyy-mm-dd", TimeStampUnit.StrToSQLTimeStamp("12/15/2024") + month));
        }
    }
}
