using Belrilor.Can.Contract.Controllers;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Generic bit timing converter.
    /// </summary>
    public interface ICanBitTimingGenericConverter
    {
        /// <summary>
        /// Converts a generic bit timing into a CAN controller specific raw bit timing.
        /// </summary>
        /// <param name="genericTiming">The generic timing.</param>
        /// <param name="controllerProperties">The controller properties.</param>
        /// <param name="toFastTiming">
        /// Determines whether to convert into a fast timing of <paramref name="controllerProperties"/> or not.
        /// </param>
        /// <returns>The CAN controller specific raw timing.</returns>
        ICanBitTimingRaw ConvertToRaw(ICanBitTimingGeneric genericTiming, ICanControllerProperties controllerProperties, bool toFastTiming);

        /// <summary>
        /// Gets a predefined bit timing or converts a timing into a raw timing.
        /// </summary>
        /// <param name="timing">The generic timing.</param>
        /// <param name="controllerProperties">The controller properties.</param>
        /// <param name="fastTiming">
        /// Determines whether to convert into a fast timing of <paramref name="controllerProperties"/> or not.
        /// </param>
        /// <param name="hasToBeCanFdCompatible">The resulting standard timing must be CAN FD compatible.</param>
        /// <returns>The bit timing.</returns>
        ICanBitTiming GetPredefinedOrConvert(
            ICanBitTimingGeneric timing,
            ICanControllerProperties controllerProperties,
            bool fastTiming,
            bool hasToBeCanFdCompatible);
    }
}
