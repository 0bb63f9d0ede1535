using System;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        static partial void AddDeviceJobs()
        {
            Add("device", "ADDRESS: opens a configuration session on the device at ADDRESS (the stand-in answers at 127.0.0.1) and prints its sockets and versions", args =>
            {
                using (var sc = new Belrilor.FlexRayCcm.StandaloneConfig())
                {
                    sc.SetDevice(args[0], "FRC_EP150", DeviceAddressTypes.IP);
                    foreach (BusSocket socket in sc.Sockets)
                    {
                        var can = socket as CanSocket;
                        var flexRay = socket as FlexRaySocket;
                        Console.WriteLine("{0} ({1}){2}", socket.Name, socket.Protocol,
                            can != null ? (can.Capabilities.FlexibleDataRateSupported ? " CAN FD" : " CAN") :
                            flexRay != null ? " " + flexRay.ControllerType : "");
                    }
                    Version firmware = null;
                    string name = null, serial = null;
                    sc.GetFirmwareVersion(ref firmware, ref name, ref serial);
                    Console.WriteLine("Device: {0} {1}", name, serial);
                    Console.WriteLine("Firmware: {0}", firmware);
                    Console.WriteLine("Driver: {0}", sc.DriverVersion);
                }
            });
        }
    }
}
