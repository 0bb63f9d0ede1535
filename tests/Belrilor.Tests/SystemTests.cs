using System;
using System.Configuration;
using System.IO;
using Belrilor.System.Configuration;
using Belrilor.System.Contract.Registry;
using Belrilor.System.Registry;
using Xunit;

namespace Belrilor.Tests
{
    /// <summary>
    /// Registry6432 reads the store of the Advapi32 stand-in (stubs/advapi32): a folder per key under
    /// $BELRILOR_REGISTRY_ROOT/VIEW/HIVE, a file per string value.
    /// </summary>
    public class SystemTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Registry6432 registry = new Registry6432();

        public SystemTests()
        {
            Environment.SetEnvironmentVariable("BELRILOR_REGISTRY_ROOT", root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string Key(string view, string path)
        {
            string folder = Path.Combine(root, view, "HKEY_LOCAL_MACHINE", path.Replace('\\', '/'));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private class ProgramSettings : ApplicationSettingsBase
        {
            [UserScopedSetting]
            [DefaultSettingValue("CAN1")]
            public string LastBus
            {
                get { return (string)this["LastBus"]; }
                set { this["LastBus"] = value; }
            }
        }

        [Fact]
        public void ListsSubKeysAndReadsValuesInTheChosenView()
        {
            Key("32", @"SOFTWARE\Vendor\Driver32");
            File.WriteAllText(Path.Combine(Key("32", @"SOFTWARE\Vendor"), "InstallDir"), @"C:\Program Files (x86)\Vendor");
            Key("64", @"SOFTWARE\Vendor\Driver64");
            Key("64", @"SOFTWARE\Vendor\Tools");
            File.WriteAllText(Path.Combine(Key("64", @"SOFTWARE\Vendor"), "InstallDir"), @"C:\Program Files\Vendor");

            Assert.Equal(new[] { "Driver32" }, registry.QuerySubKeyNames(RegistryPart.Registry32, RegistryHive.LocalMachine, @"SOFTWARE\Vendor"));
            Assert.Equal(new[] { "Driver64", "Tools" }, registry.QuerySubKeyNames(RegistryPart.Registry64, RegistryHive.LocalMachine, @"SOFTWARE\Vendor"));
            Assert.Equal(@"C:\Program Files (x86)\Vendor", registry.QueryStringValue(RegistryPart.Registry32, RegistryHive.LocalMachine, @"SOFTWARE\Vendor", "InstallDir"));
            Assert.Equal(@"C:\Program Files\Vendor", registry.QueryStringValue(RegistryPart.Registry64, RegistryHive.LocalMachine, @"SOFTWARE\Vendor", "InstallDir"));
        }

        [Fact]
        public void MissingKeyGivesEmptyListAndNullValueAndMissingValueGivesEmptyString()
        {
            Key("64", @"SOFTWARE\Vendor");

            Assert.Empty(registry.QuerySubKeyNames(RegistryPart.Registry32, RegistryHive.LocalMachine, @"SOFTWARE\Vendor"));
            Assert.Null(registry.QueryStringValue(RegistryPart.Registry32, RegistryHive.LocalMachine, @"SOFTWARE\Vendor", "InstallDir"));
            Assert.Equal(string.Empty, registry.QueryStringValue(RegistryPart.Registry64, RegistryHive.LocalMachine, @"SOFTWARE\Vendor", "InstallDir"));
        }

        [Fact]
        public void LongNamesAndValuesAreReadWholeUpToTheBufferSize()
        {
            string longName = new string('k', 255);
            string folder = Key("64", @"SOFTWARE\Vendor\" + longName);
            File.WriteAllText(Path.Combine(folder, "Fits"), new string('v', 1023));
            File.WriteAllText(Path.Combine(folder, "TooLong"), new string('v', 1024));

            Assert.Equal(new[] { longName }, registry.QuerySubKeyNames(RegistryPart.Registry64, RegistryHive.LocalMachine, @"SOFTWARE\Vendor"));
            Assert.Equal(new string('v', 1023), registry.QueryStringValue(RegistryPart.Registry64, RegistryHive.LocalMachine, @"SOFTWARE\Vendor\" + longName, "Fits"));
            Assert.Equal(string.Empty, registry.QueryStringValue(RegistryPart.Registry64, RegistryHive.LocalMachine, @"SOFTWARE\Vendor\" + longName, "TooLong"));
        }

        [Fact]
        public void UpgradesUserSettingsOncePerVersion()
        {
            // Mono keeps the user settings under XDG_DATA_HOME: a fresh folder is a first start.
            string previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            try
            {
                var upgrader = new UserSettingsUpgrader();
                Assert.True(upgrader.Upgrade(new ProgramSettings()));
                Assert.False(upgrader.Upgrade(new ProgramSettings()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
            }
        }
    }
}
