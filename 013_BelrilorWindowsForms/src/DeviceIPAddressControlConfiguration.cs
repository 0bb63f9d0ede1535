using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// Configuration for the device IP address control
	/// </summary>
	[Serializable]
	public partial class DeviceIPAddressControlConfiguration
	{
		/// <summary>
		/// Gets or sets the address class used for the control
		/// </summary>
		public DeviceIPAddressControl.DeviceAddressClass AddressClass { get; set; }

		/// <summary>
		/// Gets the IP addresses
		/// </summary>
		public List<string> IpAddresses { get; private set; }

		/// <summary>
		/// Gets the serial numbers
		/// </summary>
		public List<string> SerialNums { get; private set; }

		/// <summary>
		/// Constructs a copy
		/// </summary>
		/// <param name="other">The other</param>
		public DeviceIPAddressControlConfiguration(DeviceIPAddressControlConfiguration other)
		{
			// ToList gives this copy its own lists, so adding to one configuration never changes
			// the other.
			IpAddresses = other.IpAddresses.ToList();
			SerialNums = other.SerialNums.ToList();
			AddressClass = other.AddressClass;
		}

		/// <summary>
		/// A new serial number is added
		/// </summary>
		/// <param name="serialNumber">The name of new serial number to add</param>
		public void AddSerialNumber(string serialNumber)
		{
			// Both lists are most-recently-used: a new or repeated entry always ends up at index
			// 0, with no duplicates.
			if (!SerialNums.Contains(serialNumber))
				SerialNums.Insert(0, serialNumber);
			else
			{
				// Put on top
				SerialNums.Remove(serialNumber);
				// Remove drops only the first match, which is the single existing entry since
				// duplicates are never inserted.
				SerialNums.Insert(0, serialNumber);
			}
		}

		/// <summary>
		/// A new IP address is added
		/// </summary>
		/// <param name="address">The new IP address to add</param>
		public void AddIpAddress(string address)
		{
			if (!IpAddresses.Contains(address))
				IpAddresses.Insert(0, address);
			else
			{
				IpAddresses.Remove(address);
				IpAddresses.Insert(0, address);
			}
		}

		/// <summary>
		/// A null node yields an empty configuration whose address class keeps its default.
		/// </summary>
		public static DeviceIPAddressControlConfiguration FromXml(XmlNode node)
		{
			var config = new DeviceIPAddressControlConfiguration();
			if (node != null)
			{
				// The read order does not matter here, but ToXml writes the same three elements in
				// the same order.
				config.ReadAddressClass(node);
				config.ReadIpAddressesFromXml(node);
				config.ReadSerialNumsFromXml(node);
			}

			return config;
		}

		private void ReadAddressClass(XmlNode node)
		{
			// SerialNumber is the fallback when the element is absent or its text does not parse.
			AddressClass = DeviceIPAddressControl.DeviceAddressClass.SerialNumber;

			var addressClassNode = node.SelectSingleNode("./AddressClass");

			if (addressClassNode is null)
				return;

			try
			{
				// Enum.Parse also accepts a number, so a numeric value that names no member is
				// kept as is.
				AddressClass = (DeviceIPAddressControl.DeviceAddressClass)Enum.Parse(
					typeof(DeviceIPAddressControl.DeviceAddressClass),
					addressClassNode.InnerText);
			}
			catch
			{
				// leave it as the default
			}
		}

		private void ReadSerialNumsFromXml(XmlNode node)
		{
			var rightNode = node.SelectNodes("./SerialNumbers/SerialNumber");

			if (rightNode is null)
				return;

			// Entries are appended in document order, so the first saved item stays on top after
			// loading.
			foreach (XmlNode no in rightNode)
				SerialNums.Add(no.InnerText);
		}

		private void ReadIpAddressesFromXml(XmlNode node)
		{
			XmlNodeList rightNode = (XmlNodeList)node.SelectNodes("./IpAddresses/IP");

			if (rightNode is null)
				return;

			foreach (XmlNode no in rightNode)
				IpAddresses.Add(no.InnerText);
		}

		public void ToXml(XmlWriter writer)
		{
			WriteAddressClass(writer);
			WriteIpAddressesToXml(writer);
			WriteSerialNumsToXml(writer);
		}

		private void WriteAddressClass(XmlWriter writer)
		{
			writer.WriteElementString("AddressClass", AddressClass.ToString());
		}

		private void WriteIpAddressesToXml(XmlWriter writer)
		{
			writer.WriteStartElement("IpAddresses");
			foreach (var current in IpAddresses)
				writer.WriteElementString("IP", current);
			writer.WriteEndElement();
		}

		private void WriteSerialNumsToXml(XmlWriter writer)
		{
			writer.WriteStartElement("SerialNumbers");
			foreach (var current in SerialNums)
				writer.WriteElementString("SerialNumber", current);
			writer.WriteEndElement();
		}
	}
}
