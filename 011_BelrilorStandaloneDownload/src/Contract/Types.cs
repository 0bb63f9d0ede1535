using System;

namespace Belrilor.StandaloneDevice.Contract
{
  /// <summary>
  /// The kind of a device address.
  /// </summary>
  public enum DeviceAddressTypes
  {
    /// <summary>
    /// An IP address.
    /// </summary>
    IP,
  }

  /// <summary>
  /// The memory of the device a configuration is stored in.
  /// </summary>
  public enum DeviceMemoryType
  {
    /// <summary>
    /// The volatile memory.
    /// </summary>
    RAM,

    /// <summary>
    /// The flash memory.
    /// </summary>
    Flash,
  }

  /// <summary>
  /// The options of a configuration download.
  /// </summary>
  [Flags]
  public enum DownloadFlags
  {
    /// <summary>
    /// No option.
    /// </summary>
    None = 0,
  }

  /// <summary>
  /// The kind of a file added to the configuration.
  /// </summary>
  public enum ConfigFileTypes
  {
    /// <summary>
    /// No particular kind.
    /// </summary>
    None,
  }

  /// <summary>
  /// The kind of an IO port.
  /// </summary>
  public enum IoPortCategory
  {
    /// <summary>
    /// No particular kind.
    /// </summary>
    None,
  }

  /// <summary>
  /// An application stored on the device.
  /// </summary>
  public class ApplicationInfo
  {
  }

  /// <summary>
  /// A license stored on the device.
  /// </summary>
  public class LicenseInfo
  {
    private readonly Guid m_ID;
    private readonly string m_Name;

    /// <summary>
    /// Initializes a new instance of the <see cref="LicenseInfo"/> class.
    /// </summary>
    public LicenseInfo(Guid id, string name)
    {
      m_ID = id;
      m_Name = name;
    }

    /// <summary>
    /// Gets the ID of the license.
    /// </summary>
    public Guid ID
    {
      get { return m_ID; }
    }

    /// <summary>
    /// Gets the name of the license.
    /// </summary>
    public string Name
    {
      get { return m_Name; }
    }
  }

  /// <summary>
  /// The IP configuration of one network interface of the device.
  /// </summary>
  public class IPConfiguration
  {
    /// <summary>
    /// Gets or sets the name of the network interface.
    /// </summary>
    public string InterfaceName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the address is obtained by DHCP.
    /// </summary>
    public bool UseDhcp { get; set; }

    /// <summary>
    /// Gets or sets the IP address.
    /// </summary>
    public string IPAddress { get; set; }

    /// <summary>
    /// Gets or sets the subnet mask.
    /// </summary>
    public string SubnetMask { get; set; }

    /// <summary>
    /// Gets or sets the default gateway.
    /// </summary>
    public string DefaultGateway { get; set; }
  }
}
