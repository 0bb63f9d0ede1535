using System;
using System.Net;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
  /// <summary>
  /// Class to calculate a serial number from an IP-address and vice-versa.
  /// </summary>
  public class IpAddressCalculation : IIpAddressCalculation
  {
    /// <summary>
    /// Calculates an IP-address from a given serial number.
    /// </summary>
    /// <param name="serial">Serial number of the device.</param>
    /// <returns>IP-address for the device.</returns>
    public IPAddress IpAddressFromSerialNumber(string serial)
    {
      IPAddress ipAddress = null;
      uint number;

      // normalize serial, we accept HW123456 and 123456
      if (serial.IndexOf("HW") == 0)
      {
        // remove the nasty HW
        serial = serial.Remove(0, 2);
      }

      // first, make an uint from this string
      number = uint.Parse(serial);

      // is this serial number (the number) out of the limits?
      if (number < 865536)
      {
        throw new ArgumentOutOfRangeException("Invalid serial number " + serial);
      }
      else if (number < 930560)
      {
        byte num3;
        byte num4;
        uint num2 = number - 865536;
        num3 = (byte)((num2) / 254);
        // The last octet runs from 1 to 254. For example, serial 865791 gives offset 255, which
        // becomes 169.254.1.2.
        num4 = (byte)((num2 % 254) + 1);
        // The formatted string is always a valid dotted quad, so ipAddress is set whenever this
        // branch runs.
        IPAddress.TryParse(string.Format("169.254.{0}.{1}", num3, num4), out ipAddress);
      }
      else
      {
        throw new ArgumentOutOfRangeException("Invalid serial number " + serial);
      }

      return ipAddress;
    }

    /// <summary>
    /// Calculates a serial number from a given IP-address.
    /// </summary>
    /// <param name="ipAddress">IP-address of a device.</param>
    /// <returns>Serial number for the device.</returns>
    public string IpAddressToSerialNumber(IPAddress ipAddress)
    {
      string serialNumber = null;
      byte[] addressBytes = ipAddress.GetAddressBytes();
      do
      {
        if (169 != addressBytes[0])
        {
          break;
        }

        if (254 != addressBytes[1])
        {
          break;
        }

        uint serialNum = ((uint)(865536 + ((addressBytes[2] * 254) + addressBytes[3]))) - 1;
        serialNumber = serialNum.ToString();
      }
      while(false);

      // This returns null for addresses outside 169.254.x.x.
      return serialNumber;
    }
  }
}
