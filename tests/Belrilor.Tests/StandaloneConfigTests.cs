using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Controllers;
using Belrilor.Logging;
using Belrilor.StandaloneConfig;
using Xunit;

namespace Belrilor.Tests
{
    public class StandaloneConfigTests : IDisposable
    {
        /// <summary>Records the errors the serializer logs; it logs nothing else.</summary>
        private class ErrorLogger : ILogger
        {
            public readonly List<string> Errors = new List<string>();
            public string Name { get { return "errors"; } }
            public ILoggerRepository Repository { get { return null; } }
            public void Error(object message) { Errors.Add(message.ToString()); }
            public void Log(ILogEvent logEvent) { }
            public void Debug(object message) { }
            public void DebugFormat(string format, params object[] args) { }
            public void DebugFormat(string format, object arg0) { }
            public void DebugFormat(string format, object arg0, object arg1) { }
            public void DebugFormat(string format, object arg0, object arg1, object arg2) { }
            public void Info(object message) { }
            public void InfoFormat(string format, params object[] args) { }
            public void InfoFormat(string format, object arg0) { }
            public void InfoFormat(string format, object arg0, object arg1) { }
            public void InfoFormat(string format, object arg0, object arg1, object arg2) { }
            public void Warn(object message) { }
            public void WarnFormat(string format, params object[] args) { }
            public void WarnFormat(string format, object arg0) { }
            public void WarnFormat(string format, object arg0, object arg1) { }
            public void WarnFormat(string format, object arg0, object arg1, object arg2) { }
            public void ErrorFormat(string format, params object[] args) { }
            public void ErrorFormat(string format, object arg0) { }
            public void ErrorFormat(string format, object arg0, object arg1) { }
            public void ErrorFormat(string format, object arg0, object arg1, object arg2) { }
            public void Fatal(object message) { }
            public void FatalFormat(string format, params object[] args) { }
            public void FatalFormat(string format, object arg0) { }
            public void FatalFormat(string format, object arg0, object arg1) { }
            public void FatalFormat(string format, object arg0, object arg1, object arg2) { }
        }

        private readonly string mDir = Path.Combine(Path.GetTempPath(), "sdcfg-" + Guid.NewGuid().ToString("N"));
        private readonly ErrorLogger mLogger = new ErrorLogger();

        public StandaloneConfigTests()
        {
            Directory.CreateDirectory(mDir);
        }

        public void Dispose()
        {
            Directory.Delete(mDir, true);
        }

        private static ICanFdBitTiming Timing(ICanBitTiming standard)
        {
            return new CanFdBitTiming { StandardTiming = standard };
        }

        private static StandaloneApplication BuildApplication()
        {
            var logging = new Feature { Name = "Logging", Enabled = true };
            var gateway = new Feature { Name = "Gateway", Enabled = false };
            var app = new StandaloneApplication { ID = 7, DeviceType = "FRC_EP150", Name = "Main", Description = "Line one\nLine two",
                FirmwareVersion = new Version(1, 2), DriverVersion = new Version(3, 4), BinaryConfigFilePath = "main.bin" };
            app.Features.Add(logging);
            app.Features.Add(gateway);

            var license = new RuntimeLicense { ID = Guid.NewGuid(), Name = "Gateway", Flags = 26 };
            license.ReferencingFeatures.Add(gateway);
            app.Licenses.Add(license);

            var file = new UserFile { LongName = "Logger", Path = "bin/logger", FileType = UserFile.ContentType.UserApplication,
                StartScript = "cd /opt\n\t./logger", StopScript = "kill logger" };
            file.ReferencingFeatures.Add(logging);
            file.Variables.Add(new Variable { Name = "Port", DataType = "UInt16", Value = "80", MinValue = "1", MaxValue = "1024" });
            app.Files.Add(file);
            app.Drivers.Add(new UserFile { LongName = "Driver", Path = "drv.ko", FileType = UserFile.ContentType.KernelModule });

            app.Hooks.Add(new Hook { Event = Hook.DownloadEvent.BeforeDownload, AssemblyPath = "hooks/pre.dll" });
            var hook = new Hook { Event = Hook.DownloadEvent.AfterDownload, SourcePath = "hooks/post.cs" };
            hook.References.Add("System.dll");
            app.Hooks.Add(hook);

            var fd = new CanController { Number = 1, Name = "CAN1", Enabled = true };
            fd.Settings.OperationMode = CanOperationModes.Standard | CanOperationModes.ErrorFrameDetection | CanOperationModes.BusOffRecovery;
            fd.Settings.BusOffRecoveryTimeout = TimeSpan.FromSeconds(2);
            fd.Settings.Timing = new CanFdBitTiming { StandardTiming = PredefinedCanBitTimings.Instance.Cia500KBit,
                FlexibleDataRateEnabled = true, FastTiming = PredefinedCanBitTimings.Instance.CiaFd2000KBit };
            var raw = new CanController { Number = 2, Name = "CAN2" };
            raw.Settings.Timing = Timing(new CanBitTimingRaw(Sja1000Can.Instance, false, 2, 13, 2, 1, 0, false));
            var autobaud = new CanController { Number = 3, Name = "CAN3" };
            autobaud.Settings.Timing = new CanFdBitTiming { AutoDetectEnabled = true, AutoDetectTimeout = TimeSpan.FromSeconds(3) };
            autobaud.Settings.AutobaudTimings = new List<ICanFdBitTiming> { Timing(PredefinedCanBitTimings.Instance.Cia250KBit), Timing(PredefinedCanBitTimings.Instance.Cia125KBit) };
            app.FieldBusControllers.Add(fd);
            app.FieldBusControllers.Add(raw);
            app.FieldBusControllers.Add(autobaud);
            app.FieldBusControllers.Add(new LinController { Number = 1, Name = "LIN1", Enabled = true, Bitrate = 19200, BusCoupling = LinBusCoupling.Master });
            app.FieldBusControllers.Add(new FlexRayController { Number = 1, Name = "FR1", IniFilePath = "fr/node.ini" });
            app.FieldBusControllers.Add(new EtherCatController { Number = 1, Name = "ECAT", ControllerType = EtherCatControllerType.Abcc_Ect });

            app.EthernetInterfaces.Add(new LanInterface(0));
            app.EthernetInterfaces.Add(new UsbGadgetInterface(1));
            app.IoPorts.Add(new IoPort { Number = 2, Enabled = true, Name = "DI2", PortType = IoPortType.Digital,
                Direction = IoPortDirection.Input, SampleRate = TimeSpan.FromMilliseconds(10) });
            return app;
        }

        private string Save(StandaloneApplication app)
        {
            var config = new StandaloneDeviceConfig { Name = "Bench", Description = "Test bench", TargetMemory = DeviceMemory.Flash,
                VerifyDownload = true, AllowPopupWindows = true };
            config.Applications.Add(app);
            config.ControlItems.Add(new CanControlItem(ControlCommand.SwitchApplication, 1, 0x123, true, false));
            string path = Path.Combine(mDir, "bench" + XmlSerializer.FileExtension);
            XmlSerializer.Serialize(config, path, mLogger);
            return path;
        }

        private void Edit(string path, Action<XElement> edit)
        {
            XDocument document = XDocument.Load(path);
            edit(document.Root);
            document.Save(path);
        }

        [Fact]
        public void SavedConfigurationLoadsBackEqual()
        {
            StandaloneApplication app = BuildApplication();
            string path = Save(app);

            StandaloneDeviceConfig loaded = XmlSerializer.Deserialize(path, mLogger);

            Assert.Equal(typeof(XmlSerializer).Assembly.GetName().Version, loaded.BinaryFormatVersion);
            Assert.Equal(new object[] { "Bench", "Test bench", path, DeviceMemory.Flash, true, false, true },
                new object[] { loaded.Name, loaded.Description, loaded.FilePath, loaded.TargetMemory, loaded.VerifyDownload, loaded.UserFilesOnly, loaded.AllowPopupWindows });
            StandaloneApplication back = Assert.Single(loaded.Applications);
            Assert.Equal(app, back);
            Assert.Equal("cd /opt\n\t./logger", back.Files[0].StartScript);
            Assert.Same(back.Features[0], back.Files[0].ReferencingFeatures[0]);
            Assert.Equal(Environment.UserName, back.Origin.UserName);
            var item = Assert.IsType<CanControlItem>(Assert.Single(loaded.ControlItems));
            Assert.Equal(new object[] { ControlCommand.SwitchApplication, 1u, 0x123u, true, false },
                new object[] { item.Command, item.ControllerNumber, item.FrameId, item.Standard, item.Extended });
            Assert.Empty(mLogger.Errors);

            // Absolute paths are stored relative to the folder of the file.
            app.Files[0].Path = Path.Combine(mDir, "bin", "logger");
            ((FlexRayController)app.FieldBusControllers[4]).IniFilePath = Path.Combine(Path.GetDirectoryName(mDir), "node.ini");
            back = XmlSerializer.Deserialize(Save(app), mLogger).Applications[0];
            Assert.Equal("./bin/logger", back.Files[0].Path);
            Assert.Equal("../node.ini", ((FlexRayController)back.FieldBusControllers[4]).IniFilePath);
        }

        [Fact]
        public void LoadRefusesMissingNodesAndOtherFormats()
        {
            string path = Save(BuildApplication());
            Edit(path, root => root.Element("Applications").Element("Application").Element("ID").Remove());
            Assert.Contains("'Application/ID'", Assert.Throws<SerializationException>(() => XmlSerializer.Deserialize(path, mLogger)).Message);

            path = Save(BuildApplication());
            Edit(path, root => root.Element("FormatVersion").Value = "99.0");
            Assert.Contains("Unsupported file format V99.0", Assert.Throws<SerializationException>(() => XmlSerializer.Deserialize(path, mLogger)).Message);

            Edit(path, root => root.Element("FormatVersion").Value = "1.1");
            Assert.Throws<NotSupportedException>(() => XmlSerializer.Deserialize(path, mLogger));
        }

        [Fact]
        public void LegacyBitratesAreConvertedOrReplacedWithAnError()
        {
            string path = Save(BuildApplication());
            Edit(path, root =>
            {
                root.Element("FormatVersion").Value = "1.5";
                XElement[] can = root.Descendants("BusController").Where(e => (string)e.Attribute("BusType") == "CAN").ToArray();
                can[0].SetAttributeValue("BTR0", "0");
                can[0].SetAttributeValue("BTR1", "28");
                can[1].SetAttributeValue("BTR0", "5");
                can[1].SetAttributeValue("BTR1", "20");
            });

            StandaloneApplication app = XmlSerializer.Deserialize(path, mLogger).Applications[0];

            Assert.Same(PredefinedCanBitTimings.Instance.Cia500KBit, ((CanController)app.FieldBusControllers[0]).Settings.Timing.StandardTiming);
            Assert.Same(PredefinedCanBitTimings.Instance.Cia125KBit, ((CanController)app.FieldBusControllers[1]).Settings.Timing.StandardTiming);
            Assert.StartsWith("CAN-2: Failed to convert legacy CAN bitrate", Assert.Single(mLogger.Errors));
            Assert.EndsWith("(Unknown: Converted from file format V1.5)", app.Origin.ToolName);
        }

        [Fact]
        public void ApplicationNotifiesChangesAndClonesEqual()
        {
            StandaloneApplication app = BuildApplication();
            var changes = new List<string>();
            app.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);

            app.Name = "Renamed";
            app.Name = "Renamed";
            app.Files[0].LongName = "Recorder";
            Assert.Equal(new[] { "Name", "Files" }, changes);

            var clone = (StandaloneApplication)app.Clone();
            Assert.Equal(app, clone);
            Assert.Same(clone.Features[0], Assert.Single(clone.Files[0].ReferencingFeatures));
            Assert.Same(clone.Features[1], Assert.Single(clone.Licenses[0].ReferencingFeatures));

            clone.Features[0].Enabled = false;
            Assert.False(clone.Files[0].Enabled);
            Assert.True(app.Files[0].Enabled);
            Assert.NotEqual(app, clone);
        }

        [Fact]
        public void VariableValuesAreCheckedAgainstTypeAndLimits()
        {
            var variable = new Variable { Name = "Port", DataType = "UInt16", Value = "80", MinValue = "1", MaxValue = "1024" };
            object result;

            Assert.True(variable.TryParse("80", out result));
            Assert.Equal((ushort)80, result);
            Assert.Equal("", variable.Error);
            Assert.False(variable.TryParse("2000", out result));
            Assert.Equal("Converting variable Port with value 80 failed: maximum overrun", variable.Error);
            Assert.False(variable.TryParse("0", out result));
            Assert.EndsWith("minimum overrun", variable.Error);
            Assert.False(variable.TryParse("port", out result));
            Assert.EndsWith("conversion failure", variable.Error);

            variable.DataType = "IPV4Address";
            Assert.True(variable.TryParse("127.0.0.1", out result));
            Assert.False(variable.TryParse("127.0.0.256", out result));

            variable.DataType = "Float";
            variable.MinValue = variable.MaxValue = "";
            Assert.False(variable.TryParse("1", out result));
            Assert.EndsWith("wrong datatype", variable.Error);

            variable.DataType = "99";
            Assert.False(variable.TryParse("1", out result));
            Assert.EndsWith("wrong datatype", variable.Error);
        }
    }
}
