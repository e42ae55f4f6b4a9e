/*
 * Round-trips DataTables and DataSets through Json.NET with DataSetDataTableConverter, once with
 * its default schema-carrying output and once with plain output. Sales builds a fresh two-row
 * table with int, string and DateTime columns for each test.
 */
using Newtonsoft.Json;
using Retail.Util;
using System;
using System.Data;
using Xunit;

public class DataTests
{
    private static DataTable Sales()
    {
        var table = new DataTable("Sales");
        table.Columns.Add("Id", typeof(int));
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("When", typeof(DateTime));
        table.Rows.Add(1, "Tea", new DateTime(2024, 3, 5, 10, 0, 0));
        table.Rows.Add(2, "Coffee", new DateTime(2024, 3, 6, 11, 0, 0));
        return table;
    }

    [Fact]
    public void TableWithSchemaKeepsItsTypes()
    {
        // By default the JSON is an object whose Schema part restores the column types, so Id
        // comes back as int and When as DateTime rather than as text.
        string json = JsonConvert.SerializeObject(Sales(), new DataSetDataTableConverter());
        Assert.StartsWith("{\"Schema\":", json);

        var back = JsonConvert.DeserializeObject<DataTable>(json, new DataSetDataTableConverter());
        Assert.Equal(typeof(int), back.Columns["Id"].DataType);
        Assert.Equal("Coffee", back.Rows[1]["Name"]);
        Assert.Equal(new DateTime(2024, 3, 6, 11, 0, 0), back.Rows[1]["When"]);
    }

    [Fact]
    public void TableWithoutSchemaIsPlainJson()
    {
        // Passing false writes the rows as a bare array of objects, which still reads back into a
        // two-row table.
        var converter = new DataSetDataTableConverter(false);
        string json = JsonConvert.SerializeObject(Sales(), converter);
        Assert.StartsWith("[{\"Id\":1,\"Name\":\"Tea\"", json);

        var back = JsonConvert.DeserializeObject<DataTable>(json, converter);
        Assert.Equal(2, back.Rows.Count);
        Assert.Equal("Tea", back.Rows[0]["Name"]);
    }

    [Fact]
    public void DataSetBothWays()
    {
        var set = new DataSet("Shop");
        set.Tables.Add(Sales());

        // A DataSet round-trips with both settings, keeping its tables reachable by name.
        var back = JsonConvert.DeserializeObject<DataSet>(JsonConvert.SerializeObject(set, new DataSetDataTableConverter()), new DataSetDataTableConverter());
        Assert.Equal(typeof(int), back.Tables["Sales"].Columns["Id"].DataType);
        Assert.Equal(2, back.Tables["Sales"].Rows.Count);

        var plain = JsonConvert.DeserializeObject<DataSet>(JsonConvert.SerializeObject(set, new DataSetDataTableConverter(false)), new DataSetDataTableConverter(false));
        Assert.Equal("Coffee", plain.Tables["Sales"].Rows[1]["Name"]);
    }
}
