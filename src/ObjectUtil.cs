/*
 * Groups general helpers around one lazily created instance: whole-graph cloning and
 * member-by-member copying through reflection and binary serialization, name-based property, field
 * and method lookup, XML and XmlXtraSerializer string conversion, enum name and value mapping,
 * compressed object bytes, and WinForms control and form lookup. The methods share no instance
 * state. CompressObject pairs with DeCompressObject, which relies on ReadFullStream, and the
 * deep-copy path reuses CopyObject for each member value. Most methods catch and rethrow with a
 * bare throw, so exceptions reach the caller with their original stack.
 */
namespace Retail.Util
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using DevExpress.Utils.Serializing;

    public class ObjectUtil
    {
        /// <summary>
        /// Created on the first read and returned on every later read; the private constructor
        /// makes this the only way to obtain an instance.
        /// </summary>
        public static ObjectUtil Instance
        {
            get
            {
                if (ObjectUtil.m_ObjectUtil == null)
                    ObjectUtil.m_ObjectUtil = new ObjectUtil();
                return ObjectUtil.m_ObjectUtil;
            }
        }
        private static ObjectUtil m_ObjectUtil = null;
        private ObjectUtil()
        {
        }
        /// <summary>
        /// True only for a null reference; IsNullObject gives the same result.
        /// </summary>
        public bool NullCheck(object obj)
        {
            return obj == null;
        }
        /// <summary>
        /// Clones the whole object graph by writing it to a memory stream and reading it back, so
        /// the object and everything it references must be binary-serializable or Serialize throws.
        /// The Clone streaming context lets serialization callbacks tell a copy apart from
        /// persistence. A null input returns null before any serialization happens.
        /// </summary>
        public object CopyObject(object obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    if (obj == null)
                        return null;
                    var formatter = new BinaryFormatter();
                    formatter.Context = new StreamingContext(StreamingContextStates.Clone);
                    formatter.Serialize(stream, obj);
                    // Rewinds to the start so Deserialize reads the bytes just written instead of
                    // starting at the end of the stream.
                    stream.Position = 0;
                    return formatter.Deserialize(stream);
                }
                catch
                {
                    throw;
                }
                finally
                {
                    stream.Close();
                }
            }
        }
        /// <summary>
        /// Copies every public property and field whose name also exists on the target, cloning
        /// each value through CopyObject so the target shares no references with the source.
        /// Members are matched by name only. Any member that cannot be read, cloned or written is
        /// skipped without error, such as a read-only or indexed property, a mismatched type or a
        /// non-serializable value. For example, a source with Name and Total and a target with Name
        /// and Id receives only Name. Returns the same target instance, and a null source or target
        /// throws from GetType.
        /// </summary>
        public object DeepCopyObjectValue(object sourceobject, object targetobject)
        {
            Type sourceType;
            Type targetType;
            try
            {
                sourceType = sourceobject.GetType();
                targetType = targetobject.GetType();

                Array.ForEach(sourceType.GetProperties(), sinfo =>
                {
                    PropertyInfo info = targetType.GetProperty(sinfo.Name);

                    if (info != null)
                    {
                        try
                        {
                            object value = CopyObject(sinfo.GetValue(sourceobject, null));
                            info.SetValue(targetobject, value, null);
                        }
                        catch
                        {
                        }

                    }
                });

                Array.ForEach(sourceType.GetFields(), sinfo =>
                {
                    FieldInfo info = targetType.GetField(sinfo.Name);

                    if (info != null)
                    {
                        try
                        {
                            object value = CopyObject(sinfo.GetValue(sourceobject));
                            info.SetValue(targetobject, value);
                        }
                        catch
                        {
                        }
                    }
                });

                return targetobject;
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Uses the same name matching as DeepCopyObjectValue but assigns the source values
        /// directly. Reference-typed members therefore end up shared: target and source point to
        /// the same list or child object, and a change made through one is visible through the
        /// other. Members that cannot be written or have mismatched types are again skipped.
        /// </summary>
        public object CopyObjectValue(object sourceobject, object targetobject)
        {
            Type sourceType;
            Type targetType;
            try
            {
                sourceType = sourceobject.GetType();
                targetType = targetobject.GetType();

                Array.ForEach(sourceType.GetProperties(), sinfo =>
                {
                    PropertyInfo info = targetType.GetProperty(sinfo.Name);

                    if (info != null)
                    {
                        try
                        {
                            info.SetValue(targetobject, sinfo.GetValue(sourceobject, null), null);
                        }
                        catch
                        {
                        }

                    }
                });

                Array.ForEach(sourceType.GetFields(), sinfo =>
                {
                    FieldInfo info = targetType.GetField(sinfo.Name);

                    if (info != null)
                    {
                        try
                        {
                            info.SetValue(targetobject, sinfo.GetValue(sourceobject));
                        }
                        catch
                        {
                        }
                    }
                });

                return targetobject;
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Looks up a public property by exact name on the object's runtime type. It returns null
        /// when no such property exists, and that result looks the same as a property whose value
        /// is null.
        /// </summary>
        public object GetPropertyByName(object obj, string name)
        {
            try
            {
                Type type = obj.GetType();
                PropertyInfo info = type.GetProperty(name);
                if (info == null)
                {
                    return null;
                }

                return info.GetValue(obj, null);
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Resolves a dotted path one segment at a time by splitting it at the first dot only. The
        /// head is read from src and the remainder is resolved on that result. For
        /// "Customer.Address.City" it reads Customer, then resolves "Address.City" on that value,
        /// then reads City. A null at any step, or a missing property, makes the whole result null
        /// instead of throwing.
        /// </summary>
        public object GetPropertyByNameNested(object src, string propName)
        {
            try
            {
                if (src == null) return null;
                if (propName == null) return null;

                if (propName.Contains("."))
                {
                    //support to get a sub property
                    string[] temp = propName.Split(new char[] { '.' }, 2);
                    return GetPropertyByNameNested(GetPropertyByNameNested(src, temp[0]), temp[1]);
                }
                PropertyInfo prop = src.GetType().GetProperty(propName);
                return prop != null ? prop.GetValue(src, null) : null;
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Field counterpart of GetPropertyByName: it searches public fields only and returns null
        /// when the name is not found.
        /// </summary>
        public object GetFieldByName(object obj, string name)
        {
            try
            {
                Type type = obj.GetType();
                FieldInfo info = type.GetField(name);
                if (info == null)
                {
                    return null;
                }

                return info.GetValue(obj);
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Serializes obj with an XmlSerializer built for the given type and returns the document
        /// text. A null obj gives an empty string instead of XML. Pass the same type to the string
        /// overload to read the text back.
        /// </summary>
        public string ConvertXmlString(Type type, object obj)
        {
            try
            {
                if (obj == null)
                {
                    return string.Empty;
                }

                using (MemoryStream stream = new MemoryStream())
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    serializer.Serialize(stream, obj);
                    // Rewinds so the reader starts at the first byte written. The StreamReader
                    // decodes as UTF-8 by default and honours a byte-order mark.
                    stream.Position = 0;
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Reverses the overload above: null or empty text returns null, otherwise the XML is
        /// parsed and deserialized as the given type, and the caller must cast the result.
        /// </summary>
        public object ConvertXmlString(Type type, string xmlstring)
        {
            try
            {
                if (string.IsNullOrEmpty(xmlstring)) return null;

                using (TextReader reader = new StringReader(xmlstring))
                {
                    XmlSerializer serializer = new XmlSerializer(type);
                    var reader2 = XmlReader.Create(reader);
                    return serializer.Deserialize(reader2);
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Writes obj through XmlXtraSerializer under appName and returns the result as text.
        /// DeserialiseDevexpressXmlString reads it back when given the same appName.
        /// </summary>
        public string SerializeDevExpressXmlString(object obj, string appName)
        {
            try
            {
                var serializer = new XmlXtraSerializer();

                using (MemoryStream stream = new MemoryStream())
                {
                    serializer.SerializeObject(obj, stream, appName);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        // The reader is created before this rewind, but nothing is read until
                        // ReadToEnd, so resetting the position here still takes effect in time.
                        stream.Position = 0;
                        return reader.ReadToEnd();
                    }
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Loads the text into the existing obj instead of creating a new object. The string is
        /// first turned into UTF-8 bytes because the serializer reads from a stream.
        /// </summary>
        public void DeserialiseDevexpressXmlString(object obj, string xmlStr, string appName)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(StringToUTF8ByteArray(xmlStr)))
                {
                    var serializer = new XmlXtraSerializer();
                    serializer.DeserializeObject(obj, stream, appName);
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Encodes the whole string as UTF-8 with no byte-order mark; a null string throws
        /// ArgumentNullException.
        /// </summary>
        public byte[] StringToUTF8ByteArray(string pXmlString)
        {
            try
            {
                UTF8Encoding encoding = new UTF8Encoding();
                return encoding.GetBytes(pXmlString);
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Only the runtime type of enval is used; its current value is ignored. str must be an
        /// exact, case-sensitive member name. A numeric string such as "2", or a name in different
        /// case, is not defined as a name and yields -1.
        /// </summary>
        public int FindEnumAttribute(Enum enval, string str)
        {
            int value;
            if (Enum.IsDefined(enval.GetType(), str))
            {
                value = (int)Enum.Parse(enval.GetType(), str);
            }
            else
            {
                value = -1;
            }
            return value;
        }
        /// <summary>
        /// Turns numeric text into the member name that has that value, so "3" gives the name of
        /// the member whose value is 3. Empty or null text gives an empty string, and a number that
        /// matches no member gives null from Enum.GetName.
        /// </summary>
        public string GetEnumName(Type type, string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value)) return "";
                return Enum.GetName(type, ConvertUtil.Instance.ToInt32(value));
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Type-based variant of FindEnumAttribute that also returns -1 for names that are not
        /// defined; a null name throws from IsDefined.
        /// </summary>
        public int GetEnumValue(Type type, string name)
        {
            try
            {
                if (!Enum.IsDefined(type, name)) return -1;
                return (int)Enum.Parse(type, name);
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Returns the boxed enum member instead of its number, or null when the name is not
        /// defined, so callers can cast the result straight to the enum type.
        /// </summary>
        public object GetEnumObject(Type type, string name)
        {
            try
            {
                if (!Enum.IsDefined(type, name)) return null;
                return Enum.Parse(type, name);
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Searches depth-first below container: each child's own name is compared before its
        /// descendants are searched, and the first match found is returned. The container itself is
        /// never compared. Names use ordinal, case-sensitive equality. A null result means no
        /// control in the tree has that name.
        /// </summary>
        public Control FindControlByName(Control container, string controlname)
        {
            try
            {
                foreach (Control control in container.Controls)
                {
                    if (control.Name == controlname) return control;
                    if (control.Controls.Count > 0)
                    {
                        Control findInstence = FindControlByName(control, controlname);
                        // A subtree without a match must not end the search, so the loop moves on
                        // to the next sibling.
                        if (findInstence == null) continue;
                        return findInstence;
                    }
                }
                return null;
            }
            catch 
            {
                throw;
            }
        }
        public bool IsNullObject(object obj)
        {
            return (obj == null);
        }
#pragma warning disable SYSLIB0011 // Type or member is obsolete
        /// <summary>
        /// Binary-serializes obj, then deflate-compresses the bytes; DeCompressObject reverses both
        /// steps.
        /// </summary>
        public byte[] CompressObject(object obj)
        {
            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                using (MemoryStream ms = new MemoryStream())
                {
                    bf.Serialize(ms, obj);
                    byte[] objectByteArray = ms.ToArray();
                    using (MemoryStream memoryStreamOutput = new MemoryStream())
                    {
                        using (System.IO.Compression.DeflateStream dfStream = new System.IO.Compression.DeflateStream(memoryStreamOutput, System.IO.Compression.CompressionMode.Compress))
                        {
                            dfStream.Write(objectByteArray, 0, objectByteArray.Length);
                            dfStream.Flush();
                            // Closing the deflate stream writes its final block, and output read
                            // before this point would be truncated. Closing it also closes
                            // memoryStreamOutput, but ToArray still works on a closed
                            // MemoryStream.
                            dfStream.Close();
                        }
                        return memoryStreamOutput.ToArray();
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Inflates bytes produced by CompressObject and deserializes the object from them; the
        /// caller must cast the result. Input that is not deflate data, or not a serialized object,
        /// makes the read or Deserialize throw.
        /// </summary>
        public object DeCompressObject(byte[] stringByte)
        {
            try
            {
                using (MemoryStream memoryStreamInput = new MemoryStream(stringByte))
                {

                    memoryStreamInput.Seek(0, SeekOrigin.Begin);
                    // leaveOpen is true, so disposing the deflate stream does not close
                    // memoryStreamInput; the outer using disposes it instead.
                    using (System.IO.Compression.DeflateStream dfStream = new System.IO.Compression.DeflateStream(memoryStreamInput, System.IO.Compression.CompressionMode.Decompress, true))
                    {
                        // The whole decompressed payload is copied out first because its inflated
                        // length is not known in advance.
                        byte[] dataTemp = ReadFullStream(dfStream);
                        dfStream.Flush();
                        dfStream.Close();
                        using (MemoryStream memoryStreamOutput = new MemoryStream(dataTemp))
                        {
                            memoryStreamOutput.Seek(0, System.IO.SeekOrigin.Begin);
                            BinaryFormatter bf = new BinaryFormatter();
                            return bf.Deserialize(memoryStreamOutput);
                        }
                    }
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Reads from the stream's current position until Read reports 0, then returns everything
        /// read. Read may return fewer bytes than requested, so each pass keeps only count bytes.
        /// For example, 5000 bytes arrive as 2048, 2048 and 904, and the following 0 ends the loop.
        /// The stream is left at its end and is not closed.
        /// </summary>
        public byte[] ReadFullStream(System.IO.Stream stream)
        {
            byte[] buffer;
            try
            {
                buffer = new byte[2048];
                using (MemoryStream ms = new MemoryStream())
                {
                    while (true)
                    {
                        int count = stream.Read(buffer, 0, buffer.Length);
                        if (count > 0)
                        {
                            ms.Write(buffer, 0, count);
                        }
                        else
                        {
                            return ms.ToArray();
                        }
                    }
                }
            }
            catch 
            {
                throw;
            }
        }
#pragma warning restore SYSLIB0011 // Type or member is obsolete
        /// <summary>
        /// Finds the topmost form above form. An MDI child returns its MDI parent at once;
        /// otherwise the Owner chain is climbed until a form with no owner is reached, and that
        /// form is returned. If C is owned by B and B by A, the result is A. A form with neither
        /// owner nor MDI parent returns itself.
        /// </summary>
        public Form GetOrigialOwner(Form form)
        {
            try
            {
                if (form.IsMdiChild)
                {
                    return form.MdiParent;
                }
                else
                {
                    if (form.Owner == null)
                    {
                        return form;
                    }
                    else
                    {
                        return GetOrigialOwner(form.Owner);
                    }
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Sleep and DoEvents let pending window messages run first, so Form.ActiveForm reflects a
        /// recent activation. Queued event handlers may also run before this returns, so the method
        /// belongs on the UI thread.
        /// </summary>
        public Form GetActiveForm(Form form)
        {
            try
            {
                System.Threading.Thread.Sleep(1);
                System.Windows.Forms.Application.DoEvents();
                Form activeForm = Form.ActiveForm;
                // When no form of this application is active, form is used as the fallback; a null
                // form then yields null.
                if (activeForm == null)
                {
                    activeForm = form;
                }
                // An MDI container is replaced by its active child when one exists, so callers get
                // the form the user is working in.
                if (activeForm != null && activeForm.IsMdiContainer)
                {
                    if (activeForm.ActiveMdiChild != null)
                    {
                        activeForm = activeForm.ActiveMdiChild;
                    }
                }
                return activeForm;
            }
            catch 
            {
                throw;
            }
        }
        public MethodInfo GetMethodInfo(object obj, string methodName)
        {
            return this.GetMethodInfo(obj.GetType(), methodName);
        }
        /// <summary>
        /// Tries the default public lookup first, which uses exact case and finds instance or
        /// static methods. It then falls back to a case-insensitive search that also covers
        /// non-public instance methods. Null means neither search found the method, and an
        /// overloaded name makes GetMethod throw AmbiguousMatchException.
        /// </summary>
        public MethodInfo GetMethodInfo(Type type, string methodName)
        {
            try
            {
                MethodInfo info = type.GetMethod(methodName);
                if (info == null)
                {
                    info = type.GetMethod(methodName,
                        BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                return info;
            }
            catch 
            {
                throw;
            }
        }
        public void SetObjectProperties(object obj, Dictionary<string, object> props)
        {
            this.SetObjectProperties(obj, obj.GetType(), props);
        }
        /// <summary>
        /// Sets each dictionary entry as a public property of type on obj. A key with no matching
        /// property makes GetProperty return null and the call throw, and properties set before
        /// that entry keep their new values. type may differ from obj's runtime type, for example a
        /// base class whose properties are to be used.
        /// </summary>
        public void SetObjectProperties(object obj, Type type, Dictionary<string, object> props)
        {
            try
            {
                foreach (var p in props)
                {
                    type.GetProperty(p.Key).SetValue(obj, p.Value);
                }
            }
            catch 
            {
                throw;
            }
        }
        /// <summary>
        /// Returns a shuffled copy of dtt and leaves dtt itself unchanged. Each row of the copy
        /// gets a random SortBy from 1 to 499, because Next's upper bound is exclusive. The default
        /// view sorts ascending on SortBy, and ToTable builds the new table in that order, with the
        /// SortBy column kept. Columns are made writable first so an existing read-only SortBy can
        /// be overwritten.
        /// </summary>
        public DataTable RandomizeDataTableSort(DataTable dtt)
        {
            try
            {
                DataTable dttResult = dtt.Copy();
                if (!dttResult.Columns.Contains("SortBy"))
                {
                    dttResult.Columns.Add("SortBy", typeof(int));
                }
                foreach (DataColumn col in dttResult.Columns)
                {
                    col.ReadOnly = false;
                }
                Random random = new Random();
                foreach (DataRow row in dttResult.Rows)
                {
                    row["SortBy"] = random.Next(1, 500);
                }

                var dv = dttResult.DefaultView;
                dv.Sort = "SortBy";
                return dv.ToTable();
            }
            catch 
            {
                throw;
            }
        }
    }
}
