namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Converter of <see cref="ICanBitTiming"/> into <see cref="ICanBitrate"/> and vice versa.
    /// </summary>
    public interface ICanBitrateConverter
    {
        /// <summary>
        /// Tries to convert an CAN 2.0 bit rate to bit timing.
        /// </summary>
        /// <param name="bitrate">The CAN 2.0 bit rate.</param>
        /// <param name="timing">The bit timing.</param>
        /// <returns>True if converted, false otherwise.</returns>
        bool TryConvert(ICanBitrate bitrate, out ICanBitTiming timing);

        /// <summary>
        /// Tries to convert a bit timing into a CAN 2.0 bit rate.
        /// </summary>
        /// <param name="timing">The bit timing.</param>
        /// <param name="bitrate">The CAN 2.0 bit rate.</param>
        /// <returns>True if converted, false otherwise.</returns>
        bool TryConvert(ICanBitTiming timing, out ICanBitrate bitrate);
    }
}
