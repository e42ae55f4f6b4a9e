using Retail.Util;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void Version() => Assert.Equal("1.2.3.4", SystemUtil.Instance.GetPOPsVersion<string>());
}
