using System.Net;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an object that translates serial numbers to IP addresses and vice versa.
    /// </summary>
    public interface IIpAddressCalculation
    {
        /// <summary>
        /// Calculates the IP address from the serial number.
        /// </summary>
        /// <param name="serial">The serial number to be translated.</param>
        /// <returns>The <see cref="IPAddress"/> representation of <paramref name="serial"/>.</returns>
        IPAddress IpAddressFromSerialNumber(string serial);

        /// <summary>
        /// Calculates the serial number from the specified IP address.
        /// </summary>
        /// <param name="ipAddress">The IP address to be translated.</param>
        /// <returns>The string representation of <paramref name="ipAddress"/>.</returns>
        string IpAddressToSerialNumber(IPAddress ipAddress);
    }
}
