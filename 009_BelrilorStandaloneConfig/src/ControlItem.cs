using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// A command the device accepts while it runs standalone, such as switching the application.
    /// </summary>
    public abstract class ControlItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlItem"/> class.
        /// </summary>
        protected ControlItem(ControlCommand command)
        {
            Command = command;
        }

        /// <summary>
        /// Gets the command.
        /// </summary>
        public ControlCommand Command { get; private set; }
    }

    /// <summary>
    /// A command received as a CAN message on one controller.
    /// </summary>
    public class CanControlItem : ControlItem
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CanControlItem"/> class.
        /// </summary>
        public CanControlItem(ControlCommand command, uint controllerNumber, uint frameId, bool standard, bool extended)
            : base(command)
        {
            ControllerNumber = controllerNumber;
            FrameId = frameId;
            Standard = standard;
            Extended = extended;
        }

        /// <summary>
        /// Gets the number of the CAN controller.
        /// </summary>
        public uint ControllerNumber { get; private set; }

        /// <summary>
        /// Gets the ID of the CAN message.
        /// </summary>
        public uint FrameId { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the message has a standard ID.
        /// </summary>
        public bool Standard { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the message has an extended ID.
        /// </summary>
        public bool Extended { get; private set; }
    }
}
