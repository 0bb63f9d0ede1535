using System;
using System.ComponentModel;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Common CAN bit timing.
    /// </summary>
    public interface ICanBitTiming : INotifyPropertyChanged, IComparable<ICanBitTiming>, ICloneable
    {
        /// <summary>
        /// True if the bit timing is read only, false otherwise.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// The calculated bits per second.
        /// </summary>
        double CalculatedBitsPerSecond { get; }

        /// <summary>
        /// The time segment 1.
        /// </summary>
        ushort TimeSegment1 { get; set; }

        /// <summary>
        /// The time segment 2.
        /// </summary>
        ushort TimeSegment2 { get; set; }

        /// <summary>
        /// the synchronization jump width.
        /// </summary>
        ushort SynchronizationJumpWidth { get; set; }

        /// <summary>
        /// Time segment 1 to time segment 1 plus time segment 2.
        /// </summary>
        double SamplePoint { get; }

        /// <summary>
        /// True if this is a standard data timing.
        /// </summary>
        bool IsStandardDataTiming { get; }

        /// <summary>
        /// True if this is a fast data timing.
        /// </summary>
        bool IsFastDataTiming { get; }

        /// <summary>
        /// True if this is a standard timing compatible with CAN FD.
        /// </summary>
        bool IsCanFdCompatible { get; set; }

        /// <summary>
        /// True if this is a standard timing compatible with low speed.
        /// </summary>
        bool IsLowSpeedCompatible { get; }

        /// <summary>
        /// The friendly name of the timing, e.g. "500 KBit/s".
        /// </summary>
        string Name { get; set; }
    }
}
