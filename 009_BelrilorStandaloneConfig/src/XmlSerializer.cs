/*
 * Writes a standalone device configuration to an XML file. The public static Serialize checks its
 * arguments, builds an instance bound to the absolute file path, and opens an XmlWriter on that
 * path with the shared static settings. The instance then writes one DeviceConfig root element
 * with a fixed sequence of children: versions, name, description, the file's own path, download
 * flags as attributes, and the application and control item lists. Writing also stamps the
 * caller's config object with the executing assembly's version. The private Raise helpers each
 * throw a SerializationException whose message names the node path.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Text;
using System.Xml;
using Belrilor.Logging;

namespace Belrilor.StandaloneConfig
{
    public partial class XmlSerializer
    {
        /// <summary>
        /// Public extension string for config files; the shown code does not add it to the path, so
        /// callers pass the complete file name.
        /// </summary>
        public const String FileExtension = ".sdcfg";

        /// <summary>
        /// Absolute form of the target path, fixed at construction; it is both where the file is
        /// written and the text of the FilePath element.
        /// </summary>
        private readonly String configFilePath;
        private readonly ILogger logger;

        /// <summary>
        /// Shared by every instance: UTF-16 output with an XML declaration, tab indentation and
        /// line breaks normalised to Environment.NewLine. CloseOutput set to true means disposing
        /// the writer also closes the file it opened.
        /// </summary>
        private static XmlWriterSettings writerSettings = new XmlWriterSettings
        {
            Encoding = Encoding.Unicode,
            OmitXmlDeclaration = false,
            CloseOutput = true,
            ConformanceLevel = ConformanceLevel.Document,
            Indent = true,
            IndentChars = "\t",
            NewLineChars = Environment.NewLine,
            NewLineOnAttributes = false,
            NewLineHandling = NewLineHandling.Replace
        };

        /// <summary>
        /// Both arguments are required, and either one being null throws ArgumentNullException.
        /// This is also where the public Serialize's logger check takes place.
        /// </summary>
        protected XmlSerializer(String configFilePath, ILogger logger)
        {
            if (null == configFilePath)
            {
                throw new ArgumentNullException("configFilePath");
            }

            if (null == logger)
            {
                throw new ArgumentNullException("logger");
            }

            //store the full path to the file (a relative path might not point
            // to the same file later, because the current directory has changed)
            this.configFilePath = Path.GetFullPath(configFilePath);
            this.logger = logger;
        }

        private static void RaiseMissingNodeException(String node, String childNode)
        {
            // The message joins node and child with a slash, so node "DeviceConfig" with child
            // "Name" gives "Missing XML node 'DeviceConfig/Name'".
            throw new SerializationException(String.Format("Missing XML node '{0}'", node + "/" + childNode));
        }

        private static void RaiseMissingAttributeException(String node, String attribute)
        {
            // The message joins node and attribute with '@', so "DownloadFlags" and "Verify" give
            // "Missing XML attribute 'DownloadFlags@Verify'".
            throw new SerializationException(String.Format("Missing XML attribute '{0}'", node + "@" + attribute));
        }

        private static void RaiseSerializationException(String node, String childNode, String value)
        {
            // The message carries only the node path, not the value passed in.
            throw new SerializationException(String.Format("Failed to parse XML node '{0}'", node + "/" + childNode));
        }

        private static void RaiseAttributeSerializationException(String node, String attribute, String value)
        {
            throw new SerializationException(String.Format("Failed to parse XML attribute '{0}'", node + "@" + attribute));
        }

        /// <summary>
        /// Serializes the standalone device config to an XML file
        /// </summary>
        /// <param name="deviceConfig">standalone device config</param>
        /// <param name="path">Config file path</param>
        /// <param name="logger">Logger</param>
        public static void Serialize(StandaloneDeviceConfig deviceConfig, String path, ILogger logger)
        {
            // The path is checked here before the constructor calls Path.GetFullPath on it. A null
            // logger is rejected by the constructor.
            if (null == deviceConfig)
            {
                throw new ArgumentNullException("deviceConfig");
            }

            if (null == path)
            {
                throw new ArgumentNullException("path");
            }

            XmlSerializer serializer = new XmlSerializer(path, logger);
            serializer.InternalSerialize(deviceConfig);
        }

        private void InternalSerialize(StandaloneDeviceConfig deviceConfig)
        {
            // XmlWriter.Create creates or overwrites the file. Leaving the using block disposes
            // the writer, which flushes the output and closes the file.
            using (XmlWriter xmlWriter = XmlWriter.Create(configFilePath, writerSettings))
            {
                Serialize(deviceConfig, xmlWriter);
            }
        }

        private void Serialize(StandaloneDeviceConfig deviceConfig, XmlWriter xmlWriter)
        {
            deviceConfig.BinaryFormatVersion = new Version(Assembly.GetExecutingAssembly().GetName().Version.ToString());

            // Children are written in a fixed order inside this root, and the root is closed after
            // ControlItems.
            xmlWriter.WriteStartElement("DeviceConfig");
            {
                // Format version
                xmlWriter.WriteStartElement("FormatVersion");
                {
                    xmlWriter.WriteString(deviceConfig.BinaryFormatVersion.ToString());
                }
                xmlWriter.WriteEndElement();

                // Configuration version
                xmlWriter.WriteStartElement("ConfigurationVersion");
                {
                    xmlWriter.WriteString(deviceConfig.ConfigurationVersion.ToString());
                }
                xmlWriter.WriteEndElement();

                // TargetMemory
                xmlWriter.WriteStartElement("TargetMemory");
                {
                    xmlWriter.WriteString(deviceConfig.TargetMemory.ToString());
                }
                xmlWriter.WriteEndElement();

                // Name
                xmlWriter.WriteStartElement("Name");
                {
                    xmlWriter.WriteString(deviceConfig.Name);
                }
                xmlWriter.WriteEndElement();

                // Description
                xmlWriter.WriteStartElement("Description");
                {
                    xmlWriter.WriteString(deviceConfig.Description);
                }
                xmlWriter.WriteEndElement();

                // FilePath
                xmlWriter.WriteStartElement("FilePath");
                {
                    // This writes the absolute path held by this instance, not any path stored in
                    // the config object.
                    xmlWriter.WriteString(configFilePath);
                }
                xmlWriter.WriteEndElement();

                // DownloadFlags
                xmlWriter.WriteStartElement("DownloadFlags");
                {
                    // Verify
                    xmlWriter.WriteAttributeString("Verify", deviceConfig.VerifyDownload.ToString());

                    // UserFilesOnly
                    xmlWriter.WriteAttributeString("UserFilesOnly", deviceConfig.UserFilesOnly.ToString());

                    // IgnoreEthernet
                    xmlWriter.WriteAttributeString("IgnoreEthernet", deviceConfig.IgnoreEthernet.ToString());

                    // AllowPopupWindows
                    xmlWriter.WriteAttributeString("AllowPopupWindows", deviceConfig.AllowPopupWindows.ToString());

                    // IgnoreTxBufferTimeBudgetWarning
                    xmlWriter.WriteAttributeString("IgnoreTxBufferTimeBudgetWarning", deviceConfig.IgnoreTxBufferTimeBudgetWarning.ToString());
                }
                xmlWriter.WriteEndElement();

                // Applications
                xmlWriter.WriteStartElement("Applications");
                {
                    // Each application is written by SerializeApplication in the order the
                    // collection enumerates them. An empty collection leaves an empty Applications
                    // element.
                    foreach (StandaloneApplication application in deviceConfig.Applications)
                    {
                        SerializeApplication(application, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();

                // ControlItems
                xmlWriter.WriteStartElement("ControlItems");
                {
                    // An empty collection leaves an empty ControlItems element.
                    foreach (ControlItem controlItem in deviceConfig.ControlItems)
                    {
                        SerializeControlItem(controlItem, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }

        private void SerializeControlItem(ControlItem controlItem, XmlWriter xmlWriter)
        {
            // Only CanControlItem instances produce output. Other ControlItem types and null
            // entries write nothing, so they are absent from the file.
            CanControlItem canControlItem = controlItem as CanControlItem;
            if (canControlItem != null)
            {
                xmlWriter.WriteStartElement("CanControlItem");

                // Each of the five properties is written as an attribute with its ToString() text.
                xmlWriter.WriteAttributeString("Command", canControlItem.Command.ToString());
                xmlWriter.WriteAttributeString("ContollerNumber", canControlItem.ControllerNumber.ToString());
                xmlWriter.WriteAttributeString("FrameId", canControlItem.FrameId.ToString());
                xmlWriter.WriteAttributeString("Standard", canControlItem.Standard.ToString());
                xmlWriter.WriteAttributeString("Extended", canControlItem.Extended.ToString());

                xmlWriter.WriteEndElement();
            }
        }
    }
}
