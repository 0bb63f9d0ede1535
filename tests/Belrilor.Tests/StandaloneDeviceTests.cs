using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Belrilor.FlexRayCcm;
using Belrilor.StandaloneDevice.Contract;
using Xunit;

namespace Belrilor.Tests
{
    using StandaloneConfig = Belrilor.FlexRayCcm.StandaloneConfig;

    /// <summary>Configuration sessions on the device stand-in at this machine's address.</summary>
    public class StandaloneDeviceTests
    {
        private const string Address = "127.0.0.1";

        private static StandaloneConfig Open()
        {
            var sc = new StandaloneConfig();
            sc.SetDevice(Address, "FRC_EP150", DeviceAddressTypes.IP);
            return sc;
        }

        [Fact]
        public void SessionListsSocketsAndRefusesCallsOnceClosed()
        {
            var sc = Open();
            var can = sc.Sockets.OfType<CanSocket>().ToList();
            Assert.Equal(new[] { 1, 2 }, can.Select(s => s.ControllerIndex));
            Assert.Equal(new[] { false, true }, can.Select(s => s.Capabilities.FlexibleDataRateSupported));
            Assert.All(can, s => Assert.True(s.Capabilities.BusOffRecoveryTimeoutMin <= s.Capabilities.BusOffRecoveryTimeoutMax));
            Assert.All(can, s => Assert.True(s.Capabilities.AutoDetectTimeoutMin <= s.Capabilities.AutoDetectTimeoutMax));
            var flexRay = sc.Sockets.OfType<FlexRaySocket>().ToList();
            Assert.Equal(new[] { "FlexRay-1", "FlexRay-2" }, flexRay.Select(s => s.Name));
            Assert.Equal("E-Ray", flexRay[0].ControllerType);
            Assert.Equal(BusProtocol.Iem, sc.Sockets.Last().Protocol);
            Assert.True(sc.IsCompatible("flexray_ccm"));
            Assert.False(sc.IsCompatible("CAN-IB"));
            string address = null, interfaceName = null;
            sc.GetDevice(ref address, ref interfaceName, DeviceAddressTypes.IP);
            Assert.Equal(Address, address);

            var licenses = sc.LicenseManager;
            sc.Close();
            Assert.Throws<ObjectDisposedException>(() => sc.Sockets);
            Assert.Throws<ObjectDisposedException>(() => sc.IsCompatible("FRC_EP150"));
            Assert.Throws<ObjectDisposedException>(() => licenses.GetLicenses());
        }

        [Fact]
        public void SetDeviceRefusesOtherDeviceTypesAndAddressesWithoutDevice()
        {
            using (var sc = new StandaloneConfig())
            {
                Assert.Throws<NotSupportedException>(() => sc.SetDevice(Address, "CAN-IB", DeviceAddressTypes.IP));
                Assert.Throws<COMException>(() => sc.SetDevice("no-device", "FlexRay_CCM", DeviceAddressTypes.IP));
            }
        }

        [Fact]
        public void FirmwareIsCheckedAgainstRequiredVersions()
        {
            using (var sc = Open())
            {
                Version version = null;
                string name = null, serial = null;
                sc.GetFirmwareVersion(ref version, ref name, ref serial);
                Assert.Equal(new Version(2, 4, 2), version);
                Assert.Equal("FRC-EP150", name);
                Assert.Equal(new Version(2, 5, 0), sc.DriverVersion);

                Assert.Null(sc.AreCompatibleFirmwareVersions(new[] { new Version(2, 0), new Version(2, 4) }));
                string message = sc.AreCompatibleFirmwareVersions(new[] { new Version(3, 0), new Version(2, 0) });
                Assert.Contains("Required:\tV3.0", message);
                Assert.Contains("Present:\tV2.4.2", message);

                var device = CcmDevice.At(Address);
                device.FirmwareVersion = null;
                try
                {
                    Assert.Contains("Required:\tV2.0", sc.AreCompatibleFirmwareVersions(new[] { new Version(2, 0) }));
                }
                finally
                {
                    device.FirmwareVersion = new Version(2, 4, 2);
                }
            }
        }

        [Fact]
        public void UpdateIsPossibleAndFindsTheShippedImage()
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(StandaloneConfig).Assembly.Location), "..", "..", "FlexRayFwUpdate");
            using (var sc = Open())
            {
                Assert.Null(sc.UpdateManager.DefaultFirmwareImageFilePath);
                Directory.CreateDirectory(folder);
                try
                {
                    File.WriteAllText(Path.Combine(folder, "ccm_upd_2.5.tgz"), "image");
                    Assert.Equal("ccm_upd_2.5.tgz", Path.GetFileName(sc.UpdateManager.DefaultFirmwareImageFilePath));
                }
                finally
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void DeviceListsNoLicensesAndRefusesLicenseFiles()
        {
            string file = Path.GetTempFileName();
            using (var sc = Open())
            {
                try
                {
                    Assert.Empty(sc.LicenseManager.GetLicenses());
                    var e = Assert.Throws<COMException>(() => sc.LicenseManager.DownloadLicenseFile(file));
                    Assert.Equal(unchecked((int)0x800B0100), e.ErrorCode);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void IpConfiguratorEnumeratesTheDeviceConfigurations()
        {
            using (var sc = Open())
            {
                var configs = sc.IpConfigurator.ToList();
                Assert.Equal(new[] { "eth0", "eth1" }, configs.Select(c => c.InterfaceName));
                Assert.Equal(Address, configs[0].IPAddress);
                Assert.False(configs[0].UseDhcp);
                Assert.True(configs[1].UseDhcp);
            }
        }
    }
}
