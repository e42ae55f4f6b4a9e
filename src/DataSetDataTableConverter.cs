/*
 * Json.NET converter for DataTable and DataSet. With IncludeSchema, which defaults to true, a
 * value is written as an object with a Schema property holding the XML schema and a Data property
 * holding the XML data, so column types survive the round trip. Reading rebuilds the object from
 * both parts. When IncludeSchema is off or the JSON lacks that shape, Json.NET's own DataTable and
 * DataSet handling is used. Any failure while reading the schema form retries with that default
 * handling.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Retail.Util
{
    public class DataSetDataTableConverter : JsonConverter
    {
        /// <summary>
        /// Fixed at construction. The parameterless constructor keeps true.
        /// </summary>
        public bool IncludeSchema { get; } = true;

        public DataSetDataTableConverter()
        {

        }

        public DataSetDataTableConverter(bool includeSchema)
        {
            IncludeSchema = includeSchema;
        }

        public override bool CanConvert(Type objectType)
        {
            // Matches the exact types only. A type derived from DataSet is not claimed.
            return (objectType == typeof(DataSet) || objectType == typeof(DataTable));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The whole token is read first so the catch can parse it again another way.
            JToken t = JToken.ReadFrom(reader);

            try
            {
                // The schema form is recognised only when the first property is Schema and the
                // last is Data. A JSON array has no properties, so both come out null and it takes
                // the default path.
                var firstProperty = t.First as JProperty;
                var secondProperty = t.Last as JProperty;

                if (IncludeSchema &&
                    firstProperty?.Name == "Schema" && secondProperty?.Name == "Data")
                {
                    if (objectType == typeof(DataTable))
                    {
                        DataTable dt = new DataTable();

                        using (StringReader reader1 = new StringReader(firstProperty.Value.ToString()))
                        {
                            // The schema is loaded before the data so ReadXml fills typed columns.
                            dt.ReadXmlSchema(reader1);
                        }

                        using (StringReader reader2 = new StringReader(secondProperty.Value.ToString()))
                        {
                            dt.ReadXml(reader2);
                        }
                        return dt;
                    }
                    else if (objectType == typeof(DataSet))
                    {
                        DataSet ds = new DataSet();

                        using (StringReader reader1 = new StringReader(firstProperty.Value.ToString()))
                        {
                            ds.ReadXmlSchema(reader1);
                        }

                        using (StringReader reader2 = new StringReader(secondProperty.Value.ToString()))
                        {
                            ds.ReadXml(reader2);
                        }
                        return ds;
                    }
                }
                else
                {
                    if (objectType == typeof(DataTable))
                    {
                        // Uses JsonConvert's default settings rather than the serializer passed
                        // in.
                        return JsonConvert.DeserializeObject<DataTable>(t.ToString());
                    }
                    else if (objectType == typeof(DataSet))
                    {
                        return JsonConvert.DeserializeObject<DataSet>(t.ToString());
                    }
                }
                // Any other objectType yields null.
                return null;
            }
            catch
            {
                // Reached, for example, when the Schema or Data text is not valid XML. The token
                // is then read as ordinary JSON.
                if (objectType == typeof(DataTable))
                {
                    return JsonConvert.DeserializeObject<DataTable>(t.ToString());
                }
                else if (objectType == typeof(DataSet))
                {
                    return JsonConvert.DeserializeObject<DataSet>(t.ToString());
                }
                return null;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (IncludeSchema)
            {
                if (value is DataTable)
                {
                    // Works on a copy so the rename and column changes below do not touch the
                    // caller's table.
                    DataTable dt = ((DataTable)value).Copy();

                    // XML serialisation of a table needs a name, so an unnamed table is written as
                    // "Table".
                    if (dt.TableName == string.Empty)
                        dt.TableName = "Table";

                    // ToList takes a snapshot so that removing columns does not disturb the loop.
                    foreach (DataColumn dataColumn in dt.Columns.OfType<DataColumn>().ToList())
                    {
                        if (dataColumn.DataType == typeof(DateTime))
                        {
                            // Unspecified mode writes dates without time-zone offsets, so they
                            // read back with the same clock values.
                            dataColumn.DateTimeMode = DataSetDateTime.Unspecified;
                        }
                        else if (dataColumn.DataType == typeof(DataRow))
                        {
                            // Columns holding DataRow objects are dropped from the output.
                            dt.Columns.Remove(dataColumn);
                        }
                    }

                    using (StringWriter sw1 = new StringWriter())
                    {
                        dt.WriteXmlSchema(sw1);

                        using (StringWriter sw2 = new StringWriter())
                        {
                            dt.WriteXml(sw2);

                            writer.WriteStartObject();

                            writer.WritePropertyName("Schema");
                            writer.WriteValue(sw1.ToString());

                            writer.WritePropertyName("Data");
                            writer.WriteValue(sw2.ToString());

                            writer.WriteEndObject();

                            return;
                        }
                    }
                }
                else if (value is DataSet)
                {
                    // Unlike the table branch, the DataSet is not copied, so the DateTimeMode
                    // changes are applied to the caller's DataSet.
                    DataSet ds = (DataSet)value;

                    foreach (DataTable dt in ds.Tables)
                    {
                        foreach (DataColumn dataColumn in dt.Columns)
                        {
                            if (dataColumn.DataType == typeof(DateTime))
                            {
                                dataColumn.DateTimeMode = DataSetDateTime.Unspecified;
                            }
                        }
                    }

                    writer.WriteStartObject();

                    writer.WritePropertyName("Schema");
                    writer.WriteValue(ds.GetXmlSchema());

                    writer.WritePropertyName("Data");
                    writer.WriteValue(ds.GetXml());

                    writer.WriteEndObject();

                    return;
                }
            }
            else
            {
                // A new serializer with default settings. Settings and converters on the
                // serializer passed in are not applied here.
                JsonSerializer serializerDefault = new JsonSerializer();
                serializerDefault.Serialize(writer, value);
            }
        }
    }
}
