/*
 * These xUnit tests check clsCommonVariable's static settings. The settings are shared by every
 * test, so each test sets whatever it reads. They cover the business date, the digit formats, the
 * themes, the entity copies and the printer constants.
 */
using Retail.Util;
using System;
using System.Drawing;
using Xunit;

public class CommonVariableTests
{
    [Fact]
    public void BizDateIsYesterdayBeforeTheOpeningTimeAndTodayAfterIt()
    {
        // An opening time of midnight is never in the future, so the business date is today. An
        // opening time of 23:59:59.999 almost always lies ahead, which moves the business date to
        // yesterday.
        clsCommonVariable.OpeningTime = "00:00";
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), clsCommonVariable.BizDate);

        clsCommonVariable.OpeningTime = "23:59:59.999";
        Assert.Equal(DateTime.Now.AddDays(-1).ToString("yyyyMMdd"), clsCommonVariable.BizDate);
    }

    [Fact]
    public void DigitFormatsFollowDecimalLength()
    {
        // With DecimalLength 2, DigitOnly is a fixed-point format and Digit a currency format
        // under ci, with "$" as its symbol. DecimalLength is left at 0 when this test ends.
        clsCommonVariable.DecimalLength = 2;
        Assert.Equal("3.50", 3.5.ToString(clsCommonVariable.DigitOnly, clsCommonVariable.ci));
        Assert.Equal("$3.50", 3.5.ToString(clsCommonVariable.Digit, clsCommonVariable.ci));
        Assert.Equal("C2", clsCommonVariable.TaxDigit);
        clsCommonVariable.DecimalLength = 0;
        Assert.Equal("F0", clsCommonVariable.DigitOnly);

        clsCommonVariable.Version = "1.0";
        clsCommonVariable.ProgramEdition = "Pro";
        Assert.Equal("1.0", clsCommonVariable.Version);
    }

    [Fact]
    public void ThemesSetTheirPalettes()
    {
        // Each Set call replaces the whole palette. HDesign also sets THM_NAME.
        clsCommonVariable.THEME.SetAutumn();
        Assert.Equal(Color.FromArgb(43, 18, 17).ToArgb(), clsCommonVariable.THEME.BACK_COLOR.ToArgb());
        clsCommonVariable.THEME.SetHDesign();
        Assert.Equal(Color.FromArgb(0xF9, 0xF9, 0xF9).ToArgb(), clsCommonVariable.THEME.BACK_COLOR.ToArgb());
        Assert.Equal("HDESIGN", clsCommonVariable.THEME.THM_NAME);
    }

    [Fact]
    public void DeepCopyGivesASeparateEntity()
    {
        // DeepCopy gives the copy its own PIC array, so writing to copy.PIC leaves item.PIC at 0.
        // A null PIC stays null in the copy.
        var item = new clsCommonVariable.MENUITEM { ITEM_NAME = "Tea", PRICE = 2 };
        var copy = item.DeepCopy();
        copy.ITEM_NAME = "Coffee";
        Assert.Equal("Tea", item.ITEM_NAME);
        Assert.Equal(2, copy.PRICE);
        copy.PIC[0] = 9;
        Assert.Equal(0, item.PIC[0]);
        Assert.Null(new clsCommonVariable.MENUITEM { PIC = null }.DeepCopy().PIC);

        var tab = new clsCommonVariable.TAB { TAB_NAME = "T1" };
        var tabCopy = tab.DeepCopy();
        tabCopy.SEATS = 4;
        Assert.Equal(0, tab.SEATS);
        Assert.Equal("T1", tabCopy.TAB_NAME);
    }

    [Fact]
    public void PrinterControlCharsAndCardInfoStartReady()
    {
        // Center is ESC a 1, the ESC/POS command for centre justification. A new MSRCardInfo
        // starts with an empty CardNumber, not null.
        var chars = new clsCommonVariable.AsciiControlChars();
        Assert.Equal("\x1b" + "a\x01", chars.Center);
        Assert.Equal('\x1d', chars.GroupSeparator);
        Assert.Equal(string.Empty, new clsCommonVariable.MSRCardInfo().CardNumber);
    }
}
