using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Belrilor.Can.Contract;
using Belrilor.Can.Controllers;
using Belrilor.Can.Contract.Controllers;

namespace Belrilor.Can {
    /// <summary>
    /// Provides methods for converting bitrates.
    /// </summary>
    /// <remarks>
    /// Provides methods for converting bitrate between <see cref="ICanBitrate"/> and <see cref="ICanBitTiming"/>.
    /// </remarks>
    public class CanBitrateConverter : ICanBitrateConverter {
        /// <summary>
        /// This method tries to convert the given <paramref name="bitrate"/> values into <paramref name="timing"/> values.
        /// </summary>
        /// <param name="bitrate">The bitrate in <see cref="ICanBitrate"/> format.</param>
        /// <param name="timing">The bitrate in <see cref="ICanBitTiming"/> format.</param>
        /// <returns>Return true if the conversion succeeds.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryConvert(ICanBitrate bitrate, out ICanBitTiming timing) {
            // The predefined-timing lookup runs first, so an input whose rate matches a predefined
            // timing never reaches the raw copy below.
            if (!TryCalculateTimingFromBitrate(bitrate, out timing) && 
                !TryUseBitrateAsTiming(bitrate, out timing)) {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryCalculateTimingFromBitrate(ICanBitrate bitrate, out ICanBitTiming timing) {
            // The bitrate is evaluated at the Sja1000Can clock, and the cast drops any fractional
            // bits per second, so the match is on whole-number rates only.
            int expectedBitsPerSecond = (int) bitrate.CalculateBitrate((int) Sja1000Can.Instance.ClockFrequency);
            // The first predefined timing with equal bits per second wins; its prescaler and
            // segments may differ from the input. No match leaves timing null and makes this
            // method return false.
            timing = PredefinedCanBitTimings.Instance.PredefinedCanTimings
                .FirstOrDefault(delegate(ICanBitTiming it) {
                    return it.CalculatedBitsPerSecond == expectedBitsPerSecond;
                });
            return timing != null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryUseBitrateAsTiming(ICanBitrate bitrate, out ICanBitTiming timing) {
            // This fallback always succeeds, which means the bitrate-to-timing conversion never
            // returns false.
            timing = new CanBitTimingRaw(
                Sja1000Can.Instance,
                false,
                (uint)bitrate.BaudRatePrescaler,
                (ushort)bitrate.TimeSegment1,
                (ushort)bitrate.TimeSegment2,
                (ushort)bitrate.SynchronizationJumpWidth,
                (ushort)0,
                false,
                bitrate.Sampling,
                (String) bitrate.Name);
            return true;
        }

        /// <summary>
        /// This method tries to convert the given <paramref name="timing"/> values into <paramref name="bitrate"/> values.
        /// </summary>
        /// <param name="timing">The bitrate in <see cref="ICanBitTiming"/> format.</param>
        /// <param name="bitrate">The bitrate in <see cref="ICanBitrate"/> format.</param>
        /// <returns>Return true if the conversion succeeds.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryConvert(ICanBitTiming timing, out ICanBitrate bitrate) {
            ParamAssert.ParameterNotNull("timing", timing);
            // A direct register copy is tried before the rate lookup so that the exact settings
            // are kept whenever the controller matches.
            if(!TryUseTimingAsBitrate(timing, out bitrate) && 
                !TryFindMatchingPredefinedBitrate(timing, out bitrate)) {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryUseTimingAsBitrate(ICanBitTiming timing, out ICanBitrate bitrate) {
            ICanBitTimingRaw rawTiming;
            bool result;
            // Only raw timings built for the Sja1000Can instance can be copied register by
            // register. Any other timing leaves CanBitrate.Empty and falls through to the rate
            // lookup.
            if((rawTiming = timing as ICanBitTimingRaw) == null || 
                Sja1000Can.Instance != rawTiming.ControllerProperties) {
                bitrate = CanBitrate.Empty;
                return false;
            }
            result = true;
            // Each value is narrowed to a byte, so a prescaler or segment above 255 keeps only its
            // low 8 bits.
            bitrate = new CanBitrate {
                BaudRatePrescaler = (byte)rawTiming.Prescaler,
                TimeSegment1 = (byte)rawTiming.TimeSegment1,
                TimeSegment2 = (byte)rawTiming.TimeSegment2,
                SynchronizationJumpWidth = (byte)rawTiming.SynchronizationJumpWidth,
                Sampling = rawTiming.Sampling,
                Name = (string) rawTiming.Name
            };
            // Btr0 holds only even prescalers: a timing with another one falls through to the
            // rate lookup rather than coming back as registers of another bitrate.
            if (bitrate.BaudRatePrescaler != rawTiming.Prescaler) {
                bitrate = CanBitrate.Empty;
                result = false;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryFindMatchingPredefinedBitrate(ICanBitTiming timing, out ICanBitrate bitrate) {
            Boolean result = false;
            bitrate = CanBitrate.Empty;
            foreach (var predefinedBitrate in CanBitrate.PredefinedBitrates) {
                // Both rates are truncated to int before the comparison. The first predefined
                // bitrate with the same whole-number rate is returned, and with no match the
                // result stays CanBitrate.Empty and false.
                if ((int)predefinedBitrate.CalculateBitrate((int)Sja1000Can.Instance.ClockFrequency) != (int)timing.CalculatedBitsPerSecond) {
                    continue;
                }
                bitrate = predefinedBitrate;
                result = true;
                break;
            }
            return result;
        }
    }
}
