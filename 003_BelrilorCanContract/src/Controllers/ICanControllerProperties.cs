namespace Belrilor.Can.Contract.Controllers
{
    /// <summary>
    /// Common CAN controller properties.
    /// </summary>
    public interface ICanControllerProperties
    {
        /// <summary>
        /// The name of the CAN controller.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The clock frequency.
        /// </summary>
        uint ClockFrequency { get; }

        /// <summary>
        /// The clock cycle in ns.
        /// </summary>
        double ClockCycle { get; }

        /// <summary>
        /// The standard timing capabilities.
        /// </summary>
        ICanBitTimingRawCapabilities StandardTimingCapabilities { get; }

        /// <summary>
        /// The fast timing capabilities.
        /// </summary>
        ICanBitTimingRawCapabilities FastTimingCapabilities { get; }
    }
}
