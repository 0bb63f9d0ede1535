using System;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// The operation modes of a CAN controller.
    /// </summary>
    [Flags]
    [Serializable]
    public enum CanOperationModes
    {
        /// <summary>
        /// No modes.
        /// </summary>
        None = 0x00,
        /// <summary>
        /// Standard frame format.
        /// </summary>
        Standard = 0x01,
        /// <summary>
        /// Extended frame format.
        /// </summary>
        Extended = 0x02,
        /// <summary>
        /// Low speed
        /// </summary>
        LowSpeed = 0x04,
        /// <summary>
        /// Listen only.
        /// </summary>
        ListenOnly = 0x08,
        /// <summary>
        /// Error frame detetion.
        /// </summary>
        ErrorFrameDetection = 0x10,
        /// <summary>
        /// Enables bus off recovery.
        /// </summary>
        BusOffRecovery = 0x20,
        /// <summary>
        /// CRC over the data field.
        /// </summary>
        DataFieldCrc = 0x40,
        /// <summary>
        /// CAN FD frames only.
        /// </summary>
        CanFDOnly = 0x80,
    }
}
