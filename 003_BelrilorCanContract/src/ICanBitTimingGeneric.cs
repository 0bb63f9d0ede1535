namespace Belrilor.Can.Contract
{
    /// <summary>
    /// A generic CAN bit timing. This is usually used for simplified predefine bitrate calculations.
    /// </summary>
    public interface ICanBitTimingGeneric : ICanBitTiming
    {
        /// <summary>
        /// The bits per second.
        /// </summary>
        uint BitsPerSecond { get; set; }
    }
}
