using System;
using Belrilor.Logging;
using Belrilor.StandaloneConfig;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        static partial void AddConfigJobs()
        {
            Add("config", "FILE: saves a small device configuration to FILE, loads it back and prints it", args =>
            {
                var feature = new Feature { Name = "Logging", Enabled = true };
                var file = new UserFile { LongName = "Logger", Path = "bin/logger", FileType = UserFile.ContentType.UserApplication };
                file.ReferencingFeatures.Add(feature);
                file.Variables.Add(new Variable { Name = "Port", DataType = "UInt16", Value = "80" });
                var application = new StandaloneApplication { ID = 1, DeviceType = "FRC_EP150", Name = "Main" };
                application.Features.Add(feature);
                application.Files.Add(file);
                application.FieldBusControllers.Add(new CanController { Number = 1, Name = "CAN1", Enabled = true });
                application.FieldBusControllers.Add(new LinController { Number = 1, Name = "LIN1", Enabled = true, Bitrate = 19200 });
                application.EthernetInterfaces.Add(new LanInterface(0));
                var config = new StandaloneDeviceConfig { Name = "Example", Description = "Saved by the example" };
                config.Applications.Add(application);

                XmlSerializer.Serialize(config, args[0], NullLogger.Instance);
                config = XmlSerializer.Deserialize(args[0], NullLogger.Instance);

                Console.WriteLine("{0} (format V{1}): {2}", config.Name, config.BinaryFormatVersion, config.Description);
                foreach (StandaloneApplication loaded in config.Applications)
                {
                    Console.WriteLine("  {0} for {1}, saved by {2}@{3} at {4}", loaded, loaded.DeviceType, loaded.Origin.UserName, loaded.Origin.MachineName, loaded.Origin.TimeStamp);
                    foreach (UserFile userFile in loaded.Files)
                    {
                        Console.WriteLine("    file {0}, enabled: {1}", userFile, userFile.Enabled);
                        foreach (Variable variable in userFile.Variables)
                        {
                            Console.WriteLine("      {0}", variable);
                        }
                    }
                    foreach (FieldBusController controller in loaded.FieldBusControllers)
                    {
                        CanController can = controller as CanController;
                        Console.WriteLine("    {0} {1}{2}", controller, controller.Name, can == null ? "" : ": " + can.Settings);
                    }
                    foreach (EthernetInterface ethernet in loaded.EthernetInterfaces)
                    {
                        Console.WriteLine("    {0} {1}", ethernet, ethernet.AddressIndex);
                    }
                }
            });
        }
    }
}
