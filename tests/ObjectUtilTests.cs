/*
 * Covers the reflection, copying, serialisation, enum and DataTable helpers of ObjectUtil. Item is
 * serialisable and nests another Item plus a public list field, which lets the tests tell deep
 * copies from shared references; LayoutSettings holds one property of each value kind the layout
 * XML round trip has to preserve.
 */
using Retail.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

public class ObjectUtilTests
{
    [Serializable]
    public class Item
    {
        public string Name { get; set; }
        public Item Inner { get; set; }
        public List<int> Sizes = new List<int>();
        public string GetName() { return Name; }
    }

    public class LayoutSettings
    {
        public string Title { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public DayOfWeek Day { get; set; }
        public DateTime Saved { get; set; }
        public Color Back { get; set; }
        public decimal Rate { get; set; }
    }

    private readonly ObjectUtil util = ObjectUtil.Instance;

    [Fact]
    public void CopiesAreSeparateOrSharedAsNamed()
    {
        var item = new Item { Name = "Tea", Inner = new Item { Name = "Leaf" } };
        item.Sizes.Add(1);

        // CopyObject gives a fully separate copy, so changes to its list and nested Item leave the
        // original untouched; null copies to null.
        var copy = (Item)util.CopyObject(item);
        copy.Sizes.Add(2);
        copy.Inner.Name = "Bag";
        Assert.Equal(new[] { 1 }, item.Sizes);
        Assert.Equal("Leaf", item.Inner.Name);
        Assert.Null(util.CopyObject(null));

        // DeepCopyObjectValue fills the given target with the values and a new list holding the
        // same items, while CopyObjectValue copies references, sharing the list and the nested
        // Item.
        var deep = (Item)util.DeepCopyObjectValue(item, new Item());
        Assert.Equal("Tea", deep.Name);
        Assert.NotSame(item.Sizes, deep.Sizes);
        Assert.Equal(item.Sizes, deep.Sizes);

        var shallow = (Item)util.CopyObjectValue(item, new Item());
        Assert.Same(item.Sizes, shallow.Sizes);
        Assert.Same(item.Inner, shallow.Inner);
    }

    [Fact]
    public void ReflectionLookups()
    {
        var item = new Item { Name = "Tea", Inner = new Item { Name = "Leaf" } };
        Assert.Equal("Tea", util.GetPropertyByName(item, "Name"));
        Assert.Null(util.GetPropertyByName(item, "Missing"));
        // The nested lookup follows a dotted path and returns null when any step is missing.
        Assert.Equal("Leaf", util.GetPropertyByNameNested(item, "Inner.Name"));
        Assert.Null(util.GetPropertyByNameNested(item, "Missing.Name"));
        // Field lookup returns the field's own object, not a copy.
        Assert.Same(item.Sizes, util.GetFieldByName(item, "Sizes"));
        Assert.Null(util.GetFieldByName(item, "Missing"));

        util.SetObjectProperties(item, new Dictionary<string, object> { { "Name", "Coffee" } });
        Assert.Equal("Coffee", item.Name);
        // The overload with an explicit type can also set a property to null.
        util.SetObjectProperties(item, typeof(Item), new Dictionary<string, object> { { "Inner", null } });
        Assert.Null(item.Inner);

        Assert.Equal("GetName", util.GetMethodInfo(item, "GetName").Name);
        // Method lookup by type ignores case.
        Assert.Equal("GetName", util.GetMethodInfo(typeof(Item), "getname").Name);
        Assert.True(util.NullCheck(null));
        Assert.False(util.IsNullObject(item));
    }

    [Fact]
    public void XmlSerialisationBothWays()
    {
        // ConvertXmlString serialises an object or parses XML back depending on the second
        // argument; a null object gives empty text and empty text gives null.
        string xml = util.ConvertXmlString(typeof(Item), new Item { Name = "Tea" });
        Assert.Contains("<Name>Tea</Name>", xml);
        Assert.Equal("Tea", ((Item)util.ConvertXmlString(typeof(Item), xml)).Name);
        Assert.Equal("", util.ConvertXmlString(typeof(Item), (object)null));
        Assert.Null(util.ConvertXmlString(typeof(Item), ""));
        // é takes two UTF-8 bytes, so two characters yield three bytes.
        Assert.Equal(new byte[] { 0x41, 0xC3, 0xA9 }, util.StringToUTF8ByteArray("Aé"));
    }

    [Fact]
    public void SettingsAsLayoutXml()
    {
        var saved = new LayoutSettings
        {
            Title = "Sales <grid>", Width = 640, Visible = true, Day = DayOfWeek.Friday,
            Saved = new DateTime(2024, 3, 5, 10, 45, 30), Back = Color.FromArgb(128, 10, 20, 30), Rate = 1.25m
        };
        // The layout name is written into the XML, and the same name is passed when loading.
        string xml = util.SerializeDevExpressXmlString(saved, "BackOffice");
        Assert.Contains("BackOffice", xml);

        var loaded = new LayoutSettings();
        util.DeserialiseDevexpressXmlString(loaded, xml, "BackOffice");
        // Text with angle brackets, the enum, the DateTime to the second, the colour with its
        // alpha of 128 and the decimal all survive the round trip.
        Assert.Equal(saved.Title, loaded.Title);
        Assert.Equal(saved.Width, loaded.Width);
        Assert.True(loaded.Visible);
        Assert.Equal(saved.Day, loaded.Day);
        Assert.Equal(saved.Saved, loaded.Saved);
        Assert.Equal(saved.Back.ToArgb(), loaded.Back.ToArgb());
        Assert.Equal(saved.Rate, loaded.Rate);
    }

    [Fact]
    public void EnumLookups()
    {
        // The first argument only supplies the enum type; a known name resolves to its numeric
        // value and an unknown one to -1.
        Assert.Equal(5, util.FindEnumAttribute(DayOfWeek.Monday, "Friday"));
        Assert.Equal(-1, util.FindEnumAttribute(DayOfWeek.Monday, "Someday"));
        // GetEnumName maps numeric text to the member name and empty text to empty text;
        // GetEnumObject returns null for an unknown name.
        Assert.Equal("Tuesday", util.GetEnumName(typeof(DayOfWeek), "2"));
        Assert.Equal("", util.GetEnumName(typeof(DayOfWeek), ""));
        Assert.Equal(0, util.GetEnumValue(typeof(DayOfWeek), "Sunday"));
        Assert.Equal(-1, util.GetEnumValue(typeof(DayOfWeek), "Someday"));
        Assert.Equal(DayOfWeek.Friday, util.GetEnumObject(typeof(DayOfWeek), "Friday"));
        Assert.Null(util.GetEnumObject(typeof(DayOfWeek), "Someday"));
    }

    [Fact]
    public void CompressionRoundTrip()
    {
        var item = new Item { Name = new string('x', 5000) };
        // 5000 repeated characters must pack below 1000 bytes and unpack to the same object.
        byte[] packed = util.CompressObject(item);
        Assert.True(packed.Length < 1000);
        Assert.Equal(item.Name, ((Item)util.DeCompressObject(packed)).Name);

        byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
        // ReadFullStream returns every byte of the stream, all 5000 here.
        Assert.Equal(data, util.ReadFullStream(new MemoryStream(data)));
    }

    [Fact]
    public void ShuffledTableKeepsItsRowsSortedBySortBy()
    {
        var table = new DataTable();
        table.Columns.Add("Id", typeof(int)).ReadOnly = true;
        for (int i = 0; i < 50; i++)
            table.Rows.Add(i);

        // The result keeps every original row plus a SortBy column in ascending order, so reading
        // it row by row gives the random order; the input table gains no column, and its read-only
        // Id column does not get in the way.
        DataTable shuffled = util.RandomizeDataTableSort(table);
        Assert.Equal(Enumerable.Range(0, 50), shuffled.Rows.Cast<DataRow>().Select(r => (int)r["Id"]).OrderBy(i => i));
        int[] keys = shuffled.Rows.Cast<DataRow>().Select(r => (int)r["SortBy"]).ToArray();
        Assert.Equal(keys.OrderBy(k => k), keys);
        Assert.False(table.Columns.Contains("SortBy"));
    }
}
