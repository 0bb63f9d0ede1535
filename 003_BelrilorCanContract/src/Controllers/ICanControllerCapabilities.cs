using System;
using System.ComponentModel;

namespace Belrilor.Can.Contract.Controllers
{
    /// <summary>
    /// CAN controller capabilities.
    /// </summary>
    public interface ICanControllerCapabilities : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// True if properties are read only, false otherwise.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// The CAN controller properties.
        /// </summary>
        ICanControllerProperties ControllerProperties { get; set; }

        /// <summary>
        /// Determines whether there is a fixed frame format (FF) flag in the protocol.
        /// </summary>
        /// <remarks>
        /// If this flag is true then the driver will report frames with inconsistent FF flags
        /// and TX messages will be expected with the correct FF flag setting.
        /// E.g. for SJA1000 this is false but for SJA1041 this is true.
        /// </remarks>
        bool ConcurrentFrameFormatSupported { get; set; }

        /// <summary>
        /// Determines whether the <see cref="ICanFdSettings.OperationMode"/> <see cref="CanOperationModes.LowSpeed"/> is supported.
        /// </summary>
        bool LowSpeedSupported { get; set; }

        /// <summary>
        /// Determines whether high speed is supported.
        /// </summary>
        bool HighSpeedSupported { get; set; }

        /// <summary>
        /// Determines whether the <see cref="ICanFdSettings.OperationMode"/> <see cref="CanOperationModes.ListenOnly"/> is supported.
        /// </summary>
        bool ListenOnlySupported { get; set; }

        /// <summary>
        /// Determines whether the <see cref="ICanFdSettings.OperationMode"/> <see cref="CanOperationModes.ErrorFrameDetection"/> is supported.
        /// </summary>
        bool ErrorFrameDetectionSupported { get; set; }

        /// <summary>
        /// Determines whether <see cref="ICanFdSettings.OperationMode"/> <see cref="CanOperationModes.BusOffRecovery"/> is supported.
        /// </summary>
        bool BusOffRecoverySupported { get; set; }

        /// <summary>
        /// The minimum <see cref="ICanFdSettings.BusOffRecoveryTimeout"/> in ms.
        /// </summary>
        TimeSpan BusOffRecoveryTimeoutMin { get; set; }

        /// <summary>
        /// The maximum <see cref="ICanFdSettings.BusOffRecoveryTimeout"/> in ms.
        /// </summary>
        TimeSpan BusOffRecoveryTimeoutMax { get; set; }

        /// <summary>
        /// The granularity in ms.
        /// </summary>
        TimeSpan BusOffRecoveryTimeoutGranularity { get; set; }

        /// <summary>
        /// Determines whether an the automatic bit rate detection is supported.
        /// </summary>
        bool AutoDetectSupported { get; set; }

        /// <summary>
        /// The minimum <see cref="ICanFdBitTiming.AutoDetectTimeout"/> in ms.
        /// </summary>
        TimeSpan AutoDetectTimeoutMin { get; set; }

        /// <summary>
        /// The maximum <see cref="ICanFdBitTiming.AutoDetectTimeout"/> in ms.
        /// </summary>
        TimeSpan AutoDetectTimeoutMax { get; set; }

        /// <summary>
        /// The granularity of the <see cref="ICanFdBitTiming.AutoDetectTimeout"/> in ms.
        /// </summary>
        TimeSpan AutoDetectTimeoutGranularity { get; set; }

        /// <summary>
        /// Determines whether a <see cref="ICanFdBitTiming"/> supports flexible data rate (FD).
        /// </summary>
        bool FlexibleDataRateSupported { get; set; }
    }
}
