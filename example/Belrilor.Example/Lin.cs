using System;
using System.Windows.Forms;
using Belrilor.Lin;
using Belrilor.Lin.Contract;
using Belrilor.Lin.Contract.Dialogs;
using Belrilor.Lin.Dialogs;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        static partial void AddLinJobs()
        {
            Add("lin-settings", "opens the LIN settings dialog and prints the settings it returns", args =>
            {
                ILinSettings settings = new LinSettings(LinSpeed.Standard19200Bits, LinBusCoupling.Master);
                using (var form = new LinSettingsForm())
                {
                    ILinSettingsForm dialog = form;
                    // The dialog edits the object it is given, so it gets a copy and Cancel keeps the old.
                    dialog.Settings = new LinSettings(settings.Speed, settings.BusCoupling);
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        settings = dialog.Settings;
                    }
                }
                Console.WriteLine(settings);
            });
        }
    }
}
