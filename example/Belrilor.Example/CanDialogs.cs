using System;
using System.Windows.Forms;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Dialogs;
using Belrilor.Can.Controllers;
using Belrilor.Can.Controls;
using Belrilor.Can.Dialogs;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// Capabilities of a CAN FD controller that supports every option.
        /// </summary>
        private static ICanControllerCapabilities CanFdCapabilities()
        {
            return new CanControllerCapabilities(IfiCan.Instance, true, true, true, true, true, true,
                TimeSpan.FromMilliseconds(1), TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(1),
                true, TimeSpan.FromMilliseconds(1), TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(1), true);
        }

        private static void PrintCanFdSettings(ICanFdSettings settings)
        {
            Console.WriteLine("Settings: {0}", settings);
            Console.WriteLine("Nominal timing: {0}", settings.Timing.StandardTiming);
            Console.WriteLine("Data timing: {0}", settings.Timing.FastTiming);
            Console.WriteLine("Auto detect: {0} ({1})", settings.Timing.AutoDetectEnabled, settings.Timing.AutoDetectTimeout);
            Console.WriteLine("Autobaud timings: {0}", string.Join(", ", settings.AutobaudTimings));
            Console.WriteLine("Bus off recovery timeout: {0}", settings.BusOffRecoveryTimeout);
        }

        static partial void AddCanDialogJobs()
        {
            Add("can-settings", "opens the CAN settings dialog and prints the settings it returns", args =>
            {
                using (var form = new CanSettingsForm { BusName = "CAN 1", AllowUserDefinedBitrate = true, AllowBitrateDetection = true, EnableListenOnly = true, EnableBusOffRecovery = true })
                {
                    Console.WriteLine("Result: {0}", form.ShowDialog());
                    var settings = form.Settings;
                    Console.WriteLine("Settings: {0}", settings);
                    Console.WriteLine("BTR0 {0:X2}, BTR1 {1:X2}", settings.Bitrate.Btr0, settings.Bitrate.Btr1);
                    Console.WriteLine("Bit rate detection timeout: {0}", settings.BitrateDetectTimeout);
                    Console.WriteLine("Bus off recovery timeout: {0}", settings.BusOffRecoveryTimeout);
                }
            });
            Add("canfd-settings", "[Standard|AutobaudList|AutobaudConfigure]: opens the CAN FD settings dialog and prints the settings it returns", args =>
            {
                using (ICanFdSettingsForm form = new CanFdSettingsForm())
                {
                    form.BusName = "CAN FD 1";
                    form.MaxAutobaudTimings = 4;
                    form.ControllerCapabilities = CanFdCapabilities();
                    form.ViewMode = args.Length > 0 ? (CanBitTimingViewMode)Enum.Parse(typeof(CanBitTimingViewMode), args[0]) : CanBitTimingViewMode.AutobaudList;
                    form.Settings = new CanFdSettings();
                    Console.WriteLine("Result: {0}", form.ShowDialog());
                    PrintCanFdSettings(form.Settings);
                }
            });
            Add("can-autobaud-item", "opens the autobaud timing dialog and prints the timing it returns", args =>
            {
                using (var form = new ConfigureAutobaudItemForm())
                {
                    form.ControllerCapabilities = CanFdCapabilities();
                    form.Timing = new CanFdBitTiming();
                    form.ValidationSettings = new CanFdSettings();
                    Console.WriteLine("Result: {0}", form.ShowDialog());
                    Console.WriteLine("Timing: {0}", form.Timing);
                }
            });
            Add("can-user-timings", "opens the editor of the user bit timings and prints them", args =>
            {
                var editor = new PredefinedCanBitTimingsEditCtrl();
                editor.StandardTimings = PredefinedCanBitTimings.Instance.UserPredefinedCanBitTimings;
                editor.FastTimings = PredefinedCanBitTimings.Instance.UserPredefinedCanFdBitTimings;
                using (var form = new Form { Text = "User bit timings", ClientSize = editor.Size })
                {
                    form.Controls.Add(editor);
                    form.ShowDialog();
                }
                foreach (var timing in editor.StandardTimings)
                {
                    Console.WriteLine("Nominal {0}: {1} bit/s, sample point {2} %, CAN FD compatible {3}", timing.Name, timing.BitsPerSecond, timing.SamplePoint, timing.IsCanFdCompatible);
                }
                foreach (var timing in editor.FastTimings)
                {
                    Console.WriteLine("Data {0}: {1} bit/s, sample point {2} %", timing.Name, timing.BitsPerSecond, timing.SamplePoint);
                }
            });
        }
    }
}
