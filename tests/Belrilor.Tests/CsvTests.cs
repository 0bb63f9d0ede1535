using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Belrilor.Files.Csv;
using Xunit;

namespace Belrilor.Tests
{
    public class CsvTests
    {
        private class Columns
        {
            public static string Name = "Name";
            public static string Bitrate = "Bitrate";
        }

        private class Row
        {
            [CsvColumn("Bitrate")]
            public int Bitrate { get; set; }

            [CsvColumn("Name")]
            public string Name { get; set; }

            public string NotAColumn { get; set; }
        }

        [Fact]
        public void WritesObjectsWithHeaderInColumnOrderAndCultureSeparator()
        {
            var previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            string path = Path.GetTempFileName();
            try
            {
                using (var writer = new CsvWriter(typeof(Columns), path, Encoding.UTF8))
                {
                    writer.Write(new Row { Name = "CAN1", Bitrate = 500000, NotAColumn = "x" });
                    writer.Write(new Row { Bitrate = 125000 });
                    writer.Write(new Row { Name = "CAN;\"2\"", Bitrate = 250000 });
                }
                Assert.Equal(new[] { "Name;Bitrate", "CAN1;500000", ";125000", "\"CAN;\"\"2\"\"\";250000" }, File.ReadAllLines(path));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
                File.Delete(path);
            }
        }
    }
}
