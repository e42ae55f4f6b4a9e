/*
 * These xUnit tests run against the shared BizUtil.Instance. They cover resident and business
 * number checks, masking of approval numbers by type, bill-date conversions, profit rates and Thai
 * baht amounts written in words.
 */
using Retail.Util;
using System;
using Xunit;

public class BizUtilTests
{
    private readonly BizUtil biz = BizUtil.Instance;

    [Fact]
    public void ResidentAndBusinessNumbersCheckTheirDigits()
    {
        // The valid number's last digit fits the weights 2 to 9, then 2 to 5, over the first
        // twelve digits. The sum is 124, and 11 minus (124 mod 11) gives 8. Any other last digit,
        // or a number of only twelve digits, is rejected.
        Assert.True(biz.CheckJuminNo("900101-1234568"));
        Assert.False(biz.CheckJuminNo("900101-1234567"));
        Assert.False(biz.CheckJuminNo("900101-5234568"));
        Assert.False(biz.CheckJuminNo("901301-1234568"));
        Assert.False(biz.CheckJuminNo("900101-123456"));

        // The last digit fits the weights 1,3,7,1,3,7,1,3,5 plus the tens of 9×5. The sum is 169,
        // and 10 minus (169 mod 10) gives 1. Letters and a short number are rejected.
        Assert.True(biz.CheckBizNumber("123-45-67891"));
        Assert.False(biz.CheckBizNumber("123-45-67892"));
        Assert.False(biz.CheckBizNumber("12345abc91"));
        Assert.False(biz.CheckBizNumber("123-45-6789"));
    }

    [Fact]
    public void ApprovalNumbersAreMaskedByType()
    {
        // The masks, as asserted: type H keeps the first 3 and last 4 of 11 digits, J keeps 5 and
        // 4 of 13, and P keeps 2 and 4 of 10. C keeps 8, masks 4 and drops the '='. An unknown
        // type returns the input as given. Short inputs keep 2 or 4 leading characters and star
        // the rest, and "12" stays as it is.
        Assert.Equal("010****5678", biz.ConvertCashApprovalIDNo("01012345678", "H"));
        Assert.Equal("010****1234", biz.ConvertCashApprovalIDNo("01012341234", "H"));
        Assert.Equal("99011****2345", biz.ConvertCashApprovalIDNo("9901111112345", "J"));
        Assert.Equal("90010****4568", biz.ConvertCashApprovalIDNo("9001011234568", "J"));
        Assert.Equal("12****7891", biz.ConvertCashApprovalIDNo("1234567891", "P"));
        Assert.Equal("12345678****34562512", biz.ConvertCashApprovalIDNo("1234567890123456=2512", "C"));
        Assert.Equal("1234567891", biz.ConvertCashApprovalIDNo("1234567891", "X"));
        Assert.Equal("12", biz.ConvertCashApprovalIDNo("12", "H"));
        Assert.Equal("12***", biz.ConvertCashApprovalIDNo("12345", "H"));
        Assert.Equal("1212***", biz.ConvertCashApprovalIDNo("1212121", "J"));
    }

    [Fact]
    public void BillDates()
    {
        // Bill dates are yyyyMMdd. MakeBillDate drops the time, gives "" for text that is not a
        // date, and gives today with no argument. DBNull becomes "".
        Assert.Equal(new DateTime(2015, 9, 9), biz.ConvertBillDate("20150909"));
        Assert.Equal(new DateTime(2015, 9, 9).ToShortDateString(), biz.ConvertBillDateShort("20150909"));
        Assert.Equal("", biz.ConvertBillDateShort(DBNull.Value));
        Assert.Equal("20150909", biz.MakeBillDate(new DateTime(2015, 9, 9, 23, 0, 0)));
        Assert.Equal("20150909", biz.MakeBillDate("2015-09-09 10:00"));
        Assert.Equal("", biz.MakeBillDate("not a date"));
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), biz.MakeBillDate());
    }

    [Fact]
    public void ProfitRateOnEitherBaseAndPriceFromProfit()
    {
        // Base "1" divides the margin by cost: 250/1000 = 0.25. Base "2" divides it by price:
        // 250/1250 = 0.2. A zero divisor gives 0, while a zero cost on base "2" gives 1250/1250 =
        // 1. OutPriceByProfit gives 1000 × 1.25.
        Assert.Equal(0.25m, biz.ProfitRate(1000, 1250, "1"));
        Assert.Equal(0.2m, biz.ProfitRate("1000", "1250", "2"));
        Assert.Equal(0m, biz.ProfitRate(0, 1250, "1"));
        Assert.Equal(1m, biz.ProfitRate(0, 1250, "2"));
        Assert.Equal(0m, biz.ProfitRate(1000, 0, "2"));
        Assert.Equal(1250m, biz.OutPriceByProfit(1000, "25"));
    }

    [Fact]
    public void ThaiAmountInWords()
    {
        // The amounts may contain commas. A zero fraction adds no satang part, and ".5" is read as
        // 50 satang. Empty input gives "".
        Assert.Equal("ยี่สิบเอ็ดบาท", biz.ConvertThaiAmount("21"));
        Assert.Equal("หนึ่งพันสิบบาทห้าสิบสตางค์", biz.ConvertThaiAmount("1,010.50"));
        Assert.Equal("หนึ่งล้านบาท", biz.ConvertThaiAmount("1000000"));
        Assert.Equal("ห้าบาท", biz.ConvertThaiAmount("5.00"));
        Assert.Equal("หนึ่งบาทห้าสิบสตางค์", biz.ConvertThaiAmount("1.5"));
        Assert.Equal("", biz.ConvertThaiAmount(""));
    }
}
