using System;
using System.Net;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// Event arguments for IP address changed events
	/// </summary>
	public class IPAddressChangedEventArgs : System.EventArgs
	{
		/// <summary>
		/// Gets the IP address that was changed
		/// </summary>
		public IPAddress Address { get; private set; }

		/// <summary>
		/// Constructs IPAddress changed event arguments
		/// </summary>
		/// <param name="address">the IP address</param>
		public IPAddressChangedEventArgs(IPAddress address)
		{
			// The address is rebuilt from its bytes, so the event holds its own instance; a null
			// address leaves Address null.
			if (address != null)
				Address = new IPAddress(address.GetAddressBytes());
		}
	}
}
