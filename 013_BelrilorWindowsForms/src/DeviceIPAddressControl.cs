using System;
using System.Net;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// Control to enter the address of a device, either as its serial number or as its IP address,
	/// with the recently used entries of a <see cref="DeviceIPAddressControlConfiguration"/> in the drop-down.
	/// </summary>
	public class DeviceIPAddressControl : UserControl
	{
		/// <summary>
		/// The ways a device address is entered.
		/// </summary>
		public enum DeviceAddressClass
		{
			/// <summary>The serial number of the device, from which its link-local IP address is calculated.</summary>
			SerialNumber,

			/// <summary>The IP address of the device.</summary>
			IpAddress
		}

		private readonly ComboBox m_AddressClassComboBox;
		private readonly ComboBox m_AddressComboBox;
		private readonly IIpAddressCalculation m_IpAddressCalculation = new IpAddressCalculation();
		private DeviceIPAddressControlConfiguration m_Configuration = new DeviceIPAddressControlConfiguration();

		/// <summary>
		/// Occurs when the entered text gives another device address.
		/// </summary>
		public event AddressChangedEventHandler AddressChanged;

		/// <summary>
		/// Constructs the control with an empty configuration.
		/// </summary>
		public DeviceIPAddressControl()
		{
			m_AddressClassComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Left, Width = 100 };
			m_AddressClassComboBox.Items.AddRange(new object[] { DeviceAddressClass.SerialNumber, DeviceAddressClass.IpAddress });
			m_AddressComboBox = new ComboBox { Dock = DockStyle.Fill };
			Controls.Add(m_AddressComboBox);
			Controls.Add(m_AddressClassComboBox);
			Height = m_AddressComboBox.Height;
			m_AddressClassComboBox.SelectedIndexChanged += (sender, e) => FillAddresses();
			m_AddressComboBox.TextChanged += (sender, e) => OnAddressChanged(new IPAddressChangedEventArgs(Address));
			m_AddressClassComboBox.SelectedItem = m_Configuration.AddressClass;
		}

		/// <summary>
		/// Gets or sets the configuration with the address class and the recently used entries.
		/// </summary>
		public DeviceIPAddressControlConfiguration Configuration
		{
			get { return m_Configuration; }
			set
			{
				m_Configuration = value ?? new DeviceIPAddressControlConfiguration();
				m_AddressClassComboBox.SelectedItem = m_Configuration.AddressClass;
				FillAddresses();
			}
		}

		/// <summary>
		/// Gets or sets the entered text, a serial number or an IP address by <see cref="DeviceIPAddressControlConfiguration.AddressClass"/>.
		/// </summary>
		public string AddressText
		{
			get { return m_AddressComboBox.Text; }
			set { m_AddressComboBox.Text = value; }
		}

		/// <summary>
		/// Gets the IP address of the entered device, or null if the text gives none.
		/// </summary>
		public IPAddress Address
		{
			get
			{
				IPAddress address;
				if (m_Configuration.AddressClass == DeviceAddressClass.IpAddress)
					return IPAddress.TryParse(AddressText, out address) ? address : null;
				try
				{
					return m_IpAddressCalculation.IpAddressFromSerialNumber(AddressText.Trim());
				}
				catch (Exception exception) when (exception is FormatException || exception is OverflowException || exception is ArgumentException)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="AddressChanged"/> event.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected virtual void OnAddressChanged(IPAddressChangedEventArgs e)
		{
			AddressChanged?.Invoke(this, e);
		}

		private void FillAddresses()
		{
			m_Configuration.AddressClass = (DeviceAddressClass)m_AddressClassComboBox.SelectedItem;
			m_AddressComboBox.Items.Clear();
			var entries = m_Configuration.AddressClass == DeviceAddressClass.IpAddress ? m_Configuration.IpAddresses : m_Configuration.SerialNums;
			m_AddressComboBox.Items.AddRange(entries.ToArray());
			m_AddressComboBox.Text = entries.Count > 0 ? entries[0] : string.Empty;
		}
	}
}
