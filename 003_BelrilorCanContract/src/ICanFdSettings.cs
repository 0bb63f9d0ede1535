using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// The CAN FD settings.
    /// </summary>
    public interface ICanFdSettings : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// The default bit timings.
        /// </summary>
        ICanFdBitTiming Timing { get; set; }

        /// <summary>
        /// List of additional bit timings which are to be used
        /// for automatic bit rate detection.
        /// </summary>
        IList<ICanFdBitTiming> AutobaudTimings { get; set; }

        /// <summary>
        /// The CAN operation mode.
        /// </summary>
        CanOperationModes OperationMode { get; set; }

        /// <summary>
        /// The bus of recovery timeout. Set to zero to disable BOR.
        /// </summary>
        TimeSpan BusOffRecoveryTimeout { get; set; }
    }
}
