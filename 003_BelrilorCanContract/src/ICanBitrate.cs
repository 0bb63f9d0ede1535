namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Classical CAN 2.0 bit rate description.
    /// </summary>
    public interface ICanBitrate
    {
        /// <summary>
        /// The value of the BTR0 register.
        /// </summary>
        byte Btr0 { get; set; }

        /// <summary>
        /// The value of the BTR1 register.
        /// </summary>
        byte Btr1 { get; set; }

        /// <summary>
        /// Bitrate representation as integer value. 
        /// </summary>
        short AsInt16 { get; }

        /// <summary>
        /// Bit time in natural units.
        /// </summary>
        int Bittime { get; }

        /// <summary>
        /// The synchronization jump width.
        /// </summary>
        byte SynchronizationJumpWidth { get; set; }

        /// <summary>
        /// The baud rate prescaler.
        /// </summary>
        byte BaudRatePrescaler { get; set; }

        /// <summary>
        /// The time segment 1.
        /// </summary>
        byte TimeSegment1 { get; set; }

        /// <summary>
        /// The time segment 2.
        /// </summary>
        byte TimeSegment2 { get; set; }

        /// <summary>
        /// Bus sampling mode.
        /// </summary>
        BusSampling Sampling { get; set; }

        /// <summary>
        /// The name of the CAN bit rate.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Calculates the bits per second from the current bit time registers.
        /// </summary>
        /// <param name="clockFrequency">The clock frequency.</param>
        /// <returns>The bit rate.</returns>
        double CalculateBitrate(int clockFrequency);

        /// <summary>
        /// Determines whether this bit rate uses the <see cref="CanOperationModes.LowSpeed"/> mode.
        /// </summary>
        /// <param name="clockFrequency">The clock frequency.</param>
        /// <returns>True is uses the mode, false otherwise.</returns>
        bool IsLowSpeed(int clockFrequency);
    }
}
