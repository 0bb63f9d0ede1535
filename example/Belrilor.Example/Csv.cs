using System;
using System.IO;
using System.Text;
using Belrilor.Files.Csv;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// Column names of the example rows.
        /// </summary>
        private class BusColumns
        {
            public static string Name = "Name";
            public static string Bitrate = "Bitrate";
        }

        private class BusRow
        {
            [CsvColumn("Name")]
            public string Name { get; set; }

            [CsvColumn("Bitrate")]
            public int Bitrate { get; set; }
        }

        static partial void AddCsvJobs()
        {
            Add("csv", "FILE: writes a few rows to FILE and prints it", args =>
            {
                using (var writer = new CsvWriter(typeof(BusColumns), args[0], Encoding.UTF8))
                {
                    writer.Write(new BusRow { Name = "CAN1", Bitrate = 500000 });
                    writer.Write(new BusRow { Name = "CAN2", Bitrate = 125000 });
                    writer.Write(new BusRow { Name = "LIN1", Bitrate = 19200 });
                }
                Console.Write(File.ReadAllText(args[0]));
            });
        }
    }
}
