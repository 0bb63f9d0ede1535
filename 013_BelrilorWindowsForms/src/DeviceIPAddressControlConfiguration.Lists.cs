using System.Collections.Generic;

namespace Belrilor.Windows.Forms
{
	public partial class DeviceIPAddressControlConfiguration
	{
		/// <summary>
		/// Constructs an empty configuration: no IP addresses, no serial numbers and the address
		/// class <see cref="DeviceIPAddressControl.DeviceAddressClass.SerialNumber"/>.
		/// </summary>
		public DeviceIPAddressControlConfiguration()
		{
			IpAddresses = new List<string>();
			SerialNums = new List<string>();
		}
	}
}
