using System;
using System.Globalization;
using System.Xml;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// SAC serializer/deserializer class.
    /// </summary>
    public partial class XmlSerializer
    {
        /// <summary>
        /// Serializes the specified application standalone as XML stream.
        /// </summary>
        /// <param name="application">
        /// Standalone application to be serialized.
        /// </param>
        /// <param name="writer">
        /// XmlWriter object into which to serialize the application standalone.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SerializeApplication(Belrilor.StandaloneConfig.StandaloneApplication application, System.Xml.XmlWriter writer)
        {
            StartSection(writer, "Application");

            // Child elements are written in a fixed order (identity, versions, origin, name,
            // description, paths, then the collections), so a reader that expects this sequence
            // must be changed together with any reordering here.
            WriteElement(writer, "ID", application.ID.ToString());
            WriteElement(writer, "DeviceType", application.DeviceType.ToString());
            WriteElement(writer, "ReqiredFwVersion", application.FirmwareVersion.ToString());
            // RootFileSystemVersion may be null; the element is still written, empty, so the
            // section keeps the same set of children.
            WriteElement(writer, "ReqiredRfsVersion", application.RootFileSystemVersion == null ? string.Empty : application.RootFileSystemVersion.ToString());
            WriteElement(writer, "ReqiredDriverVersion", application.DriverVersion.ToString());

            // An application not loaded from a file gets the origin of this save.
            SerializeOrigin(application.Origin ?? new ApplicationOrigin(), writer);

            StartSection(writer, "Name");
            writer.WriteString(application.Name);
            CloseSection(writer);

            StartSection(writer, "Description");
            writer.WriteString(application.Description);
            CloseSection(writer);

            StartSection(writer, "BinConfigFilePath");
            writer.WriteString(application.BinaryConfigFilePath);
            CloseSection(writer);

            // This opens the element directly rather than through StartSection; the matching
            // CloseSection below still pairs with it, so both must stay in step.
            writer.WriteStartElement("Features");
            foreach (var feature in application.Features)
            {
                SerializeFeature(feature, writer);
            }
            CloseSection(writer);

            // Each collection section is written even when the collection is empty, giving an
            // empty element instead of omitting it.
            StartSection(writer, "Licenses");
            foreach (var license in application.Licenses)
            {
                SerializeLicense(license, writer);
            }
            CloseSection(writer);

            StartSection(writer, "Drivers");
            // Drivers and Files share WriteFile, so a change to that element layout
            // affects both sections.
            foreach (var userFile in application.Drivers)
            {
                WriteFile(userFile, writer);
            }
            CloseSection(writer);

            StartSection(writer, "BusControllers");
            foreach (var fieldBus in application.FieldBusControllers)
            {
                SerializeBusController(fieldBus, writer);
            }
            CloseSection(writer);

            StartSection(writer, "EthernetInterfaces");
            foreach (var ethernetInterface in application.EthernetInterfaces)
            {
                SerializeEthernetInterface(ethernetInterface, writer);
            }
            CloseSection(writer);

            StartSection(writer, "IoPorts");
            foreach (var ioPort in application.IoPorts)
            {
                WriteIoPort(ioPort, writer);
            }
            CloseSection(writer);

            StartSection(writer, "Files");
            foreach (var userFile in application.Files)
            {
                WriteFile(userFile, writer);
            }
            CloseSection(writer);

            StartSection(writer, "Hooks");
            foreach (var hook in application.Hooks)
            {
                SerializeHook(hook, writer);
            }

            // Closes Hooks; the next call closes Application. Every StartSection in this method
            // needs exactly one CloseSection or the document nesting shifts.
            CloseSection(writer);

            CloseSection(writer);
        }

        /// <summary>
        /// Serializes the specified application origin as XML stream.
        /// </summary>
        /// <param name="origin">
        /// Origin of the standalone application to be serialized.
        /// </param>
        /// <param name="writer">
        /// XmlWriter object into which to serialize the application standalone.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SerializeOrigin(Belrilor.StandaloneConfig.ApplicationOrigin origin, System.Xml.XmlWriter writer)
        {
            StartSection(writer, "Origin");

            writer.WriteAttributeString("ToolName", origin.ToolName);
            writer.WriteAttributeString("ToolVersion", origin.ToolVersion.ToString());
            writer.WriteAttributeString("MachineName", origin.MachineName);
            writer.WriteAttributeString("UserDomainName", origin.UserDomainName);
            writer.WriteAttributeString("UserName", origin.UserName);
            // The invariant culture keeps the time stamp format independent of the machine's
            // regional settings.
            writer.WriteAttributeString("TimeStamp", origin.TimeStamp.ToString(CultureInfo.InvariantCulture));

            CloseSection(writer);
        }

        /// <summary>
        /// Serializes the specified license as XML stream.
        /// </summary>
        /// <param name="license">
        /// License to be serialized.
        /// </param>
        /// <param name="writer">
        /// XmlWriter object into which to serialize the application standalone.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SerializeLicense(Belrilor.StandaloneConfig.RuntimeLicense license, System.Xml.XmlWriter writer)
        {
            StartSection(writer, "License");

            writer.WriteAttributeString("ID", license.ID.ToString());
            writer.WriteAttributeString("Name", license.Name.ToString());
            // Flags are written as hexadecimal padded to eight digits, e.g. 0x0000001A for 26.
            writer.WriteAttributeString("Flags", String.Format("0x{0:X8}", license.Flags));

            // Only the feature names are written here, as references to the entries in the
            // Features section.
            writer.WriteStartElement("FeatureRefs");
            foreach (var feature in license.ReferencingFeatures)
            {
                StartSection(writer, "FeatureRef");
                writer.WriteAttributeString("Name", feature.Name);
                CloseSection(writer);
            }
            CloseSection(writer);

            CloseSection(writer);
        }

        /// <summary>
        /// Writes the common controller fields, then the bus-specific part chosen by bus type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SerializeBusController(Belrilor.StandaloneConfig.FieldBusController controller, System.Xml.XmlWriter writer)
        {
            StartSection(writer, "BusController");

            // The attributes must be written right after the element is opened and before any child
            // element, because XmlWriter allows attributes only at that point.
            writer.WriteAttributeString("BusType", controller.BusType.ToString());

            writer.WriteAttributeString("Number", controller.Number.ToString());
            writer.WriteAttributeString("Name", controller.Name);
            writer.WriteAttributeString("Enabled", controller.Enabled.ToString());

            // The bus type is converted to a string so the switch can match its name; the cases
            // are compared exactly, including case.
            string controllerBusType = (string) controller.BusType;

            switch (controllerBusType)
            {
                case "EtherCAT":
                    WriteEtherCatNode(controller, writer);
                    break;
                case "LIN":
                    WriteLinNode(controller, writer);
                    break;
                case "CAN":
                    WriteCanNode(controller, writer);
                    break;
                case "FlexRay":
                    WriteFlexRayNode(controller, writer);
                    break;
                default:
                    // An unknown bus type stops serialization with an exception, leaving the
                    // Application element unfinished in the writer.
                    throw new System.Runtime.Serialization.SerializationException(string.Format("Unsupported bus type : '{0}'", controller.BusType));
            }

            CloseSection(writer);
        }

        /// <summary>
        /// Writes the interface type as an attribute and its address index as the only child
        /// element.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SerializeEthernetInterface(Belrilor.StandaloneConfig.EthernetInterface ethernetInterface, System.Xml.XmlWriter writer)
        {
            StartSection(writer, "EthernetInterface");
            // As with the bus controller, the attribute precedes the child element so the writer
            // accepts it.
            writer.WriteAttributeString("InterfaceType", ethernetInterface.InterfaceType.ToString());
            WriteElement(writer, "AddressIndex", ethernetInterface.AddressIndex.ToString());

            CloseSection(writer);
        }
    }
}
