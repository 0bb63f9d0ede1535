// Stand-in for the FlexRay-CCM / FRC-EP150 device itself, which this machine lacks: a plain
// simulated device in memory, reached through the configuration server stand-in (CcmServer.cs).
// It answers at the addresses of this machine only (loopback, e.g. 127.0.0.1); the address is
// the one its caller sets, none is named here. Its licence store holds nothing and takes nothing.

using System;
using System.Collections.Generic;
using System.Net;

namespace Belrilor.FlexRayCcm
{
    /// <summary>
    /// A controller of the simulated device, with the configuration it was last sent.
    /// </summary>
    public class CcmController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CcmController"/> class.
        /// </summary>
        public CcmController(string type, uint capabilities)
        {
            Type = type;
            Capabilities = capabilities;
        }

        /// <summary>
        /// Gets the controller type.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Gets or sets the capabilities; bit 9 marks CAN FD.
        /// </summary>
        public uint Capabilities { get; set; }

        /// <summary>
        /// Gets or sets the CAN flags sent to the controller.
        /// </summary>
        public uint Flags { get; set; }

        /// <summary>
        /// Gets or sets the BTR0 register sent to the controller.
        /// </summary>
        public byte Btr0 { get; set; }

        /// <summary>
        /// Gets or sets the BTR1 register sent to the controller.
        /// </summary>
        public byte Btr1 { get; set; }

        /// <summary>
        /// Gets or sets the FlexRay INI file path sent to the controller.
        /// </summary>
        public string IniPath { get; set; }
    }

    /// <summary>
    /// An IP configuration of the simulated device.
    /// </summary>
    public class CcmNetConfig
    {
        /// <summary>
        /// Gets or sets the interface name.
        /// </summary>
        public string InterfaceName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the address comes from DHCP.
        /// </summary>
        public bool Dhcp { get; set; }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets the subnet mask.
        /// </summary>
        public string SubnetMask { get; set; }

        /// <summary>
        /// Gets or sets the gateway.
        /// </summary>
        public string Gateway { get; set; }
    }

    /// <summary>
    /// The simulated device: controllers, versions, name, address and IP configurations.
    /// </summary>
    public class CcmDevice
    {
        private static readonly Dictionary<string, CcmDevice> s_Devices = new Dictionary<string, CcmDevice>();

        private CcmDevice(string address)
        {
            Address = address;
            Name = "FRC-EP150";
            SerialNumber = "HW000001";
            FirmwareVersion = new Version(2, 4, 2);
            DriverVersion = new Version(2, 5, 0);
            CanControllers = new List<CcmController> { new CcmController("SJA1000", 0x00F), new CcmController("SJA1000", 0x20F) };
            FlexRayControllers = new List<CcmController> { new CcmController("E-Ray", 0x001), new CcmController("E-Ray", 0x001) };
            NetConfigs = new List<CcmNetConfig>
            {
                new CcmNetConfig { InterfaceName = "eth0", Address = address, SubnetMask = "255.0.0.0", Gateway = String.Empty },
                new CcmNetConfig { InterfaceName = "eth1", Dhcp = true, Address = String.Empty, SubnetMask = String.Empty, Gateway = String.Empty },
            };
        }

        /// <summary>
        /// Returns the device at the given address, or null when none answers there: only
        /// addresses of this machine answer, each with a device of its own.
        /// </summary>
        public static CcmDevice At(string address)
        {
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip) || !IPAddress.IsLoopback(ip))
            {
                return null;
            }
            lock (s_Devices)
            {
                CcmDevice device;
                if (!s_Devices.TryGetValue(ip.ToString(), out device))
                {
                    device = new CcmDevice(ip.ToString());
                    s_Devices.Add(ip.ToString(), device);
                }
                return device;
            }
        }

        /// <summary>
        /// Gets the address the device answers at.
        /// </summary>
        public string Address { get; private set; }

        /// <summary>
        /// Gets or sets the device name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the firmware version; null when the device reports none.
        /// </summary>
        public Version FirmwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the driver version.
        /// </summary>
        public Version DriverVersion { get; set; }

        /// <summary>
        /// Gets the CAN controllers.
        /// </summary>
        public List<CcmController> CanControllers { get; private set; }

        /// <summary>
        /// Gets the FlexRay controllers.
        /// </summary>
        public List<CcmController> FlexRayControllers { get; private set; }

        /// <summary>
        /// Gets the IP configurations.
        /// </summary>
        public List<CcmNetConfig> NetConfigs { get; private set; }
    }
}
