// Stand-in for the layout-XML serializer XmlXtraSerializer, which no package registry serves here:
// only the two members that Retail.Util calls. It writes and reads an object's public read/write
// properties of simple types (strings, numbers, bool, enums, DateTime, Color).
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace DevExpress.Utils.Serializing
{
    public class XmlXtraSerializer
    {
        /// <summary>
        /// Writes the properties as XML under a root that records appName; the stream stays open.
        /// </summary>
        public void SerializeObject(object obj, Stream stream, string appName)
        {
            XElement root = new XElement("XtraSerializer", new XAttribute("application", appName));
            foreach (PropertyInfo property in SimpleProperties(obj))
            {
                object value = property.GetValue(obj, null);
                if (value != null)
                {
                    root.Add(new XElement("property", new XAttribute("name", property.Name),
                                          TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value)));
                }
            }
            root.Save(stream);
        }

        public void DeserializeObject(object obj, Stream stream, string appName)
        {
            XElement root = XElement.Load(stream);
            foreach (PropertyInfo property in SimpleProperties(obj))
            {
                XElement element = root.Elements("property").FirstOrDefault(e => (string)e.Attribute("name") == property.Name);
                if (element != null)
                {
                    property.SetValue(obj, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(element.Value), null);
                }
            }
        }

        private static PropertyInfo[] SimpleProperties(object obj)
        {
            return obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                      .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType))
                      .ToArray();
        }

        private static bool IsSimple(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(Color);
        }
    }
}
