/*
 * Reads the application and device-config parts of a standalone configuration XML into model
 * objects: IO ports, CAN control items, origin data and field-bus controllers. Each collection
 * reader walks child elements and appends to a list on the object passed in, so the caller owns
 * that object and nothing is cleared first. Bus controllers are dispatched on their BusType
 * attribute to per-bus builders. The CAN builder combines bit timing, operation-mode flags and a
 * bus-off timeout into one CanFdSettings. CAN bit timing is resolved in a fixed order: the legacy
 * format first, then a StandardTiming child, then an AutobaudTimings list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Belrilor.Can.Contract;
using Belrilor.Can;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.Serialization;

namespace Belrilor.StandaloneConfig {
    public partial class XmlSerializer {
        /// <summary>
        /// Creates one IoPort per IoPort child of e and appends it to f.IoPorts, so calling this
        /// twice on the same node duplicates the ports; None and TimeSpan.Zero are the fallback
        /// values passed for the optional attributes.
        /// </summary>
        private void DeserializeAppIoNodes(XmlNode e, StandaloneApplication f)
        {
            foreach (XmlNode element in e.SelectNodes("IoPort"))
            {
                f.IoPorts.Add(new IoPort
                {
                    Number = element.GetAttrUnsigned("Number"),
                    Enabled = element.GetAttrBool("Enabled"),
                    Name = GetAttribute(element, "Name", false),
                    PortType = GetAttribute<IoPortType>(element, "PortType", false, IoPortType.None),
                    Direction = GetAttribute<IoPortDirection>(element, "Direction", false, IoPortDirection.None),
                    SampleRate = element.GetAttrTimeSpan("SampleRate", false, TimeSpan.Zero),
                });
            }
        }

        /// <summary>
        /// Builds an origin record purely from attributes of e and reads no child elements.
        /// </summary>
        private ApplicationOrigin DeserializeOrigin(XmlNode e)
        {
            return new ApplicationOrigin
            {
                ToolName = GetAttribute(e, "ToolName", false),
                ToolVersion = GetAttribute<Version>(e, "ToolVersion"),
                UserName = GetAttribute(e, "UserName", false),
                UserDomainName = e.GetAttrStrDef("UserDomainName", false),
                MachineName = e.GetAttrStrDef("MachineName", false),
                TimeStamp = GetAttribute<DateTime>(e, "TimeStamp"),
            };
        }

        /// <summary>
        /// Device-config reading has only one part, the CAN control items.
        /// </summary>
        private void DeserializeAppDcNodes(XmlNode e, StandaloneDeviceConfig f)
        {
            DeserializeAppDcCcNodes(e, f);
        }

        private void DeserializeAppDcCcNodes(XmlNode e, StandaloneDeviceConfig f)
        {
            // The XPath takes only direct children, and the element name comes from
            // nameof(CanControlItem), so renaming that class changes which elements are found.
            foreach (XmlNode element in e.SelectNodes($"./{nameof(CanControlItem)}"))
            {
                var cmd = GetAttribute<ControlCommand>(element, "Command", false, ControlCommand.None);
                var controllerNumber = GetAttribute<uint>(element, "ContollerNumber");
                var frameId = element.GetAttrUnsigned("FrameId");
                var standard = element.GetAttrBool("Standard");
                var extended = element.GetAttrBool("Extended");

                var item = new CanControlItem(cmd, controllerNumber, frameId, standard, extended);
                f.ControlItems.Add(item);
            }
        }

        /// <summary>
        /// The common attributes are read once here and handed to the chosen bus builder, which
        /// adds the bus-specific ones from the same element.
        /// </summary>
        private void DeserializeAppBcNodes(XmlNode e, StandaloneApplication f)
        {
            foreach (XmlNode element in e.SelectNodes("BusController"))
            {
                FieldBusController controller = null;

                var name = (string)element.GetAttrStrDef("Name", false);
                var enabled = element.GetAttrBool("Enabled");
                var number = element.GetAttrUnsigned("Number");
                var busType = (string)element.GetAttrStrDef("BusType", false);

                // The comparisons are case-sensitive, so "can" or a missing BusType falls through
                // to the exception; a missing one gives the message "Unsupported bus type : ''".
                if ("FlexRay".Equals(busType))
                {
                    controller = DeserializeFlexRayController(element, name, enabled, number);
                }
                else if (string.Equals("CAN", busType))
                {
                    controller = DeserializeAppBcControllerCan(element, name, enabled, number);
                }
                else if (string.Equals("LIN", busType))
                {
                    controller = DeserializeAppBcControllerLin(element, name, enabled, number);
                }
                else if (string.Equals("EtherCAT", busType))
                {
                    controller = DeserializeAppBcControllerEtherCat(element, name, enabled, number);
                }
                else
                {
                    throw new SerializationException(string.Format("Unsupported bus type : '{0}'", busType));
                }

                // Only non-null controllers are added; the CAN, LIN and EtherCAT builders shown
                // here always return an object.
                if (controller != null)
                {
                    f.FieldBusControllers.Add(controller);
                }
            }
        }

        /// <summary>
        /// EtherCAT adds only the Type attribute to the common fields, and
        /// EtherCatControllerType.Iem is the fallback value passed.
        /// </summary>
        private FieldBusController DeserializeAppBcControllerEtherCat(XmlNode e, string name, bool enabled, uint number)
        {
            var config = new EtherCatController() {
                Name = name,
                Enabled = enabled,
                Number = number,
                ControllerType = GetAttribute<EtherCatControllerType>(e, "Type", true, EtherCatControllerType.Iem),
            };

            return config;
        }

        private FieldBusController DeserializeAppBcControllerLin(XmlNode e, string name, bool enabled, uint number)
        {
            // Bitrate keeps only the low 16 bits of the unsigned value, for example 70000
            // (0x11170) becomes 0x1170 = 4464, and it is not range-checked.
            var config = new LinController()
            {
                Name = name,
                Enabled = enabled,
                Number = number,
                Bitrate = (ushort)(e.GetAttrUnsigned("Bitrate") & 0xFFFF),
                BusCoupling = GetAttribute<LinBusCoupling>(e, "BusCoupling", false, LinBusCoupling.Slave),

            };

            return config;
        }

        /// <summary>
        /// Bit timing is read first, then the operation-mode flags and the bus-off timeout; all of
        /// them go into a new CanFdSettings that the returned controller holds.
        /// </summary>
        private FieldBusController DeserializeAppBcControllerCan(XmlNode e, string name, bool enabled, uint number)
        {
            ICanFdBitTiming timing;
            IList<ICanFdBitTiming> autobaudTimings;
            DeserializeAppBcCcBt(e, number, out timing, out autobaudTimings);

            var operationMode = DeserializeAppBcCcOp(e, number);

            var busoffTimeout = e.GetAttrTimeSpan("BusOffRecoveryTimeout", false, TimeSpan.Zero);

            var canFdSettings = new CanFdSettings();

            canFdSettings.OperationMode = operationMode;

            canFdSettings.BusOffRecoveryTimeout = busoffTimeout;

            canFdSettings.Timing = timing;

            canFdSettings.AutobaudTimings = autobaudTimings;

            var config = new CanController() {
                Name = name,
                Enabled = enabled,
                Number = number,
                Settings = canFdSettings,
            };

            return config;
        }

        /// <summary>
        /// Tries three layouts in order and stops at the first that applies: legacy attributes,
        /// then a StandardTiming child, then an AutobaudTimings list.
        /// </summary>
        void DeserializeAppBcCcBt(XmlNode e, uint controller, out ICanFdBitTiming timing, out IList<ICanFdBitTiming> autobaudTimings)
        {
            timing = null;
            // autobaudTimings is never null for the caller; it stays empty unless the third path
            // runs.
            autobaudTimings = new List<ICanFdBitTiming>();

            // The legacy format wins over any child elements; in that case the fast timing is
            // always fixed to Cia125KBit.
            var standardTiming = DeserializeLegacyCanBitTiming(e, controller);
            if (standardTiming != null)
            {
                timing = new CanFdBitTiming() {
                    AutoDetectEnabled = e.GetAttrBool("AutoBaud", true),
                    AutoDetectTimeout = e.GetAttrTimeSpan("AutoBaudTimeout", false, TimeSpan.Zero),
                    StandardTiming = standardTiming,
                    FlexibleDataRateEnabled = e.GetAttrBool("FlexibleDataRate", true),
                    FastTiming = PredefinedCanBitTimings.Instance.Cia125KBit,
                };
                return;
            }

            // This returns true only when a StandardTiming child exists; if it returns false, the
            // timing it built is replaced further down.
            if (DeserializeAppBcCcBtBt(e, controller, out timing))
            {
                return;
            }

            var autoBaud = e.GetAttrBool("AutoBaud", true);
            var autoBaudTimeout = e.GetAttrTimeSpan("AutoBaudTimeout", false, TimeSpan.Zero);
            var flexibleDataRate = e.GetAttrBool("FlexibleDataRate", true);

            // GetSelection is called with true here, so on this path the AutobaudTimings
            // child is treated as required.
            autobaudTimings = DeserializeAppBcCcBtAbt(e, controller);

            // The first autobaud entry supplies the standard and fast timing and the FD flag; with
            // an empty list the fallback is Cia1000KBit standard, Cia500KBit fast, and the
            // element's own FlexibleDataRate.
            timing = new CanFdBitTiming() {
                AutoDetectEnabled = autoBaud,
                AutoDetectTimeout = autoBaudTimeout,
                StandardTiming = autobaudTimings.Any() ? autobaudTimings[0].StandardTiming : (ICanBitTiming)PredefinedCanBitTimings.Instance.Cia1000KBit,
                FlexibleDataRateEnabled = autobaudTimings.Any() ? autobaudTimings[0].FlexibleDataRateEnabled : flexibleDataRate,
                FastTiming = autobaudTimings.Any() ? autobaudTimings[0].FastTiming : (ICanBitTiming)PredefinedCanBitTimings.Instance.Cia500KBit,
            };
        }

        /// <summary>
        /// Each Timing child is read with the same parser as a single timing, and its found flag is
        /// ignored, so a Timing without a StandardTiming child is still added with Cia1000KBit for
        /// both rates.
        /// </summary>
        private IList<ICanFdBitTiming> DeserializeAppBcCcBtAbt(XmlNode e, uint controller) {
            var autobaudTimings = new List<ICanFdBitTiming>();
            var autobaudTimingsNode = GetSelection(e, "AutobaudTimings", true);
            foreach (XmlNode element in autobaudTimingsNode.SelectNodes("Timing"))
            {
                DeserializeAppBcCcBtBt(element, controller, out var timing);
                autobaudTimings.Add(timing);
            }

            return autobaudTimings;
        }

        /// <summary>
        /// Always returns a non-null timing with both rates set; the boolean result only reports
        /// whether a StandardTiming child was present.
        /// </summary>
        private bool DeserializeAppBcCcBtBt(XmlNode e, uint controller, out ICanFdBitTiming timing) {
            XmlNode standardTimingNode, fastTimingNode;

            var standardTimingFound = false;

            timing = new CanFdBitTiming();
            timing.AutoDetectEnabled = e.GetAttrBool("AutoBaud", true);
            timing.AutoDetectTimeout = e.GetAttrTimeSpan("AutoBaudTimeout", false, TimeSpan.Zero);
            timing.FlexibleDataRateEnabled = e.GetAttrBool("FlexibleDataRate", true);

            standardTimingNode = GetSelection(e, "StandardTiming", false);
            if (standardTimingNode != null)
            {
                standardTimingFound = true;
                timing.StandardTiming = DeserializeAppBcCcBtBtbt(standardTimingNode, controller);

                // FastTiming is looked up only when StandardTiming exists, so a FastTiming child
                // on its own is ignored.
                fastTimingNode = GetSelection(e, "FastTiming", false);
                if (fastTimingNode != null)
                {
                    timing.FastTiming = DeserializeAppBcCcBtBtbt(fastTimingNode, controller);
                }
            }

            // Both rates fall back to Cia1000KBit when no element supplied them.
            if (timing.StandardTiming == null)
            {
                timing.StandardTiming = (ICanBitTiming)PredefinedCanBitTimings.Instance.Cia1000KBit;
            }

            if (timing.FastTiming == null)
            {
                timing.FastTiming = PredefinedCanBitTimings.Instance.Cia1000KBit;
            }

            return standardTimingFound;
        }

        /// <summary>
        /// Needs either a CanBitTimingGeneric or a CanBitTimingRaw child; if both exist, the
        /// generic one is used.
        /// </summary>
        private ICanBitTiming DeserializeAppBcCcBtBtbt(XmlNode e, uint controller)
        {
            XmlNode generic;
            XmlNode raw;
            ICanBitTiming timing;

            generic = e.SelectSingleNode(nameof(CanBitTimingGeneric));
            raw = e.SelectSingleNode(nameof(CanBitTimingRaw));

            if (generic != null)
            {
                timing = DeserializeCanBitTiming(generic);
            }
            else if (raw != null)
            {
                timing = DeserializeRawCanBitTiming(raw);
            }
            else
            {
                // The controller number only labels the error, for example "CAN-2: Bit timing must
                // be ...".
                throw new SerializationException(string.Format("CAN-{0}: Bit timing must be {1} or {2}.", controller, nameof(CanBitTimingGeneric), nameof(CanBitTimingRaw)));
            }

            return timing;
        }

        /// <summary>
        /// Maps six boolean attributes onto CanOperationModes flags; Standard and Extended are read
        /// without the extra true argument that the other four pass.
        /// </summary>
        private CanOperationModes DeserializeAppBcCcOp(XmlNode e, uint controller) {
            var standard = e.GetAttrBool("Standard");
            var extended = e.GetAttrBool("Extended");
            var lowSpeed = e.GetAttrBool("LowSpeed", true);
            var errorFrames = e.GetAttrBool("ErrorFrames", true);
            var listenOnly = e.GetAttrBool("ListenOnly", true);
            var busOffRecovery = e.GetAttrBool("BusOffRecovery", true);

            // Each false attribute adds 0, so Standard=true, ListenOnly=true and the rest false
            // gives Standard | ListenOnly.
            var opMode = (standard ? CanOperationModes.Standard : 0) | (extended ? CanOperationModes.Extended : 0) | (lowSpeed ? CanOperationModes.LowSpeed : 0) | (errorFrames ? CanOperationModes.ErrorFrameDetection : 0) | (listenOnly ? CanOperationModes.ListenOnly : 0) | (busOffRecovery ? CanOperationModes.BusOffRecovery : 0);
            return opMode;
        }
    }
}
