/*
 * Checks how the DateUtil singleton formats, parses and shifts dates, and what it returns for
 * input it cannot read. When is a fixed timestamp reused across the asserts; results compared with
 * DateTime.Now are computed at the moment of the call.
 */
using Retail.Util;
using System;
using Xunit;
using F = Retail.Util.DateUtil.DateTimeFormat;

public class DateUtilTests
{
    private readonly DateUtil util = DateUtil.Instance;
    private static readonly DateTime When = new DateTime(2024, 3, 5, 10, 45, 30);

    [Fact]
    public void DateFormats()
    {
        // A 14-digit stamp is reformatted with separators, while an eight-digit one is rejected
        // with an empty string.
        Assert.Equal("2024-03-05 10:45:30", util.GetFormatString("20240305104530"));
        Assert.Equal("", util.GetFormatString("20240305"));
        Assert.Equal("2024-03-05 10:45", util.GetFormatString(When, F.yyyyMMddHHmm));
        Assert.Equal("2024-03-05 10", util.GetFormatString(When, F.yyyyMMddHH));
        // With the boolean false the separators are dropped, leaving compact digits.
        Assert.Equal("202403", util.GetFormatString(When, F.yyyyMM, false));
        Assert.Equal("20240305 104530", util.GetFormatString(When, F.yyyyMMddHHmmss, false));
        Assert.Equal("2024-03-05", util.GetFormatString((object)"2024-03-05", F.yyyyMMdd));
        // Dates before 1900 format as empty text.
        Assert.Equal("", util.GetFormatString(new DateTime(1899, 12, 31), F.yyyyMMdd));
        Assert.Equal(DateTime.Now.ToString("yyyy"), util.GetFormatString(F.yyyy));
        Assert.Equal(new DateTime(1900, 1, 1), util.ToDateTime(""));
        Assert.Equal("2024-03-05", util.GetDateFormatString("20240305"));
        // A four-digit time string is not accepted and yields empty text.
        Assert.Equal("", util.GetTimeFormatString("1045"));
        Assert.Equal(DateTime.Now.AddDays(1).ToString("yyyyMMdd"), util.GetNowDateString(1));
        Assert.Equal("05.03.2024", util.GetCustomFormatDateString("2024-03-05", "dd.MM.yyyy"));
        Assert.Equal("", util.GetCustomFormatDateString("garbage", "dd.MM.yyyy"));
        // Day, hour and minute units are summed into minutes: 1 × 1440 + 2 × 60 + 3 = 1563.
        Assert.Equal(1563, util.CalcTotalMinutsInTimeUnit(1, "2", 3));
    }

    [Fact]
    public void LastSecondOfTheDay()
    {
        var last = new DateTime(2024, 3, 5, 23, 59, 59);
        // Both DateTime and text input land on 23:59:59 of the same day; the format overloads then
        // cut that down to the requested precision.
        Assert.Equal(last, util.GetDateOfLastSecondInDay(When));
        Assert.Equal(last, util.GetDateOfLastSecondInDay("2024-03-05 08:00"));
        Assert.Equal("2024-03-05 23:59", util.GetDateOfLastSecondInDay(When, F.yyyyMMddHHmm));
        Assert.Equal("2024-03-05", util.GetDateOfLastSecondInDay("2024-03-05", F.yyyyMMdd));
        Assert.Equal("2024-03-05 23:59:59", util.GetDateOfLastSecondInDayFormat("2024-03-05"));
        Assert.Equal("2024-03-05 23:59:59", util.GetDateOfLastSecondInDayFormat(When));
    }
}
