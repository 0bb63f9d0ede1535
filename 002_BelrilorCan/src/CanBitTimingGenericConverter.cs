/*
 * Turns a bit rate with segment and jump-width values into prescaler and register values that fit
 * a controller's limits, or picks a matching predefined timing. ConvertToRaw packs the input and
 * the controller's minimum and maximum into three CanTimingToIntegerCache values and hands them to
 * CalculateRawTiming. CalculateRawTiming walks the prescalers, and CalculateSegments splits each
 * candidate's time quanta in the input's ratio. GetPredefinedOrConvert first looks for an equal
 * predefined entry and calls ConvertToRaw only when none fits the FD requirement.
 */
using System;
using System.Linq;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;

namespace Belrilor.Can
{
    /// <summary>
    /// Converts generic CAN bit timing (i.e. bitrate or sample point) to raw timing (i.e. raw registers values).
    /// </summary>
    public class CanBitTimingGenericConverter : ICanBitTimingGenericConverter
    {
        /// <summary>
        /// Marks a cache as holding register values. Both limit caches and every found result carry
        /// it, and a specified timing without it goes through the prescaler search.
        /// </summary>
        private const uint RawFlag = 1u;

        #region Methods: ICanBitTimingGenericConverter

        /// <inheritdoc />
        public ICanBitTimingRaw ConvertToRaw(ICanBitTimingGeneric genericTiming, ICanControllerProperties controllerProperties, bool toFastTiming)
        {
            // The fast capabilities apply to the data phase and the standard ones to the
            // arbitration phase; every limit below comes from this one set.
            var timing = toFastTiming
                ? controllerProperties.FastTimingCapabilities
                : controllerProperties.StandardTimingCapabilities;

            // Flags of 0 marks this as generic input, so CalculateRawTiming searches prescalers
            // instead of only checking limits.
            CanTimingToIntegerCache s_timingCache;

            s_timingCache.Flags = 0u;
            s_timingCache.BitsPerSecond = genericTiming.BitsPerSecond;
            s_timingCache.TimeSegment1 = genericTiming.TimeSegment1;
            s_timingCache.TimeSegment2 = genericTiming.TimeSegment2;
            s_timingCache.SynchronizationJumpWidth = genericTiming.SynchronizationJumpWidth;
            s_timingCache.TransceiverDelayCompensationOffset = genericTiming.TimeSegment1;

            CanTimingToIntegerCache i_timingCache, x_timingCache;

            i_timingCache.Flags = RawFlag;
            // The limit caches reuse BitsPerSecond for the prescaler range, so the search loop
            // runs the prescaler from this minimum to the maximum's value.
            i_timingCache.BitsPerSecond = timing.PrescalerMin;
            i_timingCache.TimeSegment1 = timing.TimeSegment1Min;
            i_timingCache.TimeSegment2 = timing.TimeSegment2Min;
            i_timingCache.SynchronizationJumpWidth = timing.SynchronizationJumpWidthMin;
            i_timingCache.TransceiverDelayCompensationOffset = timing.TransceiverDelayCompensationOffsetMin;

            x_timingCache.Flags = RawFlag;
            x_timingCache.BitsPerSecond = timing.PrescalerMax;
            x_timingCache.TimeSegment1 = timing.TimeSegment1Max;
            x_timingCache.TimeSegment2 = timing.TimeSegment2Max;
            x_timingCache.SynchronizationJumpWidth = timing.SynchronizationJumpWidthMax;
            x_timingCache.TransceiverDelayCompensationOffset = timing.TransceiverDelayCompensationOffsetMax;

            CanTimingToIntegerCache result;

            var clockTicksPerBit = CalculateRawTiming(s_timingCache, i_timingCache, x_timingCache,
                controllerProperties.ClockFrequency, toFastTiming,
                out result);

            ICanBitTimingRaw rawTiming = null;

            // A result of -1 means no prescaler and split fit the limits, so the method returns
            // null.
            if (clockTicksPerBit > -1L)
            {
                rawTiming = new CanBitTimingRaw(controllerProperties, toFastTiming,
                    result.BitsPerSecond,
                    result.TimeSegment1,
                    result.TimeSegment2,
                    result.SynchronizationJumpWidth,
                    result.TransceiverDelayCompensationOffset,
                    false,
                    default(BusSampling),
                    null
                );

                if (toFastTiming)
                {
                    var canFdSecondarySamplePoint =
                        new Belrilor.Can.Validation.Rules.CanFdSecondarySamplePoint();

                    // For the data phase, the offset found by the search is replaced by the
                    // validation rule's recommendation for the built timing, capped at the
                    // controller's maximum offset.
                    var sspOffset = canFdSecondarySamplePoint.CalculateRecommendedTdo(rawTiming);

                    rawTiming.TransceiverDelayCompensationOffset =
                        Math.Min(timing.TransceiverDelayCompensationOffsetMax, (ushort)sspOffset);
                }
            }

            return rawTiming;
        }

        #endregion

        /// <inheritdoc />
        public ICanBitTiming GetPredefinedOrConvert(ICanBitTimingGeneric timing,
            ICanControllerProperties controllerProperties, bool fastTiming, bool hasToBeCanFdCompatible)
        {
            // Joins all six predefined, preinstalled and user lists and takes the first entry with
            // equal bit rate, segments and jump width that is flagged for the requested phase. The
            // Concat order decides which entry wins among duplicates.
            var matchingBitTiming = PredefinedCanBitTimings.Instance.PredefinedCanTimings
                .Concat(PredefinedCanBitTimings.Instance.PredefinedCanFdTimings)
                .Concat(PredefinedCanBitTimings.Instance.PreinstalledCanBitTimings)
                .Concat(PredefinedCanBitTimings.Instance.PreinstalledCanFdBitTimings)
                .Concat(PredefinedCanBitTimings.Instance.UserPredefinedCanBitTimings)
                .Concat(PredefinedCanBitTimings.Instance.UserPredefinedCanFdBitTimings)
                .OfType<ICanBitTimingGeneric>()
                .ToList()
                .FirstOrDefault(e =>
                    e.BitsPerSecond == timing.BitsPerSecond &&
                    e.TimeSegment1 == timing.TimeSegment1 &&
                    e.TimeSegment2 == timing.TimeSegment2 &&
                    e.SynchronizationJumpWidth == timing.SynchronizationJumpWidth &&
                    (fastTiming
                        ? ((ICanBitTiming)e).IsFastDataTiming
                        : ((ICanBitTiming)e).IsStandardDataTiming));

            ICanBitTiming adaptedTiming = matchingBitTiming;

            // A match counts only when FD compatibility is not required or the match has it. If
            // the match is found but is not FD compatible while required, the match itself is
            // converted.
            var isCanFdCompliant = matchingBitTiming != null && (
                hasToBeCanFdCompatible == false
                || ((ICanBitTiming)matchingBitTiming).IsCanFdCompatible);

            if (!isCanFdCompliant)
            {
                adaptedTiming = this.ConvertToRaw(matchingBitTiming ?? timing,
                    controllerProperties, fastTiming);
            }

            // Falls back to the caller's timing when ConvertToRaw finds no fit and returns null.
            return adaptedTiming ?? timing;
        }

        /// <summary>
        /// Searches the raw timing that fits the specified timing within the given limits.
        /// Returns the clock ticks per bit, or -1 if no timing fits.
        /// </summary>
        private static long CalculateRawTiming(
            CanTimingToIntegerCache specifiedTiming,
            CanTimingToIntegerCache minimum, CanTimingToIntegerCache maximum,
            uint clockFrequency, bool isFastTiming,
            out CanTimingToIntegerCache result
            )
        {
            result = new CanTimingToIntegerCache();
            long clockTicksPerBit = -1L;

            // Requires TimeSegment1 > TimeSegment2 >= SJW > 0. This also keeps the segment sum
            // used as a divisor in CalculateSegments above zero. For example, 12/4/4 passes, but
            // 12/3/4 returns -1.
            var found = specifiedTiming.TimeSegment1 > specifiedTiming.TimeSegment2
                && specifiedTiming.TimeSegment2 >= specifiedTiming.SynchronizationJumpWidth
                && specifiedTiming.SynchronizationJumpWidth != 0;

            if (!found)
            {
                return clockTicksPerBit;
            }

            var prescaler = 0u;
            var tseg1 = 0u;
            var tseg2 = 0u;
            var sjw = 0u;
            var tdo = 0u;

            // Values already in raw form need no search; they pass only when every value lies
            // inside both limits.
            if ((specifiedTiming.Flags & RawFlag) != 0u)
            {
                // Raw values are only checked against the limits
                prescaler = specifiedTiming.BitsPerSecond;
                tseg1 = specifiedTiming.TimeSegment1;
                tseg2 = specifiedTiming.TimeSegment2;
                sjw = specifiedTiming.SynchronizationJumpWidth;
                tdo = specifiedTiming.TransceiverDelayCompensationOffset;

                found = prescaler >= minimum.BitsPerSecond
                    && prescaler <= maximum.BitsPerSecond
                    && sjw >= minimum.SynchronizationJumpWidth
                    && sjw <= maximum.SynchronizationJumpWidth
                    && tseg1 >= minimum.TimeSegment1
                    && tseg1 <= maximum.TimeSegment1
                    && tseg2 >= minimum.TimeSegment2
                    && tseg2 <= maximum.TimeSegment2
                    && tdo >= minimum.TransceiverDelayCompensationOffset
                    && tdo <= maximum.TransceiverDelayCompensationOffset;
            }
            else if ((minimum.Flags & RawFlag) == 0u || (maximum.Flags & RawFlag) == 0u)
            {
                // The search needs both limits in raw form; otherwise the result stays -1.
                found = false;
            }
            else
            {
                // While bestPrescaler is 0, no tolerable candidate has been recorded yet. The
                // later range check then rejects it when the minimum prescaler is at least 1.
                var bestDeviation = uint.MaxValue;
                var bestPrescaler = 0u;
                var bitRate = specifiedTiming.BitsPerSecond;
                // The number of clock ticks per bit is rounded to the nearest integer. At 80 MHz
                // and 500 kbit/s this gives (80,000,000 + 250,000) / 500,000 = 160, which is used
                // for scaling the offset.
                var clockTicks = (clockFrequency + bitRate / 2u) / bitRate;
                // One bit has one sync quantum plus both segments.
                var minQuanta = 1u + minimum.TimeSegment1 + minimum.TimeSegment2;
                var maxQuanta = 1u + maximum.TimeSegment1 + maximum.TimeSegment2;

                found = false;

                for (prescaler = minimum.BitsPerSecond; prescaler <= maximum.BitsPerSecond; prescaler++)
                {
                    var divisor = bitRate * prescaler;
                    // Quanta are rounded to the nearest integer. At 80 MHz and 500 kbit/s,
                    // prescaler 1 gives 160 and prescaler 2 gives (80,000,000 + 500,000) /
                    // 1,000,000 = 80.
                    var quanta = (clockFrequency + divisor / 2u) / divisor;

                    // Higher prescalers give even fewer time quanta
                    if (quanta < minQuanta)
                    {
                        break;
                    }

                    // Too many quanta is not final, since a larger prescaler lowers the count.
                    if (quanta > maxQuanta)
                    {
                        continue;
                    }

                    found = CalculateSegments(specifiedTiming, minimum, maximum,
                        quanta, clockTicks, isFastTiming,
                        out tseg1, out tseg2, out sjw, out tdo);

                    if (found)
                    {
                        // The division truncates. An exact rate ends the loop, so the smallest
                        // prescaler with an exact rate wins: at 80 MHz, 160 quanta × 1 gives
                        // exactly 500,000.
                        var actualBitRate = clockFrequency / (quanta * prescaler);
                        found = actualBitRate == bitRate;

                        if (!found)
                        {
                            var deviation = actualBitRate <= bitRate
                                ? bitRate - actualBitRate
                                : actualBitRate - bitRate;

                            // The 64-bit products keep the numerator from overflowing. For
                            // example, at 40 MHz and 300 kbit/s with prescaler 1, quanta is 133
                            // and the actual rate is 300,751. The deviation is 751, so phaseError1
                            // is 2·751·10·133 / 300,000 = 6, and the SJW must be at least 6 and at
                            // least phaseError2.
                            var phaseError1 = (uint)(2ul * deviation * 10ul * quanta / bitRate);
                            var phaseError2 = (uint)(2ul * deviation * (13u * quanta - tseg2) / bitRate);

                            // The deviation has to be covered by the synchronization jump width
                            if (Math.Max(phaseError1, phaseError2) <= sjw
                                && deviation < bestDeviation)
                            {
                                bestDeviation = deviation;
                                bestPrescaler = prescaler;
                            }
                        }
                    }

                    if (found)
                    {
                        break;
                    }
                }

                // Without an exact match the prescaler with the smallest deviation is taken
                if (!found
                    && bestPrescaler >= minimum.BitsPerSecond
                    && bestPrescaler <= maximum.BitsPerSecond)
                {
                    // The loop's out values belong to the last prescaler tried, so the best
                    // prescaler's split is computed again.
                    prescaler = bestPrescaler;
                    // Quanta are rounded as in the search, so this is the split that was rated.
                    var divisor = bitRate * prescaler;
                    var quanta = (clockFrequency + divisor / 2u) / divisor;

                    found = CalculateSegments(specifiedTiming, minimum, maximum,
                        quanta, clockTicks, isFastTiming,
                        out tseg1, out tseg2, out sjw, out tdo);
                }
            }

            if (found)
            {
                // The range checks bound each value by a ushort limit, so these casts keep the
                // values whole. BitsPerSecond now carries the prescaler.
                result.Flags = specifiedTiming.Flags | RawFlag;
                result.BitsPerSecond = prescaler;
                result.TimeSegment1 = (ushort)tseg1;
                result.TimeSegment2 = (ushort)tseg2;
                result.SynchronizationJumpWidth = (ushort)sjw;
                result.TransceiverDelayCompensationOffset = (ushort)tdo;

                // Ticks per bit equal quanta times prescaler, for example 160 × 1 = 160.
                clockTicksPerBit = (long)(1u + tseg1 + tseg2) * (long)prescaler;
            }

            return clockTicksPerBit;
        }

        /// <summary>
        /// Distributes the given number of time quanta on the segments in the proportion of the specified timing.
        /// </summary>
        private static bool CalculateSegments(
            CanTimingToIntegerCache specifiedTiming,
            CanTimingToIntegerCache minimum,
            CanTimingToIntegerCache maximum,
            uint quanta, uint clockTicksPerBit, bool isFastTiming,
            out uint tseg1,
            out uint tseg2,
            out uint sjw,
            out uint tdo)
        {
            tseg1 = 0u;
            tseg2 = 0u;
            sjw = 0u;
            tdo = 0u;

            // Stays at least 1 because of the precondition that TimeSegment1 > TimeSegment2.
            var segmentSum = (uint)specifiedTiming.TimeSegment1 + (uint)specifiedTiming.TimeSegment2;

            var scaled = specifiedTiming.TimeSegment1 * quanta;
            // Takes TimeSegment1's share of the quanta minus the sync quantum, rounding half up.
            // With 12/4 and 160 quanta, 1920 / 16 = 120 and 120 − 1 = 119 with remainder 0, so
            // TimeSegment2 becomes 160 − 1 − 119 = 40.
            tseg1 = scaled / segmentSum - 1u;
            if (scaled % segmentSum >= segmentSum / 2u)
            {
                tseg1 = tseg1 + 1u;
            }

            tseg1 = Math.Min(maximum.TimeSegment1, tseg1);
            tseg1 = Math.Max(minimum.TimeSegment1, tseg1);

            tseg2 = quanta - 1u - tseg1;

            // Only one quantum is moved, so a larger overshoot of TimeSegment2 still fails the
            // final check.
            if (tseg2 > maximum.TimeSegment2 && tseg1 < maximum.TimeSegment1)
            {
                tseg1 = tseg1 + 1u;
                tseg2 = tseg2 - 1u;
            }

            // Only fast timing is nudged toward the TimeSegment2 minimum, again by a single
            // quantum.
            if (isFastTiming && tseg2 < minimum.TimeSegment2 && tseg1 > minimum.TimeSegment1)
            {
                tseg1 = tseg1 - 1u;
                tseg2 = tseg2 + 1u;
            }

            // The jump width uses the same ratio without subtracting the sync quantum: 4 · 160 /
            // 16 = 40, which is then capped at TimeSegment2.
            scaled = specifiedTiming.SynchronizationJumpWidth * quanta;
            sjw = scaled / segmentSum;
            if (scaled % segmentSum >= segmentSum / 2u)
            {
                sjw = sjw + 1u;
            }

            if (sjw > tseg2)
            {
                sjw = tseg2;
            }

            // The offset is scaled by ticks per bit, not by quanta. An input of 12 at 160 ticks
            // gives 12 · 160 / 16 = 120, capped at the maximum, while the minimum is left to the
            // final check.
            scaled = specifiedTiming.TransceiverDelayCompensationOffset * clockTicksPerBit;
            tdo = scaled / segmentSum;
            if (scaled % segmentSum >= segmentSum / 2u)
            {
                tdo = tdo + 1u;
            }

            if (tdo > maximum.TransceiverDelayCompensationOffset)
            {
                tdo = maximum.TransceiverDelayCompensationOffset;
            }

            // A false result makes the search skip this prescaler, because clamping can still
            // leave values below a minimum.
            return tseg1 >= minimum.TimeSegment1
                && tseg1 <= maximum.TimeSegment1
                && tseg2 >= minimum.TimeSegment2
                && tseg2 <= maximum.TimeSegment2
                && sjw >= minimum.SynchronizationJumpWidth
                && sjw <= maximum.SynchronizationJumpWidth
                && tdo >= minimum.TransceiverDelayCompensationOffset
                && tdo <= maximum.TransceiverDelayCompensationOffset;
        }

        /// <summary>
        /// Being a struct, each cache is copied into every call, so callees cannot change the
        /// caller's values.
        /// </summary>
        private struct CanTimingToIntegerCache
        {
            // Bit 0 set: the values are raw register values
            public uint Flags;
            // The bit rate, or the prescaler for raw values
            public uint BitsPerSecond;
            public ushort TimeSegment1;
            public ushort TimeSegment2;
            public ushort SynchronizationJumpWidth;
            public ushort TransceiverDelayCompensationOffset;
        }
    }
}
