/*
 * Writes bus-specific settings of field bus controllers (FlexRay, EtherCAT, LIN, CAN), I/O port
 * elements and user file elements to an XmlWriter. The four bus writers each test the controller's
 * runtime type, throw ArgumentException on a mismatch, and write attributes onto an element the
 * caller has already opened. The CAN path goes from WriteCanNode through WriteOperationModes and
 * WriteCanTiming, which nests StandardTiming and optional FastTiming children. WriteBitTimingRaw,
 * WriteBitTimingGeneric, WriteIoPort and WriteFile each open and close their own element.
 * Attributes must come before child elements, because XmlWriter rejects attributes once element
 * content has been written.
 */
using System;
using System.Linq;
using System.Xml;

using Belrilor.Can;
using Belrilor.Can.Contract;

namespace Belrilor.StandaloneConfig
{
	/// <summary>
	/// The xml serializer.
	/// </summary>
	public partial class XmlSerializer
	{
		/// <summary>
		/// Writes the flex ray node.
		/// </summary>
		/// <param name="controller">The controller.</param>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.ArgumentException"></exception>
		private void WriteFlexRayNode(FieldBusController controller, XmlWriter writer)
		{
			// The as cast yields null both for a controller of another type and for a null
			// controller, so both cases reach the ArgumentException.
			FlexRayController flexRayController = controller as FlexRayController;
			if (flexRayController == null)
			{
				throw new ArgumentException(string.Format("{0} is not of type {1}", controller, typeof(FlexRayController)));
			}
			// The path is cast to string and written through the class's WriteAttribute helper
			// rather than through writer.WriteAttributeString directly.
			WriteAttribute(writer, "IniFile", (string)flexRayController.IniFilePath);
		}

		/// <summary>
		/// Writes the ethercat node.
		/// </summary>
		/// <param name="controller">The controller.</param>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.ArgumentException"></exception>
		private void WriteEtherCatNode(FieldBusController controller, XmlWriter writer)
		{
			EtherCatController etherCatController = controller as EtherCatController;
			if (etherCatController == null)
			{
				throw new ArgumentException(string.Format("{0} is not of type {1}", controller, typeof(EtherCatController)));
			}
			// The ControllerType enum is written by its ToString name.
			writer.WriteAttributeString("Type", etherCatController.ControllerType.ToString());
		}

		/// <summary>
		/// Writes the lin node.
		/// </summary>
		/// <param name="controller">The controller.</param>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.ArgumentException"></exception>
		private static void WriteLinNode(object controller, object writer)
		{
			// Parameters are typed object, so the writer cast below throws InvalidCastException if
			// something other than an XmlWriter is passed.
			LinController linController = controller as LinController;
			if (linController == null)
			{
				throw new ArgumentException(string.Format("{0} is not of type {1}", controller, typeof(LinController)));
			}
			XmlWriter xmlWriter = (XmlWriter)writer;
			xmlWriter.WriteAttributeString("Bitrate", linController.Bitrate.ToString());
			xmlWriter.WriteAttributeString("BusCoupling", linController.BusCoupling.ToString());
		}

		/// <summary>
		/// Writes the can node.
		/// </summary>
		/// <param name="controller">The controller.</param>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.ArgumentException"></exception>
		private static void WriteCanNode(object controller, object writer)
		{
			CanController canController = controller as CanController;
			if (canController == null)
				throw new ArgumentException(string.Format("{0} is not of type {1}", controller, typeof(CanController)));
			XmlWriter xmlWriter = (XmlWriter)writer;
			// Settings are cast to ICanFdSettings, so a controller whose settings do not implement
			// it throws InvalidCastException here.
			ICanFdSettings canFdSettings = (ICanFdSettings)canController.Settings;
			// The operation mode flags and the recovery timeout are written first, while the node
			// element still takes attributes.
			WriteOperationModes(canFdSettings.OperationMode, xmlWriter);
			xmlWriter.WriteAttributeString("BusOffRecoveryTimeout", XmlConvert.ToString(canFdSettings.BusOffRecoveryTimeout));
			// With no autobaud timings, the single Timing is written straight onto the node,
			// including its StandardTiming child. Otherwise an AutobaudTimings list is written;
			// with two entries the output is AutobaudTimings containing two Timing elements.
			if (!canFdSettings.AutobaudTimings.Any())
			{
				WriteCanTiming(canFdSettings.Timing, xmlWriter);
				return;
			}
			// In this branch only the three flags of Settings.Timing are written; its
			// StandardTiming and FastTiming values are not serialized.
			xmlWriter.WriteAttributeString("AutoBaud", canFdSettings.Timing.AutoDetectEnabled.ToString());
			xmlWriter.WriteAttributeString("AutoBaudTimeout", XmlConvert.ToString(canFdSettings.Timing.AutoDetectTimeout));
			xmlWriter.WriteAttributeString("FlexibleDataRate", canFdSettings.Timing.FlexibleDataRateEnabled.ToString());
			xmlWriter.WriteStartElement("AutobaudTimings");
			foreach (ICanFdBitTiming canFdBitTiming in canFdSettings.AutobaudTimings)
			{
				xmlWriter.WriteStartElement("Timing");
				WriteCanTiming(canFdBitTiming, xmlWriter);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes the can timing.
		/// </summary>
		/// <param name="timing">The timing.</param>
		/// <param name="writer">The writer.</param>
		private static void WriteCanTiming(object timing, object writer)
		{
			// The three flag attributes must precede the StandardTiming child element that
			// follows.
			ICanFdBitTiming canTiming = (ICanFdBitTiming)timing;
			XmlWriter xmlWriter = (XmlWriter)writer;
			xmlWriter.WriteAttributeString("AutoBaud", canTiming.AutoDetectEnabled.ToString());
			xmlWriter.WriteAttributeString("AutoBaudTimeout", XmlConvert.ToString(canTiming.AutoDetectTimeout));
			xmlWriter.WriteAttributeString("FlexibleDataRate", canTiming.FlexibleDataRateEnabled.ToString());
			xmlWriter.WriteStartElement("StandardTiming");
			WriteBitTiming(canTiming.StandardTiming, xmlWriter);
			xmlWriter.WriteEndElement();
			// FastTiming is written only when flexible data rate is enabled, so fast timing values
			// are dropped from the output when it is disabled.
			if (!canTiming.FlexibleDataRateEnabled)
			{
				return;
			}
			xmlWriter.WriteStartElement("FastTiming");
			WriteBitTiming(canTiming.FastTiming, xmlWriter);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes the operation modes.
		/// </summary>
		/// <param name="modes">The operation modes.</param>
		/// <param name="writer">The writer.</param>
		private static void WriteOperationModes(CanOperationModes modes, object writer)
		{
			XmlWriter xmlWriter = (XmlWriter)writer;
			// Each flag is tested with a bitwise AND, and all six attributes are always written as
			// "True" or "False". For modes = Standard | ListenOnly, Standard and ListenOnly are
			// "True" and the other four are "False".
			xmlWriter.WriteAttributeString("Standard", ((modes & CanOperationModes.Standard) != 0).ToString());
			xmlWriter.WriteAttributeString("Extended", ((modes & CanOperationModes.Extended) != 0).ToString());
			xmlWriter.WriteAttributeString("LowSpeed", ((modes & CanOperationModes.LowSpeed) != 0).ToString());
			xmlWriter.WriteAttributeString("ErrorFrames", ((modes & CanOperationModes.ErrorFrameDetection) != 0).ToString());
			xmlWriter.WriteAttributeString("ListenOnly", ((modes & CanOperationModes.ListenOnly) != 0).ToString());
			xmlWriter.WriteAttributeString("BusOffRecovery", ((modes & CanOperationModes.BusOffRecovery) != 0).ToString());
		}

		/// <summary>
		/// Writes the raw bit timing.
		/// </summary>
		/// <param name="timing">The timing.</param>
		/// <param name="writer">The writer.</param>
		private static void WriteBitTimingRaw(object timing, object writer)
		{
			// Writes a self-contained CanBitTimingRaw element, so the caller must have an element
			// open that accepts child content.
			ICanBitTimingRaw rawTiming = (ICanBitTimingRaw)timing;
			XmlWriter xmlWriter = (XmlWriter)writer;
			xmlWriter.WriteStartElement("CanBitTimingRaw");
			xmlWriter.WriteAttributeString("CtrlName", rawTiming.ControllerProperties.Name);
			// XmlConvert writes this boolean as lowercase "true" or "false", unlike the
			// bool.ToString attributes elsewhere in this file, which give "True" or "False".
			xmlWriter.WriteAttributeString("FastTiming", XmlConvert.ToString(rawTiming.IsFastDataTiming));
			xmlWriter.WriteAttributeString("Prescaler", XmlConvert.ToString(rawTiming.Prescaler));
			xmlWriter.WriteAttributeString("TS1", XmlConvert.ToString(rawTiming.TimeSegment1));
			xmlWriter.WriteAttributeString("TS2", XmlConvert.ToString(rawTiming.TimeSegment2));
			xmlWriter.WriteAttributeString("SJW", XmlConvert.ToString(rawTiming.SynchronizationJumpWidth));
			xmlWriter.WriteAttributeString("Sampling", rawTiming.Sampling.ToString());
			xmlWriter.WriteAttributeString("TDO", XmlConvert.ToString(rawTiming.TransceiverDelayCompensationOffset));
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes the generic bit timing.
		/// </summary>
		/// <param name="timing">The timing.</param>
		/// <param name="writer">The writer.</param>
		private static void WriteBitTimingGeneric(object timing, object writer)
		{
			// Like the raw form, this writes its own CanBitTimingGeneric element, here describing
			// the timing by bit rate instead of a prescaler.
			ICanBitTimingGeneric bitTiming = (ICanBitTimingGeneric)timing;
			XmlWriter xmlWriter = (XmlWriter)writer;
			xmlWriter.WriteStartElement("CanBitTimingGeneric");
			xmlWriter.WriteAttributeString("BitsPerSecond", XmlConvert.ToString(bitTiming.BitsPerSecond));
			xmlWriter.WriteAttributeString("TS1", XmlConvert.ToString(bitTiming.TimeSegment1));
			xmlWriter.WriteAttributeString("TS2", XmlConvert.ToString(bitTiming.TimeSegment2));
			xmlWriter.WriteAttributeString("SJW", XmlConvert.ToString(bitTiming.SynchronizationJumpWidth));
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Writes the iO port.
		/// </summary>
		/// <param name="port">The port.</param>
		/// <param name="writer">The writer.</param>
		private void WriteIoPort(IoPort port, XmlWriter writer)
		{
			writer.WriteStartElement("IoPort");
			writer.WriteAttributeString("PortType", port.PortType.ToString());
			writer.WriteAttributeString("Direction", port.Direction.ToString());
			writer.WriteAttributeString("Number", port.Number.ToString());
			writer.WriteAttributeString("Enabled", port.Enabled.ToString());
			// SampleRate goes through XmlConvert, so its text does not depend on the current
			// culture.
			writer.WriteAttributeString("SampleRate", XmlConvert.ToString(port.SampleRate));
			writer.WriteAttributeString("Name", port.Name);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the file.
		/// </summary>
		/// <param name="file">The file.</param>
		/// <param name="writer">The writer.</param>
		private void WriteFile(UserFile file, XmlWriter writer)
		{
			writer.WriteStartElement("File");
			writer.WriteAttributeString("LongName", file.LongName);
			writer.WriteAttributeString("FileType", file.FileType.ToString());
			writer.WriteAttributeString("OriginalFilename", file.OriginalFilename);
			WriteAttribute(writer, "Path", (string)file.Path);
			writer.WriteStartElement("StartingScript");
			// Newlines and tabs are replaced by the literal marker text $\n$ and $\t$, the
			// backslash being a real character. For example "a\tb\nc" becomes "a$\t$b$\n$c".
			// Carriage returns are not replaced, so "\r\n" becomes "\r$\n$". A null script makes
			// Replace throw NullReferenceException.
			writer.WriteString(file.StartingScript.Replace("\n", "$\\n$").Replace("\t", "$\\t$"));
			writer.WriteEndElement();
			writer.WriteStartElement("StartScript");
			writer.WriteString(file.StartScript.Replace("\n", "$\\n$").Replace("\t", "$\\t$"));
			writer.WriteEndElement();
			writer.WriteStartElement("StoppingScript");
			writer.WriteString(file.StoppingScript.Replace("\n", "$\\n$").Replace("\t", "$\\t$"));
			writer.WriteEndElement();
			writer.WriteStartElement("StopScript");
			writer.WriteString(file.StopScript.Replace("\n", "$\\n$").Replace("\t", "$\\t$"));
			writer.WriteEndElement();
			// Referencing features are stored by name only, one empty FeatureRef element each.
			writer.WriteStartElement("FeatureRefs");
			foreach (Feature feature in file.ReferencingFeatures)
			{
				writer.WriteStartElement("FeatureRef");
				writer.WriteAttributeString("Name", feature.Name);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			// Each variable is serialized by SerializeVariable into the same writer, inside the
			// Variables element.
			writer.WriteStartElement("Variables");
			foreach (Variable variable in file.Variables)
			{
				SerializeVariable(variable, writer);
			}
			writer.WriteEndElement();
			// Closes the File element opened at the start of the method.
			writer.WriteEndElement();
		}
	}
}
