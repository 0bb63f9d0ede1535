using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belrilor.StandaloneDevice.Contract
{
  /// <summary>
  /// Manages the licenses stored on the device.
  /// </summary>
  public interface ILicenseManager
  {
    /// <summary>
    /// Gets the licenses of the device.
    /// </summary>
    ReadOnlyCollection<LicenseInfo> GetLicenses();

    /// <summary>
    /// Downloads a license file to the device.
    /// </summary>
    void DownloadLicenseFile(string path);

    /// <summary>
    /// Makes the device read its license file again.
    /// </summary>
    void ReloadLicenseFile();
  }

  /// <summary>
  /// Manages the firmware update of the device.
  /// </summary>
  public interface IUpdateManager
  {
    /// <summary>
    /// Raised when the default licenses of the device are required.
    /// </summary>
    event EventHandler<LicenseEventArgs> DefaultLicensesRequired;

    /// <summary>
    /// Raised when a prerequisite of the update is missing.
    /// </summary>
    event EventHandler<PrerequisiteMissingEventArgs> PrerequisiteMissing;

    /// <summary>
    /// Raised when the device cannot be identified when entering the update.
    /// </summary>
    event EventHandler<UpdateUnidentifiedDeviceEventArgs> UpdateUnidentifiedDevice;

    /// <summary>
    /// Gets the path of the firmware image shipped with the driver, or null.
    /// </summary>
    String DefaultFirmwareImageFilePath { get; }

    /// <summary>
    /// Tells whether the firmware of the device can be updated.
    /// </summary>
    Boolean IsFirmwareUpdatePossible();
  }

  /// <summary>
  /// Configures the IP settings of the device; enumerates its IP configurations.
  /// </summary>
  public interface IIPConfigurator : IEnumerable<IPConfiguration>
  {
    /// <summary>
    /// Gets or sets the IP configuration of the first Ethernet interface.
    /// </summary>
    IPConfiguration IPConfigurationEth0 { get; set; }

    /// <summary>
    /// Gets the addressing mode of the device.
    /// </summary>
    int GetAddressingMode();

    /// <summary>
    /// Gets the default IP address of the device.
    /// </summary>
    string GetDefaultIp();

    /// <summary>
    /// Sets the name of the device.
    /// </summary>
    void SetDeviceName(string deviceName);

    /// <summary>
    /// Gets the name of the device.
    /// </summary>
    string GetDeviceName();
  }

  /// <summary>
  /// Manages the system clock of the device.
  /// </summary>
  public interface IDateTimeManager
  {
  }

  /// <summary>
  /// Manages the time zone of the device.
  /// </summary>
  public interface ITimeZoneManager
  {
  }

  /// <summary>
  /// Manages the files on the device.
  /// </summary>
  public interface IFileManager
  {
  }

  /// <summary>
  /// Manages the drives mounted on the device.
  /// </summary>
  public interface IMountManager
  {
  }

  /// <summary>
  /// Configures the WLAN of the device.
  /// </summary>
  public interface IWlanConfigurator
  {
  }

  /// <summary>
  /// Configures the USB gadget of the device.
  /// </summary>
  public interface IUsbGadgetConfigurator
  {
  }
}
