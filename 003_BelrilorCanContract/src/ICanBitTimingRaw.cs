using Belrilor.Can.Contract.Controllers;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Raw bit timing description.
    /// </summary>
    public interface ICanBitTimingRaw : ICanBitTiming
    {
        /// <summary>
        /// The controller capabilities.
        /// </summary>
        ICanControllerProperties ControllerProperties { get; }

        /// <summary>
        /// The prescaler.
        /// </summary>
        uint Prescaler { get; set; }

        /// <summary>
        /// The time quanta.
        /// </summary>
        double TimeQuanta { get; }

        /// <summary>
        /// The transceiver delay compensation offset.
        /// </summary>
        ushort TransceiverDelayCompensationOffset { get; set; }

        /// <summary>
        /// The bus sampling.
        /// </summary>
        BusSampling Sampling { get; set; }

        /// <summary>
        /// Calculates the bit sample point.
        /// </summary>
        /// <param name="timeSegment1">Time segment 1.</param>
        /// <param name="timeSegment2">Time segment 2.</param>
        /// <returns>The sample point in the range [0.0, 1.0].</returns>
        double CalculateSamplePoint(ushort timeSegment1, ushort timeSegment2);
    }
}
