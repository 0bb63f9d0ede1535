namespace Belrilor.Can.Contract
{
    /// <summary>
    /// The raw bit timing properties.
    /// </summary>
    public interface ICanBitTimingRawCapabilities
    {
        /// <summary>
        /// True if triple sampling is supported.
        /// </summary>
        bool TrippleSamplingSupported { get; }

        /// <summary>
        /// Minimum prescaler value.
        /// </summary>
        uint PrescalerMin { get; }

        /// <summary>
        /// Maximum prescaler value.
        /// </summary>
        uint PrescalerMax { get; }

        /// <summary>
        /// Minimum time segment 1 value.
        /// </summary>
        ushort TimeSegment1Min { get; }

        /// <summary>
        /// Maximum time segment 1 value.
        /// </summary>
        ushort TimeSegment1Max { get; }

        /// <summary>
        /// Minimum time segment 2 value.
        /// </summary>
        ushort TimeSegment2Min { get; }

        /// <summary>
        /// Maximum time segment 2 value.
        /// </summary>
        ushort TimeSegment2Max { get; }

        /// <summary>
        /// Minimum synchronization jump width value.
        /// </summary>
        ushort SynchronizationJumpWidthMin { get; }

        /// <summary>
        /// Maximum synchronization jump width value.
        /// </summary>
        ushort SynchronizationJumpWidthMax { get; }

        /// <summary>
        /// Minimum transceiver delay compensation offset.
        /// </summary>
        ushort TransceiverDelayCompensationOffsetMin { get; }

        /// <summary>
        /// Maximum transceiver delay compensation offset.
        /// </summary>
        ushort TransceiverDelayCompensationOffsetMax { get; }
    }
}
