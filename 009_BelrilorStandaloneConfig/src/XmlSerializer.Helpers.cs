using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Belrilor.Can.Contract;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// The writing and reading helpers the parts of the serializer share.
    /// </summary>
    public partial class XmlSerializer
    {
        /// <summary>
        /// Opens an element; <see cref="CloseSection"/> closes it.
        /// </summary>
        private static void StartSection(XmlWriter writer, string name)
        {
            writer.WriteStartElement(name);
        }

        /// <summary>
        /// Closes the element opened last.
        /// </summary>
        private static void CloseSection(XmlWriter writer)
        {
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes an attribute holding a path, relative to the directory of the configuration file
        /// when it is absolute.
        /// </summary>
        private void WriteAttribute(XmlWriter writer, string name, string value)
        {
            writer.WriteAttributeString(name, global::StandaloneConfig.PathUtility.GetRelativePath(value, Path.GetDirectoryName(configFilePath)));
        }

        /// <summary>
        /// Writes a bit timing in its raw form (controller registers) or its generic form (bit rate).
        /// </summary>
        private static void WriteBitTiming(ICanBitTiming timing, XmlWriter writer)
        {
            if (timing is ICanBitTimingRaw)
            {
                WriteBitTimingRaw(timing, writer);
            }
            else
            {
                WriteBitTimingGeneric(timing, writer);
            }
        }

        /// <summary>
        /// Reads the text of a child element as a value of the given type; an empty text gives null
        /// for a nullable type or a version.
        /// </summary>
        /// <param name="optional">Whether a missing element gives the type's default instead of an exception.</param>
        private static T ReadValue<T>(XmlNode node, string name, bool optional = false)
        {
            return ReadValue<T>(node, name, !optional, default(T));
        }

        /// <summary>
        /// Reads the text of a child element as a value of the given type.
        /// </summary>
        /// <param name="required">Whether a missing element throws; otherwise it gives <paramref name="defaultValue"/>.</param>
        private static T ReadValue<T>(XmlNode node, string name, bool required, T defaultValue)
        {
            XmlNode child = node.SelectSingleNode(name);
            if (child == null)
            {
                if (required)
                {
                    RaiseMissingNodeException(node.Name, name);
                }
                return defaultValue;
            }
            try
            {
                return ConvertText<T>(child.InnerText.Trim());
            }
            catch (Exception)
            {
                RaiseSerializationException(node.Name, name, child.InnerText);
                return defaultValue;
            }
        }

        /// <summary>
        /// Reads an attribute as text.
        /// </summary>
        /// <param name="optional">Whether a missing attribute gives an empty text instead of an exception.</param>
        internal static string GetAttribute(object node, string name, bool optional)
        {
            return GetAttribute<string>((XmlNode)node, name, !optional, String.Empty);
        }

        /// <summary>
        /// Reads an attribute as a value of the given type.
        /// </summary>
        /// <param name="optional">Whether a missing attribute gives the type's default instead of an exception.</param>
        internal static T GetAttribute<T>(XmlNode node, string name, bool optional = false)
        {
            return GetAttribute<T>(node, name, !optional, default(T));
        }

        /// <summary>
        /// Reads an attribute as a value of the given type: booleans as True or False, numbers in
        /// decimal or with 0x in hexadecimal, enumerations by name, time spans as XML durations.
        /// </summary>
        /// <param name="required">Whether a missing attribute throws; otherwise it gives <paramref name="defaultValue"/>.</param>
        internal static T GetAttribute<T>(XmlNode node, string name, bool required, T defaultValue)
        {
            XmlAttribute attribute = node.Attributes[name];
            if (attribute == null)
            {
                if (required)
                {
                    RaiseMissingAttributeException(node.Name, name);
                }
                return defaultValue;
            }
            try
            {
                return ConvertText<T>(attribute.Value);
            }
            catch (Exception)
            {
                RaiseAttributeSerializationException(node.Name, name, attribute.Value);
                return defaultValue;
            }
        }

        private static T ConvertText<T>(string text)
        {
            Type type = Nullable.GetUnderlyingType(typeof(T));
            if ((type != null || typeof(T) == typeof(Version)) && text.Length == 0)
            {
                return default(T);
            }
            type = type ?? typeof(T);
            if (type == typeof(TimeSpan))
            {
                return (T)(object)XmlConvert.ToTimeSpan(text);
            }
            if (type == typeof(Version))
            {
                return (T)(object)new Version(text);
            }
            return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString(text);
        }
    }

    /// <summary>
    /// Typed attribute readers on the nodes of a configuration file.
    /// </summary>
    internal static class XmlNodeExtensions
    {
        /// <summary>Reads a required attribute as an unsigned number.</summary>
        internal static uint GetAttrUnsigned(this XmlNode node, string name)
        {
            return XmlSerializer.GetAttribute<uint>(node, name);
        }

        /// <summary>Reads an attribute as a boolean; a missing optional one is false.</summary>
        internal static bool GetAttrBool(this XmlNode node, string name, bool optional = false)
        {
            return XmlSerializer.GetAttribute<bool>(node, name, optional);
        }

        /// <summary>Reads an attribute as a time span given as an XML duration.</summary>
        internal static TimeSpan GetAttrTimeSpan(this XmlNode node, string name, bool required, TimeSpan defaultValue)
        {
            return XmlSerializer.GetAttribute<TimeSpan>(node, name, required, defaultValue);
        }

        /// <summary>Reads an attribute as text; a missing optional one is empty.</summary>
        internal static string GetAttrStrDef(this XmlNode node, string name, bool optional)
        {
            return XmlSerializer.GetAttribute(node, name, optional);
        }
    }
}
