#nullable enable

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace ZidUtilities.CommonCode
{
    /// <summary>
    /// Saving an object to an XML file and reading it back. The file names the type it holds,
    /// so the reader needs only the path. Each public read-write property is an element named
    /// after it: strings, numbers, booleans, enums, Guids and dates as text, lists as
    /// <c>Item</c> children, other classes as nested elements; a null value is an empty
    /// element with <c>nil="true"</c>. Reading starts from a new instance (so a property the
    /// file lacks keeps its initial value) and replaces each list whole, so a list comes back
    /// with exactly the saved items.
    /// </summary>
    public static class Extensions
    {
        private const string TypeAttribute = "type";
        private const string VersionAttribute = "version";
        private const string NilAttribute = "nil";
        private const string ItemElement = "Item";

        /// <summary>
        /// Writes <paramref name="value"/> to <paramref name="path"/> under a root element named
        /// <paramref name="root"/> that carries its type and the format <paramref name="version"/>.
        /// </summary>
        public static void SerializeToXmlFile(this object? value, string path, string root, int version)
        {
            XElement rootElement = new XElement(root);
            if (value != null)
            {
                Type type = value.GetType();
                // Full name plus assembly simple name, without version, so Type.GetType still
                // resolves the type after the assembly's version changes.
                rootElement.SetAttributeValue(TypeAttribute, type.FullName + ", " + type.Assembly.GetName().Name);
            }
            // The version is written even when the value is null.
            rootElement.SetAttributeValue(VersionAttribute, version.ToString(CultureInfo.InvariantCulture));
            if (value != null)
            {
                WriteValue(rootElement, value);
            }

            string? directory = Path.GetDirectoryName(path);
            // For a bare file name, GetDirectoryName returns empty and no folder is created.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = new UTF8Encoding(false);
            // Entitized carriage returns in values survive reading instead of being normalized to
            // line feeds.
            settings.NewLineHandling = NewLineHandling.Entitize;
            using (XmlWriter writer = XmlWriter.Create(path, settings))
            {
                new XDocument(rootElement).Save(writer);
            }
        }

        /// <summary>
        /// Reads back an object written by <see cref="SerializeToXmlFile"/>: an instance of the
        /// type the file names, or null when the file holds none. The file's version is written
        /// for later formats to tell; format <paramref name="version"/> 1 reads it as it is.
        /// </summary>
        public static object? DeserializeFromXmlFile(string path, int version)
        {
            // PreserveWhitespace keeps whitespace-only or padded string values. Without it, a
            // value of "  " would read back as empty.
            XDocument document = XDocument.Load(path, LoadOptions.PreserveWhitespace);
            XElement rootElement = document.Root;
            string? typeName = (string?)rootElement.Attribute(TypeAttribute);
            // A missing type attribute means null was saved.
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }

            // throwOnError true: an unresolvable type throws instead of returning null.
            Type type = Type.GetType(typeName, true);
            return ReadValue(rootElement, type);
        }

        private static void WriteProperties(XElement element, object value)
        {
            foreach (PropertyInfo property in GetProperties(value.GetType()))
            {
                XElement child = new XElement(property.Name);
                // Readers match elements by name, so property order in the file does not matter.
                WriteValue(child, property.GetValue(value, null));
                element.Add(child);
            }
        }

        private static void WriteValue(XElement element, object? value)
        {
            if (value == null)
            {
                element.SetAttributeValue(NilAttribute, "true");
                return;
            }

            Type type = value.GetType();
            if (IsText(type))
            {
                element.Value = ToText(value);
                return;
            }

            if (value is IList list)
            {
                foreach (object? item in list)
                {
                    XElement itemElement = new XElement(ItemElement);
                    WriteValue(itemElement, item);
                    element.Add(itemElement);
                }
                return;
            }

            WriteProperties(element, value);
        }

        private static object? ReadValue(XElement element, Type type)
        {
            // The nil check comes first, so a saved null string reads back as null, not as "".
            if ((string?)element.Attribute(NilAttribute) == "true")
            {
                return null;
            }

            // Nullable<T> is read as T.
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            if (IsText(underlying))
            {
                return FromText(element.Value, underlying);
            }

            if (type.IsArray || type.IsInterface || typeof(IList).IsAssignableFrom(type))
            {
                Type itemType = type.IsArray ? type.GetElementType()! : type.IsGenericType ? type.GetGenericArguments()[0] : typeof(object);
                Type listType = typeof(List<>).MakeGenericType(itemType);
                // Arrays and interfaces are filled through a List<T>. A concrete list type needs a
                // parameterless constructor.
                IList list = (IList)Activator.CreateInstance(type.IsArray || type.IsInterface ? listType : type);
                foreach (XElement itemElement in element.Elements(ItemElement))
                {
                    list.Add(ReadValue(itemElement, itemType));
                }
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(itemType, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }
                return list;
            }

            // nonPublic true also allows a private parameterless constructor. A type with none
            // throws MissingMethodException.
            object value = Activator.CreateInstance(type, true);
            Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo property in GetProperties(type))
            {
                properties[property.Name] = property;
            }
            foreach (XElement child in element.Elements())
            {
                // Elements the type does not know are ignored. Properties absent from the file
                // keep their constructor values.
                if (properties.TryGetValue(child.Name.LocalName, out PropertyInfo property))
                {
                    // Read as the declared property type, so properties found only on a saved
                    // subclass are dropped.
                    property.SetValue(value, ReadValue(child, property.PropertyType), null);
                }
            }
            return value;
        }

        private static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // Both accessors must be public. A property with a private setter has CanWrite
                // true but a null GetSetMethod(), so it is neither written nor read.
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                    && property.GetGetMethod() != null && property.GetSetMethod() != null)
                {
                    yield return property;
                }
            }
        }

        private static bool IsText(Type type)
        {
            // decimal, Guid, DateTime and TimeSpan are not primitive types, so they are listed
            // separately.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(Guid) || type == typeof(DateTime) || type == typeof(TimeSpan);
        }

        private static string ToText(object value)
        {
            if (value is DateTime dateTime)
            {
                // RoundtripKind keeps the Kind: UTC values end in Z, and local values carry their
                // offset.
                return XmlConvert.ToString(dateTime, XmlDateTimeSerializationMode.RoundtripKind);
            }
            if (value is TimeSpan timeSpan)
            {
                return XmlConvert.ToString(timeSpan);
            }
            if (value is double number)
            {
                // "R" writes as many digits as needed to read back the same value.
                return number.ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is float single)
            {
                return single.ToString("R", CultureInfo.InvariantCulture);
            }
            // Enums are excluded here so they are written by name and read with Enum.Parse.
            if (value is IFormattable formattable && !(value is Enum))
            {
                // Invariant culture writes 1.5m as "1.5", never "1,5", so files read the same on
                // every machine.
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }

        private static object FromText(string text, Type type)
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                // Enum.Parse is case-sensitive, and a name no longer in the enum throws.
                return Enum.Parse(type, text);
            }
            if (type == typeof(Guid))
            {
                return new Guid(text);
            }
            if (type == typeof(DateTime))
            {
                return XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
            }
            if (type == typeof(TimeSpan))
            {
                return XmlConvert.ToTimeSpan(text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
