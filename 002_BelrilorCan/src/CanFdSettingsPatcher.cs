/*
 * Produces a copy of CAN FD settings adjusted to what a controller reports it can do. Patch clones
 * the input and then adjusts the clone's operation mode, bit timings and bus-off recovery timeout,
 * in that order. The timing step reads the operation mode that has already been adjusted, so the
 * order matters. Timing adjustment visits each autobaud timing, or the single Timing if there are
 * none. It clears unsupported features, lowers rates in low-speed mode, replaces raw timings that
 * belong to another controller with predefined ones, and clamps the auto-detect timeouts.
 */
using System;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using System.Runtime.CompilerServices;
using System.Linq;

namespace Belrilor.Can
{
    /// <summary>
    /// Holds no state; every helper is static and changes the cloned settings in place.
    /// </summary>
    public class CanFdSettingsPatcher : ICanFdSettingsPatcher
    {
        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Patch(ICanFdSettings settings, ICanControllerCapabilities controllerCapabilities, out ICanFdSettings validSettings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            if (controllerCapabilities == null)
            {
                throw new ArgumentNullException("controllerCapabilities");
            }

            // All helpers write into this clone, so the caller's settings object is never changed
            // here.
            validSettings = (ICanFdSettings)settings.Clone();

            PatchOperationMode(controllerCapabilities, validSettings);
            PatchTiming(controllerCapabilities, validSettings);
            PatchBusOffRecoveryTimeout(controllerCapabilities, validSettings);

            // If nothing was changed, as judged by the settings' Equals, the caller gets back its
            // own instance, so comparing references shows whether a patch happened.
            validSettings = validSettings.Equals(settings) ? settings : validSettings;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PatchOperationMode(ICanControllerCapabilities controllerCapabilities, ICanFdSettings validSettings)
        {
            CanOperationModes operationMode;
            CanOperationModes frameFormats = CanOperationModes.Standard | CanOperationModes.Extended;

            // Keeps only the frame-format bits that were requested, or uses Standard if neither
            // was set. For example, Extended|ListenOnly gives Extended at this point.
            operationMode = (frameFormats & validSettings.OperationMode) != 0 ? (frameFormats & validSettings.OperationMode) : CanOperationModes.Standard;

            // If both formats were requested and the controller cannot run them together, Extended
            // wins.
            if (!controllerCapabilities.ConcurrentFrameFormatSupported && (frameFormats & operationMode) == frameFormats)
            {
                operationMode = CanOperationModes.Extended;
            }

            // LowSpeed is kept when it is supported and requested. Otherwise it is forced on when
            // high speed is unsupported. For example, if LowSpeed is not requested and neither
            // speed is supported, LowSpeed is still set.
            operationMode |= controllerCapabilities.LowSpeedSupported && ((CanOperationModes.LowSpeed & validSettings.OperationMode) != 0) ? CanOperationModes.LowSpeed : (controllerCapabilities.HighSpeedSupported ? (CanOperationModes)0 : CanOperationModes.LowSpeed);
            // Each remaining flag survives only if it is both requested and supported. Any other
            // requested bits are dropped, because operationMode is rebuilt from scratch.
            operationMode |= controllerCapabilities.ListenOnlySupported && ((CanOperationModes.ListenOnly & validSettings.OperationMode) != 0) ? CanOperationModes.ListenOnly : (CanOperationModes)0;
            operationMode |= controllerCapabilities.ErrorFrameDetectionSupported && ((CanOperationModes.ErrorFrameDetection & validSettings.OperationMode) != 0) ? CanOperationModes.ErrorFrameDetection : (CanOperationModes)0;
            operationMode |= controllerCapabilities.BusOffRecoverySupported && ((CanOperationModes.BusOffRecovery & validSettings.OperationMode) != 0) ? CanOperationModes.BusOffRecovery : (CanOperationModes)0;

            validSettings.OperationMode = operationMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PatchBusOffRecoveryTimeout(ICanControllerCapabilities controllerCapabilities, ICanFdSettings validSettings)
        {
            // The timeout is clamped only when bus-off recovery survived the operation-mode step;
            // otherwise it is left as given.
            if ((CanOperationModes.BusOffRecovery & validSettings.OperationMode) != CanOperationModes.BusOffRecovery)
            {
                return;
            }

            // The value is clamped to the minimum and then to the maximum, so if the minimum
            // exceeds the maximum, the maximum wins.
            if (validSettings.BusOffRecoveryTimeout < controllerCapabilities.BusOffRecoveryTimeoutMin)
            {
                validSettings.BusOffRecoveryTimeout = controllerCapabilities.BusOffRecoveryTimeoutMin;
            }

            if (validSettings.BusOffRecoveryTimeout > controllerCapabilities.BusOffRecoveryTimeoutMax)
            {
                validSettings.BusOffRecoveryTimeout = controllerCapabilities.BusOffRecoveryTimeoutMax;
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PatchAutoBaud(ICanControllerCapabilities controllerCapabilities, ICanFdBitTiming bitTiming)
        {
            if (!bitTiming.AutoDetectEnabled)
            {
                return;
            }

            if (bitTiming.AutoDetectTimeout < controllerCapabilities.AutoDetectTimeoutMin)
            {
                bitTiming.AutoDetectTimeout = controllerCapabilities.AutoDetectTimeoutMin;
            }

            if (bitTiming.AutoDetectTimeout > controllerCapabilities.AutoDetectTimeoutMax)
            {
                bitTiming.AutoDetectTimeout = controllerCapabilities.AutoDetectTimeoutMax;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PatchTiming(ICanControllerCapabilities controllerCapabilities, ICanFdSettings validSettings)
        {
            // The timing objects in the list are changed in place, and Timing itself is left
            // untouched when the list is non-empty.
            if (validSettings.AutobaudTimings.Any())
            {
                foreach (var bitTiming in (validSettings.AutobaudTimings))
                {
                    PatchBitTiming(controllerCapabilities, bitTiming, validSettings.OperationMode);
                }
            }
            else
            {
                PatchBitTiming(controllerCapabilities, validSettings.Timing, validSettings.OperationMode);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PatchBitTiming(ICanControllerCapabilities controllerCapabilities, ICanFdBitTiming bitTiming, CanOperationModes operationMode)
        {
            // A feature stays enabled only if it was requested and the controller supports it.
            bitTiming.FlexibleDataRateEnabled = bitTiming.FlexibleDataRateEnabled & controllerCapabilities.FlexibleDataRateSupported;

            bitTiming.AutoDetectEnabled = bitTiming.AutoDetectEnabled & controllerCapabilities.AutoDetectSupported;

            // Explicit timings are adjusted only when auto-detection is off. With auto-detection
            // on, only its timeout is clamped.
            if (!bitTiming.AutoDetectEnabled)
            {
                if ((CanOperationModes.LowSpeed & operationMode) == CanOperationModes.LowSpeed)
                {
                    // In low-speed mode, a timing above 125000 bits per second is replaced by
                    // Cia125KBit, and this is done for the fast timing too, even when FD is off.
                    // For example, 500000 becomes Cia125KBit, while exactly 125000 is kept.
                    if (125000.0d < bitTiming.StandardTiming.CalculatedBitsPerSecond)
                    {
                        bitTiming.StandardTiming = PredefinedCanBitTimings.Instance.Cia125KBit;
                    }

                    if (125000.0d < bitTiming.FastTiming.CalculatedBitsPerSecond)
                    {
                        bitTiming.FastTiming = PredefinedCanBitTimings.Instance.Cia125KBit;
                    }
                }

                bitTiming.StandardTiming = PatchCanBitTiming(controllerCapabilities, bitTiming.StandardTiming, false);

                if (bitTiming.FlexibleDataRateEnabled)
                {
                    // The fast timing is checked against the controller only when flexible data
                    // rate stayed enabled.
                    bitTiming.FastTiming = PatchCanBitTiming(controllerCapabilities, bitTiming.FastTiming, true);
                }
            }

            // Runs last, so it sees AutoDetectEnabled after it has already been cleared for
            // controllers that lack support.
            PatchAutoBaud(controllerCapabilities, bitTiming);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ICanBitTiming PatchCanBitTiming(ICanControllerCapabilities controllerCapabilities, ICanBitTiming canBitTiming, bool fastTiming)
        {
            ICanControllerProperties controllerProperties;
            ICanBitTimingRawCapabilities canBitTimingRawCapabilities;
            ICanBitTimingRaw canBitTimingRaw;

            canBitTimingRawCapabilities = null;

            controllerProperties = controllerCapabilities.ControllerProperties;

            if (controllerProperties != null)
            {
                // Chooses the raw capability set that matches the timing being checked.
                canBitTimingRawCapabilities = (fastTiming ? controllerProperties.FastTimingCapabilities : controllerProperties.StandardTimingCapabilities);
            }

            canBitTimingRaw = canBitTiming as ICanBitTimingRaw;

            // Timings that are not raw pass through unchanged.
            if (null == canBitTimingRaw)
            {
                return canBitTiming;
            }

            // A raw timing is kept only if capabilities exist and it refers to this same
            // controller properties object. Otherwise it falls back to CiaFd2000KBit for fast
            // timing or Cia125KBit for standard timing.
            if (null == canBitTimingRawCapabilities || canBitTimingRaw.ControllerProperties != controllerProperties)
            {
                return fastTiming ? PredefinedCanBitTimings.Instance.CiaFd2000KBit : PredefinedCanBitTimings.Instance.Cia125KBit;
            }

            return canBitTiming;
        }

        #endregion Methods
    }
}
