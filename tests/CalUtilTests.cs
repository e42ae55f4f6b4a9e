/*
 * These xUnit tests check CalUtil's arithmetic on strings. Results drop trailing zeros, text that
 * is not a number counts as 0, and a percent is rounded to two places.
 */
using Retail.Util;
using Xunit;

public class CalUtilTests
{
    [Fact]
    public void ArithmeticOnAmountStrings()
    {
        Assert.Equal("3.75", CalUtil.Instance.StringAdd("1.25", "2.5"));
        Assert.Equal("-1.25", CalUtil.Instance.StringMinus("1.25", 2.5));
        Assert.Equal("12", CalUtil.Instance.StringMulti("4", "3"));
        // 1/3 × 100 is rounded to 33.33.
        Assert.Equal("33.33", CalUtil.Instance.StringPercent("1", "3"));
        Assert.Equal("5", CalUtil.Instance.StringAdd("abc", "5"));
    }

    [Fact]
    public void PercentOfOrByZeroIsZero()
    {
        Assert.Equal("0", CalUtil.Instance.StringPercent("0", "3"));
        Assert.Equal("0", CalUtil.Instance.StringPercent("5", "0"));
    }
}
