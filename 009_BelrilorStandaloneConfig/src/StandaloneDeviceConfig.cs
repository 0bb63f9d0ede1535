using System;
using System.ComponentModel;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// The configuration of a standalone device, as stored in a configuration file: its versions, the
    /// target memory, the download flags, the applications and the control items.
    /// </summary>
    public class StandaloneDeviceConfig
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StandaloneDeviceConfig"/> class.
        /// </summary>
        public StandaloneDeviceConfig()
        {
            ConfigurationVersion = new Version(1, 0, 0, 0);
            Name = String.Empty;
            Description = String.Empty;
            FilePath = String.Empty;
            Applications = new BindingList<StandaloneApplication>();
            ControlItems = new BindingList<ControlItem>();
        }

        /// <summary>
        /// Gets or sets the version of the file format the configuration was stored in.
        /// </summary>
        public Version BinaryFormatVersion { get; set; }

        /// <summary>
        /// Gets or sets the version of the configuration.
        /// </summary>
        public Version ConfigurationVersion { get; set; }

        /// <summary>
        /// Gets or sets the memory of the device the configuration goes to.
        /// </summary>
        public DeviceMemory TargetMemory { get; set; }

        /// <summary>
        /// Gets or sets the name of the configuration.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the configuration.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the path of the file the configuration was loaded from.
        /// </summary>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the download is verified.
        /// </summary>
        public bool VerifyDownload { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether only the user files are downloaded.
        /// </summary>
        public bool UserFilesOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the ethernet settings are left as they are.
        /// </summary>
        public bool IgnoreEthernet { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the download may show popup windows.
        /// </summary>
        public bool AllowPopupWindows { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the warning on the time budget of the transmit
        /// buffers is ignored.
        /// </summary>
        public bool IgnoreTxBufferTimeBudgetWarning { get; set; }

        /// <summary>
        /// Gets the applications.
        /// </summary>
        public BindingList<StandaloneApplication> Applications { get; private set; }

        /// <summary>
        /// Gets the control items.
        /// </summary>
        public BindingList<ControlItem> ControlItems { get; private set; }
    }
}
