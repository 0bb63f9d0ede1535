using System;
using System.ComponentModel;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// CAN FD bit timing settings.
    /// </summary>
    public interface ICanFdBitTiming : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Determines whether the automatic bit rate detection is enabled.
        /// </summary>
        bool AutoDetectEnabled { get; set; }

        /// <summary>
        /// The CAN bus detection timeout.
        /// </summary>
        TimeSpan AutoDetectTimeout { get; set; }

        /// <summary>
        /// Determines whether the flexible data rate switching is enabled.
        /// </summary>
        bool FlexibleDataRateEnabled { get; set; }

        /// <summary>
        /// The standard bit timing.
        /// </summary>
        ICanBitTiming StandardTiming { get; set; }

        /// <summary>
        /// The fast bit timing.
        /// </summary>
        ICanBitTiming FastTiming { get; set; }
    }
}
