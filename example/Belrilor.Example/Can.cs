using System;
using Belrilor.Can;
using Belrilor.Can.Contract;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        static partial void AddCanJobs()
        {
            Add("can-timings", "FILE: saves user bit timings to FILE, loads them back and prints them", args =>
            {
                var timings = PredefinedCanBitTimings.Instance;
                timings.UserPredefinedCanBitTimings.Add(new CanBitTimingGeneric(83333, 13, 2, 1, false, false, "83.3 kbit/s"));
                timings.UserPredefinedCanFdBitTimings.Add(new CanBitTimingGeneric(3000000, 20, 6, 6, false));
                timings.SaveUserPredefinedBitTimings(args[0]);

                timings.LoadUserPredefinedBitTimings(args[0], true);
                foreach (ICanBitTimingGeneric timing in timings.UserPredefinedCanBitTimings)
                {
                    Console.WriteLine("CAN    {0}: {1} bit/s, TSEG1 {2}, TSEG2 {3}, SJW {4}, sample point {5} %", timing.Name, timing.BitsPerSecond, timing.TimeSegment1, timing.TimeSegment2, timing.SynchronizationJumpWidth, timing.SamplePoint);
                }
                foreach (ICanBitTimingGeneric timing in timings.UserPredefinedCanFdBitTimings)
                {
                    Console.WriteLine("CAN FD {0}: {1} bit/s, TSEG1 {2}, TSEG2 {3}, SJW {4}, sample point {5} %", timing.Name, timing.BitsPerSecond, timing.TimeSegment1, timing.TimeSegment2, timing.SynchronizationJumpWidth, timing.SamplePoint);
                }
            });
        }
    }
}
