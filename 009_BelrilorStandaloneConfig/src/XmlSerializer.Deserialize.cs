/*
 * Loads a legacy XML device configuration file into a StandaloneDeviceConfig, and holds helpers
 * that write variables, features, hooks and path elements back as XML. The public static
 * Deserialize creates an instance for the given path and logger and calls the parameterless
 * Deserialize, which loads the document and passes it on to be parsed. The root parse reads the
 * format version first and uses it twice: before reading anything else it rejects files newer than
 * the running assembly's file version, and after the whole tree is read it rejects files older
 * than 1.2.0. Each Application node is read by the overload that also takes the config, because
 * how the origin is read depends on the format version already stored there.
 */
namespace Belrilor.StandaloneConfig
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Runtime.CompilerServices;
    using System.Xml;

    using Logging;

    /// <summary>
    /// Legacy XML format. Do not exchange this type!
    /// </summary>
    public partial class XmlSerializer
    {
        /// <summary>
        /// Deserializes a device config.
        /// </summary>
        /// <param name="path">path</param>
        /// <param name="logger">logger</param>
        /// <returns>deserialized device config</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StandaloneDeviceConfig Deserialize(String path, ILogger logger)
        {
            // A new instance is created for each call, and the parameterless overload then loads
            // the file it was given.
            XmlSerializer serializer = new XmlSerializer(path, logger);
            return serializer.Deserialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SerializeVariable(Variable config, XmlWriter writer)
        {
            writer.WriteStartElement("Variable");

            //Name
            writer.WriteAttributeString("Name", config.Name);

            writer.WriteAttributeString("DataType", config.DataType);

            writer.WriteAttributeString("Value", config.Value);

            writer.WriteAttributeString("MinValue", (String)config.MinValue);

            writer.WriteAttributeString("MaxValue", config.MaxValue);

            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SerializeFeature(Feature config, XmlWriter writer)
        {
            writer.WriteStartElement("Feature");

            //Name
            writer.WriteAttributeString("Name", config.Name);

            writer.WriteAttributeString("Enabled", config.Enabled.ToString());

            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SerializeHook(Hook config, XmlWriter writer)
        {
            writer.WriteStartElement("Hook");

            //Event
            writer.WriteAttributeString("Event", config.Event.ToString());

            // At most one source is written, and AssemblyPath wins over SourcePath: with both set
            // only AssemblyPath is written, and with neither set the Hook element holds only its
            // Event attribute.
            if (!String.IsNullOrEmpty(config.AssemblyPath))
            {
                WriteAttribute(writer, "AssemblyPath", config.AssemblyPath);
            }
            //Source
            else if (!String.IsNullOrEmpty(config.SourcePath))
            {
                WriteAttribute(writer, "SourcePath", config.SourcePath);

                // The References wrapper is always written next to a SourcePath, even when no
                // entry survives the empty-entry filter below, so an empty References element can
                // appear.
                writer.WriteStartElement("References");

                foreach (String reference in config.References)
                {
                    if (!String.IsNullOrEmpty(reference))
                    {
                        writer.WriteStartElement("Reference");

                        writer.WriteAttributeString("Assembly", reference);

                        writer.WriteEndElement();
                    }
                }

                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteElement(XmlWriter writer, string name, string value)
        {
            // The value is turned into a path relative to the folder of the config file before it
            // is written.
            value = global::StandaloneConfig.PathUtility.GetRelativePath(value, Path.GetDirectoryName(configFilePath));

            writer.WriteElementString(name, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StandaloneDeviceConfig Deserialize()
        {
            XmlDocument document = new XmlDocument();
            // Without a resolver, the document does not fetch external DTDs or entities while it
            // loads.
            document.XmlResolver = null;
            document.Load(configFilePath);

            return Deserialize(document);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StandaloneDeviceConfig Deserialize(XmlDocument document)
        {
            // This is an absolute XPath, so the root element itself must be named DeviceConfig.
            // Any other root gives null here instead of an exception.
            XmlNode node = document.SelectSingleNode(String.Format("/{0}", "DeviceConfig"));

            if (node == null)
            {
                return null;
            }

            StandaloneDeviceConfig config = InternalDeserialize(node);

            // This check runs only after the whole tree has been parsed. A file with FormatVersion
            // 1.1.5 is fully read and then rejected, while 1.2.0 passes.
            if (config.BinaryFormatVersion < new Version(1, 2, 0))
            {
                throw new NotSupportedException(String.Format("Incompatible beta format standalone configuration V{0}. Please recreate the configuration with a release version of the according tool.", config.BinaryFormatVersion));
            }

            return config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StandaloneDeviceConfig InternalDeserialize(XmlNode element)
        {
            Version maxLegacyFormatVersion = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion);

            StandaloneDeviceConfig config = new StandaloneDeviceConfig();
            config.BinaryFormatVersion = ReadValue<Version>(element, "FormatVersion");
            config.ConfigurationVersion = ReadValue<Version>(element, "ConfigurationVersion", true) ?? new Version(1, 0, 0, 0);
            config.TargetMemory = ReadValue<DeviceMemory>(element, "TargetMemory", false, DeviceMemory.RAM);

            // The upper-bound check runs after the three header values are read but before names,
            // flags or applications are touched.
            if (maxLegacyFormatVersion < config.BinaryFormatVersion)
            {
                throw new SerializationException(String.Format("Unsupported file format V{0}. Only file formats up to V{1}.x are supported.\nPlease contact support@vendor.example for a software update.", config.BinaryFormatVersion, maxLegacyFormatVersion));
            }

            config.Name = GetInnerText(element, "Name");
            config.Description = GetInnerText(element, "Description", false, true);
            config.FilePath = configFilePath;

            XmlNode downloadFlags = element.SelectSingleNode("DownloadFlags");
            config.VerifyDownload = downloadFlags.GetAttrBool("Verify");
            config.UserFilesOnly = downloadFlags.GetAttrBool("UserFilesOnly");
            config.IgnoreEthernet = downloadFlags.GetAttrBool("IgnoreEthernet");
            config.AllowPopupWindows = downloadFlags.GetAttrBool("AllowPopupWindows");
            config.IgnoreTxBufferTimeBudgetWarning = downloadFlags.GetAttrBool("IgnoreTxBufferTimeBudgetWarning", true);

            // Only the direct Application children of Applications are visited, and a null result
            // from the per-application parse is skipped instead of being added.
            foreach (XmlNode node in element.SelectSingleNode("Applications").SelectNodes(String.Format("./{0}", "Application")))
            {
                StandaloneApplication application = InternalDeserialize(node, config);

                if (application != null)
                {
                    config.Applications.Add(application);
                }
            }

            // ControlItems is optional, so the app data-control nodes are read only when the
            // section exists.
            XmlNode controlItems = element.SelectSingleNode("ControlItems");
            if (controlItems != null)
            {
                DeserializeAppDcNodes(controlItems, config);
            }

            return config;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private StandaloneApplication InternalDeserialize(XmlNode element, StandaloneDeviceConfig config)
        {
            StandaloneApplication application = new StandaloneApplication();

            // Format major 2 and later store an Origin element. Older files get a fresh
            // ApplicationOrigin whose ToolName has a conversion note appended to its existing
            // value. For format 1.3 that note ends with "(Unknown: Converted from file format
            // V1.3)".
            if (2 <= config.BinaryFormatVersion.Major)
            {
                XmlNode origin = element.SelectSingleNode("Origin");
                application.Origin = DeserializeOrigin(origin);
            }
            else
            {
                application.Origin = new ApplicationOrigin();

                ((ApplicationOrigin)application.Origin).ToolName = String.Format("{0} (Unknown: Converted from file format V{1})", ((ApplicationOrigin)application.Origin).ToolName, config.BinaryFormatVersion);
            }

            application.ID = ReadValue<UInt32>(element, "ID");
            application.FirmwareVersion = ReadValue<Version>(element, "ReqiredFwVersion");
            application.RootFileSystemVersion = ReadValue<Version>(element, "ReqiredRfsVersion", true);
            application.DriverVersion = ReadValue<Version>(element, "ReqiredDriverVersion");
            // DeviceType is read as a nullable enum. When it is absent the null passes through the
            // null-conditional call, so no string is produced.
            application.DeviceType = ReadValue<DeviceType?>(element, "DeviceType", false)?.ToString();
            application.Name = GetInnerText(element, "Name");
            application.Description = GetInnerText(element, "Description", false, true);
            application.BinaryConfigFilePath = GetInnerText(element, "BinConfigFilePath");

            // Features, Licenses, BusControllers, Files and Hooks go to their readers as found,
            // while Drivers, EthernetInterfaces and IoPorts are read only when present.
            XmlNode features = element.SelectSingleNode("Features");
            DeserializeFeatures(features, application);

            XmlNode licenses = element.SelectSingleNode("Licenses");
            DeserializeLicenses(licenses, application);

            XmlNode drivers = element.SelectSingleNode("Drivers");
            if (drivers != null)
            {
                // Drivers and Files use the same "File" child element name but fill different
                // lists on the application.
                DeserializeDataUserFiles(drivers, application, "File", application.Drivers);
            }

            XmlNode busControllers = element.SelectSingleNode("BusControllers");
            DeserializeAppBcNodes(busControllers, application);

            XmlNode ethernetInterfaces = element.SelectSingleNode("EthernetInterfaces");
            if (ethernetInterfaces != null)
            {
                InternalDeserializeEthernetInterfaces(ethernetInterfaces, application);
            }

            XmlNode node = element.SelectSingleNode("IoPorts");
            if (node != null)
            {
                DeserializeAppIoNodes(node, application);
            }

            node = element.SelectSingleNode("Files");
            DeserializeDataUserFiles(node, application, "File", application.Files);

            XmlNode hooks = GetSelection(element, "Hooks");
            DeserializeHooks(hooks, application);

            return application;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InternalDeserializeEthernetInterfaces(XmlNode element, StandaloneApplication application)
        {
            foreach (XmlNode node in element.SelectNodes("EthernetInterface"))
            {
                // InterfaceType falls back to Lan when it is not given, and AddressIndex is passed
                // to the constructor of whichever interface type is chosen.
                EthernetInterface.EthernetInterfaceType type = GetAttribute<EthernetInterface.EthernetInterfaceType>(node, "InterfaceType", false, EthernetInterface.EthernetInterfaceType.Lan);
                UInt32 index = ReadValue<UInt32>(node, "AddressIndex");

                EthernetInterface deserializedInterface;

                switch (type)
                {
                    case EthernetInterface.EthernetInterfaceType.Lan:
                        deserializedInterface = new LanInterface(index);
                        break;
#pragma warning disable CS0612
                    case EthernetInterface.EthernetInterfaceType.Wlan:
                        deserializedInterface = new WlanInterface(index);
                        break;
#pragma warning restore CS0612
                    case EthernetInterface.EthernetInterfaceType.UsbGadget:
                        deserializedInterface = new UsbGadgetInterface(index);
                        break;
                    // An interface type with no case here stops the whole load with an exception
                    // instead of being skipped.
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                application.EthernetInterfaces.Add(deserializedInterface);
            }
        }
    }
}
