/*
 * These xUnit tests check the ZPL text that GetZebraPrint builds. Each command and each field
 * value sits on its own Environment.NewLine-ended line between ^XA and ^XZ. The last argument
 * picks the layout: 1 and 2 give labels, and 3 gives null.
 */
using Retail.Util;
using System;
using Xunit;

public class BarcodeUtilTests
{
    private static readonly string NL = Environment.NewLine;

    [Fact]
    public void ZebraLabelHoldsNameBarcodeAndPrice()
    {
        string zpl = BarcodeUtil.Instance.GetZebraPrint("Green tea", "8801234567893", "1500", "KRW", 1);
        Assert.StartsWith("^XA" + NL, zpl);
        Assert.Contains("^FO130,80^AC^FD" + NL + "Green tea" + NL + "^FS", zpl);
        Assert.Contains("^BY2,2,100" + NL + "^FO240,110^BC^FD" + NL + "8801234567893" + NL + "^FS", zpl);
        // The price and the currency share one field, each on its own line.
        Assert.Contains("^FO360,240^AC^FD" + NL + "1500" + NL + "KRW" + NL + "^FS", zpl);
        Assert.EndsWith("^XZ" + NL, zpl);
    }

    [Fact]
    public void LongNamesAreSplitAtTheNextSpace()
    {
        string zpl = BarcodeUtil.Instance.GetZebraPrint("Organic green tea from Jeju island, 500 g", "123", "1", "$", 1);
        // With layout 1, a name longer than 32 characters is split at the first space at or after
        // index 32. In this name that space is at index 35, after "island,". The space stays at
        // the start of the second line.
        Assert.Contains("^FD" + NL + "Organic green tea from Jeju island," + NL + "^FS", zpl);
        Assert.Contains("^FD" + NL + " 500 g" + NL + "^FS", zpl);
        Assert.Contains("^BY1,2,120", zpl);

        string zpl2 = BarcodeUtil.Instance.GetZebraPrint("Organic green tea from the Jeju island", "123", "1", "$", 2);
        // With layout 2 the cut point is index 24. The next space after it is at index 26, so the
        // first line holds 26 characters.
        Assert.Contains("^FD" + NL + "Organic green tea from the" + NL + "^FS", zpl2);
        Assert.Contains("^FD" + NL + " Jeju island" + NL + "^FS", zpl2);

        string noSpace = BarcodeUtil.Instance.GetZebraPrint("Organic-green-tea-from-Jeju-island-500g", "123", "1", "$", 1);
        // With no space after the cut point, the name is cut hard at it: 32 characters with layout
        // 1, and 24 ("Organic-green-tea-from-J") with layout 2.
        Assert.Contains("^FD" + NL + "Organic-green-tea-from-Jeju-isla" + NL + "^FS", noSpace);
        Assert.Contains("^FD" + NL + "nd-500g" + NL + "^FS", noSpace);
        string noSpace2 = BarcodeUtil.Instance.GetZebraPrint("Organic-green-tea-from-Jeju", "123", "1", "$", 2);
        Assert.Contains("^FD" + NL + "Organic-green-tea-from-J" + NL + "^FS", noSpace2);

        string shortName = BarcodeUtil.Instance.GetZebraPrint("Organic green tea", "123", "1", "$", 2);
        // A short name with layout 2 gives this bar width and field origin. Layout 1 with a
        // 13-digit code gave ^BY2,2,100 at 240,110.
        Assert.Contains("^BY1,2,100" + NL + "^FO330,100^BC^FD", shortName);
    }

    [Fact]
    public void OtherDimensionsGiveNull()
    {
        Assert.Null(BarcodeUtil.Instance.GetZebraPrint("Tea", "123", "1", "$", 3));
    }
}
