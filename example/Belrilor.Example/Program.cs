using System;
using System.Collections.Generic;
using System.Linq;

namespace Belrilor.Example
{
    /// <summary>
    /// Plays the caller's part for the libraries: the first argument names a job, the rest are its
    /// arguments. Each part adds its jobs in a file of its own.
    /// </summary>
    internal static partial class Program
    {
        /// <summary>
        /// The jobs by name: usage text and the action that runs it.
        /// </summary>
        private static readonly SortedDictionary<string, Tuple<string, Action<string[]>>> Jobs =
            new SortedDictionary<string, Tuple<string, Action<string[]>>>();

        private static void Add(string name, string usage, Action<string[]> run)
        {
            Jobs.Add(name, Tuple.Create(usage, run));
        }

        static partial void AddCsvJobs();
        static partial void AddSystemJobs();
        static partial void AddDialogJobs();
        static partial void AddControlJobs();
        static partial void AddLinJobs();
        static partial void AddCanJobs();
        static partial void AddCanDialogJobs();
        static partial void AddConfigJobs();
        static partial void AddDeviceJobs();

        [STAThread]
        private static int Main(string[] args)
        {
            AddCsvJobs();
            AddSystemJobs();
            AddDialogJobs();
            AddControlJobs();
            AddLinJobs();
            AddCanJobs();
            AddCanDialogJobs();
            AddConfigJobs();
            AddDeviceJobs();

            Tuple<string, Action<string[]>> job;
            if (args.Length == 0 || !Jobs.TryGetValue(args[0], out job))
            {
                Console.WriteLine("Jobs:");
                foreach (var entry in Jobs)
                {
                    Console.WriteLine("  {0} {1}", entry.Key, entry.Value.Item1);
                }
                return args.Length == 0 ? 0 : 1;
            }
            job.Item2(args.Skip(1).ToArray());
            return 0;
        }
    }
}
