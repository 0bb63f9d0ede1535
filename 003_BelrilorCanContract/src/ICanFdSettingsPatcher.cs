using Belrilor.Can.Contract.Controllers;
using System;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// CAN FD settings patcher which patches settings into valid ones according to controller capabilities.
    /// </summary>
    public interface ICanFdSettingsPatcher
    {
        /// <summary>
        /// Patches the CAN FD settings to the specified controller capabilities.
        /// </summary>
        /// <param name="settings">The source settings.</param>
        /// <param name="controllerCapabilities">The controller capbilities.</param>
        /// <param name="validSettings">Contains the patched settings on success.</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="settings"/> is null.
        /// <paramref name="controllerCapabilities"/> is null.
        /// </exception>
        void Patch(
            ICanFdSettings settings,
            ICanControllerCapabilities controllerCapabilities,
            out ICanFdSettings validSettings);
    }
}
