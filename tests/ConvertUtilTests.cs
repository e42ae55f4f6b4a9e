/*
 * Pins down the conversion, rounding, time-span and masking behaviour of the shared ConvertUtil
 * instance, mostly by showing what each helper returns for blank, DBNull, null, malformed or
 * out-of-range input. Each fact only reads the singleton, so the tests do not depend on one
 * another's order.
 */
using Retail.Util;
using System;
using System.Data;
using Xunit;

public class ConvertUtilTests
{
    private readonly ConvertUtil convert = ConvertUtil.Instance;

    [Fact]
    public void ValueConversionsFallBackToTheirDefaults()
    {
        // Strings are trimmed unless the second argument is false; DBNull and null fall back to
        // the given default.
        Assert.Equal("a", convert.ToString(" a "));
        Assert.Equal(" a ", convert.ToString(" a ", false));
        Assert.Equal("d", convert.ToString(DBNull.Value, "d"));
        Assert.Equal("", convert.ToString(null, "", true));
        // Boolean parsing accepts the text true in any case and the number 1, but not other words
        // such as yes; ToBoolString writes true as "1".
        Assert.True(convert.ToBoolean("TRUE"));
        Assert.True(convert.ToBoolean((object)1));
        Assert.False(convert.ToBoolean("yes"));
        Assert.Equal("1", convert.ToBoolString(true));
        Assert.Equal(1.5m, convert.ToDecimal("1.5"));
        Assert.Equal(7m, convert.ToDecimal("x", 7m));
        // ToInt32 rounds rather than truncates, so 2.6 gives 3; ToByte returns zero when 300
        // overflows the byte range instead of throwing.
        Assert.Equal(3, convert.ToInt32("2.6"));
        Assert.Equal(9, convert.ToInt32(null, 9));
        Assert.Equal(12L, convert.ToInt64("12"));
        Assert.Equal(4L, convert.ToInt64(DBNull.Value, 4));
        Assert.Equal(1.5, convert.ToDouble("1.5"));
        Assert.Equal(2.0, convert.ToDouble("x", 2));
        Assert.Equal(7, convert.ToByte("7"));
        Assert.Equal(0, convert.ToByte("300"));
        // Text that cannot be parsed gives a fixed floor value unless a default is passed.
        Assert.Equal(new DateTime(1900, 1, 1), convert.ToDateTime("x"));
        Assert.Equal(new DateTime(2020, 2, 2), convert.ToDateTime("x", new DateTime(2020, 2, 2)));
        Assert.Equal(new DateTime(2020, 2, 2), convert.ToDateTime("2020-02-02"));
        Assert.True(convert.IsNumeric("1.5"));
        Assert.False(convert.IsNumeric("1.5a"));
        // GetNumeric strips the currency sign and group separators before parsing; RandomNumber(5,
        // 6) can only return 5, so its upper bound is excluded.
        Assert.Equal(1234.50m, convert.GetNumeric("$1,234.50"));
        Assert.Equal(5, convert.RandomNumber(5, 6));
    }

    [Fact]
    public void SqlDateTimeShowsMilliseconds()
    {
        // Milliseconds are always written with three digits, and unparseable input comes out as
        // DateTime.MinValue in the same layout.
        Assert.Equal("2024-03-05 10:45:30.123", convert.ToSQLDateTime(new DateTime(2024, 3, 5, 10, 45, 30, 123)));
        Assert.Equal("0001-01-01 00:00:00.000", convert.ToSQLDateTime("not a date"));
    }

    [Fact]
    public void DataRowFieldValues()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Note");
        DataRow row = table.Rows.Add(" Tea ", DBNull.Value);

        // Found values are trimmed; a missing column throws ArgumentException only when the
        // boolean is false, and a null row or a DBNull cell yields the default.
        Assert.Equal("Tea", convert.DataRowFieldValue(row, "Name"));
        Assert.Equal("d", convert.DataRowFieldValue(row, "Missing", "d"));
        Assert.Equal("", convert.DataRowFieldValue(row, "Missing", true));
        Assert.Throws<ArgumentException>(() => convert.DataRowFieldValue(row, "Missing", false));
        Assert.Equal("none", convert.DataRowFieldValue(row, "Note", true, "none"));
        Assert.Equal("none", convert.DataRowFieldValue(null, "Name", true, "none"));
    }

    [Fact]
    public void FlippedNumbers()
    {
        // FlipNumber returns the reciprocal, 1 / 4 = 0.25, and zero rather than a divide-by-zero;
        // FlipCurrency keeps full decimal precision, 24 places for 3, while FlipCurrencyBack stops
        // at ten.
        Assert.Equal(0.25m, convert.FlipNumber("4"));
        Assert.Equal(0m, convert.FlipNumber(0));
        Assert.Equal(0.333333333333333333333333m, convert.FlipCurrency(3));
        Assert.Equal(0.3333333333m, convert.FlipCurrencyBack(3));
    }

    [Fact]
    public void AmountRounding()
    {
        // Mode 0 rounds to the given digits with group separators, and negative digits give an
        // empty string.
        Assert.Equal("1,234.57", convert.RoundAmount(1234.565, 2, 0));
        Assert.Equal("1,235", convert.RoundAmount("1234.5", 0, 0));
        Assert.Equal("", convert.RoundAmount(1, -1, 0));
        // Mode 1 snaps to the nearest half step of the last digit: 12.34 to 12.35, 12.32 to 12.30,
        // 12.38 to 12.40; negatives mirror this, -12.34 to -12.35.
        Assert.Equal("12.35", convert.RoundAmount(12.34, 2, 1));
        Assert.Equal("12.30", convert.RoundAmount(12.32, 2, 1));
        Assert.Equal("12.40", convert.RoundAmount(12.38, 2, 1));
        Assert.Equal("12.40", convert.RoundAmount(12.39, 2, 1));
        Assert.Equal(12.35m, convert.RoundAmountDecimal(12.34m, 2, 1));
        Assert.Equal(-12.35m, ConvertUtil.HalfRound_Process(-12.34m, 2));
    }

    [Fact]
    public void TimeSpans()
    {
        // A boxed integer is read as minutes, so 90 gives one hour thirty; DBNull gives zero.
        Assert.Equal(new TimeSpan(1, 30, 0), convert.ToTimeSpan((object)90));
        Assert.Equal(TimeSpan.Zero, convert.ToTimeSpan((object)DBNull.Value));
        // The string form joins days, hours, minutes and seconds without padding, and two whole
        // hours print as just "2".
        Assert.Equal("1:2:3:4", convert.ToTimeSpanString(new TimeSpan(1, 2, 3, 4)));
        Assert.Equal("2", convert.ToTimeSpanString(new TimeSpan(2, 0, 0)));
        Assert.Equal(new TimeSpan(2, 30, 0), convert.ToTimeSpan(new TimeSpan(2, 30, 0)));
        Assert.Equal(new TimeSpan(0, 5, 30), convert.ToTimeSpan(new TimeSpan(0, 5, 30)));
        Assert.Equal(new TimeSpan(1, 0, 5), convert.ToTimeSpan(new TimeSpan(1, 0, 5)));
        // Passing a TimeSpan through ToTimeSpan drops its milliseconds, here the 500.
        Assert.Equal(new TimeSpan(1, 2, 3, 4), convert.ToTimeSpan(new TimeSpan(1, 2, 3, 4, 500)));
        Assert.Equal(90, convert.ToIntFromTimeSpan(new TimeSpan(1, 30, 0)));
    }

    [Fact]
    public void TextHelpers()
    {
        // CenterString pads evenly on both sides and returns text longer than the width unchanged.
        Assert.Equal("  ab  ", convert.CenterString("ab", 6));
        Assert.Equal("abcdef", convert.CenterString("abcdef", 2));
        // Replace overwrites length characters from a zero-based start; null gives empty text, and
        // a string shorter than start plus length, 4 against 5 here, comes back unchanged.
        // ReplaceEnd masks the final characters the same way.
        Assert.Equal("12***67890", convert.Replace("1234567890", 2, 3, "***"));
        Assert.Equal("", convert.Replace(null, 2, 3, "***"));
        Assert.Equal("1234", convert.Replace("1234", 2, 3, "***"));
        Assert.Equal("123456****", convert.ReplaceEnd("1234567890", 4, "****"));
        Assert.Equal("411111******1111", convert.Replace("4111111111111111", 6, 6, "******"));
        Assert.Equal("010-1234-****", convert.ReplaceEnd("010-1234-1234", 4, "****"));
        Assert.Equal("12", convert.ReplaceEnd("12", 4, "****"));
    }
}
