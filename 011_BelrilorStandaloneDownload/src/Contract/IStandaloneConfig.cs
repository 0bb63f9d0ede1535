using System;
using System.Collections.Generic;
using Belrilor.StandaloneConfig;

namespace Belrilor.StandaloneDevice.Contract
{
  /// <summary>
  /// A configuration session on one standalone device: its sockets, IO ports, versions and managers.
  /// </summary>
  public interface IStandaloneConfig : IDisposable
  {
    /// <summary>
    /// Ends the session; the session refuses further calls.
    /// </summary>
    void Close();

    /// <summary>
    /// Connects the session to the device at the given address.
    /// </summary>
    void SetDevice(string address, string deviceType, DeviceAddressTypes addressType);

    /// <summary>
    /// Gets the address of the connected device and the name of its interface.
    /// </summary>
    void GetDevice(ref string address, ref string interfaceName, DeviceAddressTypes addressType);

    /// <summary>
    /// Gets the firmware version, device name and serial number of the device.
    /// </summary>
    void GetFirmwareVersion(ref Version version, ref string deviceName, ref string serialNumber);

    /// <summary>
    /// Gets the version of the device's driver.
    /// </summary>
    Version DriverVersion { get; }

    /// <summary>
    /// Gets the address of the device's dashboard, or null.
    /// </summary>
    string DashboardUrl { get; }

    /// <summary>
    /// Gets the type of the device's EtherCAT controller.
    /// </summary>
    string EtherCatControllerType { get; }

    /// <summary>
    /// Gets a value indicating whether the device must be stopped to be configured.
    /// </summary>
    bool RequiresStoppedConfig { get; }

    /// <summary>
    /// Tells whether a configuration for the given device type suits this device.
    /// </summary>
    bool IsCompatible(string deviceType);

    /// <summary>
    /// Tells whether a configuration is stored in the given memory of the device.
    /// </summary>
    bool IsConfigurationAvailable(DeviceMemoryType mode);

    /// <summary>
    /// Gets the bus sockets of the device.
    /// </summary>
    IList<BusSocket> Sockets { get; }

    /// <summary>
    /// Gets the IO ports of the device.
    /// </summary>
    IList<IoPort> IoPorts { get; }

    /// <summary>
    /// Gets the manager of the device's system clock, or null.
    /// </summary>
    IDateTimeManager SystemClockManager { get; }

    /// <summary>
    /// Gets the manager of the device's time zone, or null.
    /// </summary>
    ITimeZoneManager TimeZoneManager { get; }

    /// <summary>
    /// Gets the manager of the device's files, or null.
    /// </summary>
    IFileManager FileManager { get; }

    /// <summary>
    /// Gets the manager of the device's mounted drives, or null.
    /// </summary>
    IMountManager MountManager { get; }

    /// <summary>
    /// Gets the manager of the device's licenses.
    /// </summary>
    ILicenseManager LicenseManager { get; }

    /// <summary>
    /// Gets the manager of the device's firmware update.
    /// </summary>
    IUpdateManager UpdateManager { get; }

    /// <summary>
    /// Gets the configurator of the device's IP settings.
    /// </summary>
    IIPConfigurator IpConfigurator { get; }

    /// <summary>
    /// Gets the configurator of the device's WLAN, or null.
    /// </summary>
    IWlanConfigurator WlanConfigurator { get; }

    /// <summary>
    /// Gets the configurator of the device's USB gadget, or null.
    /// </summary>
    IUsbGadgetConfigurator UsbGadgetConfigurator { get; }

    /// <summary>
    /// Gets or sets the version of the configuration.
    /// </summary>
    Version ConfigurationVersion { get; set; }

    /// <summary>
    /// Gets the version of the device's PLD.
    /// </summary>
    uint PldVersion { get; }

    /// <summary>
    /// Gets the version of the device's FPGA.
    /// </summary>
    uint FpgaVersion { get; }

    /// <summary>
    /// Gets a value indicating whether the session can work without a device.
    /// </summary>
    bool OfflineModeSupported { get; }

    /// <summary>
    /// Gets a value indicating whether a configuration can be exported to a file.
    /// </summary>
    bool ExportSupported { get; }

    /// <summary>
    /// Gets the version and status of the device's root file system.
    /// </summary>
    void GetRootFileSystemVersion(out Version version, out String status);

    /// <summary>
    /// Returns a message when the root file system is older than required, else null.
    /// </summary>
    string AreCompatibleRooFileSystemVersions(IEnumerable<Version> requiredVersions);

    /// <summary>
    /// Returns a message when the firmware is older than required, else null.
    /// </summary>
    string AreCompatibleFirmwareVersions(IEnumerable<Version> requiredVersions);

    /// <summary>
    /// Lets the session work without a device, as one of the given kind.
    /// </summary>
    void SetOfflineMode(string deviceType, int canCtrlCount, int canFdCtrlCount, int linCtrlCount, int flexRayCtrlCount, int etherCatCtrlCount, IoPortCategory[] ioPortCategories, Version firmwareVersion);

    /// <summary>
    /// Exports the configuration to a file.
    /// </summary>
    void ExportConfig(string exportFileName, DeviceMemoryType mode, DownloadFlags flags);

    /// <summary>
    /// Gets the applications stored in the given memory of the device.
    /// </summary>
    IList<ApplicationInfo> GetApplications(DeviceMemoryType mode);

    /// <summary>
    /// Adds a driver file to the configuration.
    /// </summary>
    void AddDriverFile(string path, ConfigFileTypes fileType, string startingAddon, string startAddon, string stoppingAddon, string stopAddon, IList<Variable> variables);
  }
}
