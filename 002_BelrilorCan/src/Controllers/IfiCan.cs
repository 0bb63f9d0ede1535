/*
 * Describes one fixed controller model as a single shared instance. It has a clock of 80000000 Hz,
 * which the base ClockCycle turns into 12.5 ns, and separate standard and fast capability sets.
 * The two sets are identical except for
 * timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable, which is 0 in the standard
 * set and 255 in the fast set.
 */
namespace Belrilor.Can.Controllers
{
    using System.Runtime.CompilerServices;
    using Contract;
    using Contract.Controllers;

    /// <summary>
    /// ifiCAN CAN controller.
    /// </summary>
    public class IfiCan : CanControllerPropertiesBase
    {
        /// <summary>
        /// Built once during type initialization through the private constructor. If the base
        /// checks rejected the arguments, the error would surface as a TypeInitializationException
        /// on first use of the type.
        /// </summary>
        private static readonly ICanControllerProperties INSTANCE = new IfiCan();

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ICanControllerProperties Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Every caller gets this same object, including the reflection lookup that fills
                // the predefined controller dictionary.
                return INSTANCE;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IfiCan"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IfiCan()
        : base(
			"IFICAN",
			80000000,
            new CanBitTimingRawCapabilities(
				standardTimingMinTSeg1: 1,
				standardTimingMaxTSeg1: 256,
				standardTimingMinTSeg2: 1,
				standardTimingMaxTSeg2: 256,
				standardTimingMinSJW: 1,
				standardTimingMaxSJW: 128,
				standardTimingMinBRP: 2,
				standardTimingMaxBRP: 513,
				brpInfoOrZeroToDisableBTRE: 0,
				timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable: 0,
				supportsThreeSamples: false),
			new CanBitTimingRawCapabilities(
				standardTimingMinTSeg1: 1,
				standardTimingMaxTSeg1: 256,
				standardTimingMinTSeg2: 1,
				standardTimingMaxTSeg2: 256,
				standardTimingMinSJW: 1,
				standardTimingMaxSJW: 128,
				standardTimingMinBRP: 2,
				standardTimingMaxBRP: 513,
				brpInfoOrZeroToDisableBTRE: 0,
				timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable: 255,
				supportsThreeSamples: false))
        {
        }
    }
}
