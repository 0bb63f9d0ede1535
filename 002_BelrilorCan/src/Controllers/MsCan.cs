/*
 * Describes a controller model with a 16000000 Hz clock, a ClockCycle of 62.5 ns, and standard bit
 * timing capabilities only. Passing null for the fast set is accepted because the base constructor
 * checks only the standard set for null.
 */
namespace Belrilor.Can.Controllers
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Contract;
    using Contract.Controllers;

    /// <summary>
    /// MSCAN CAN controller.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "Reviewed.")]
    public class MsCan : CanControllerPropertiesBase
    {
        /// <summary>
        /// Created once, on type initialization, through the private constructor, so no second
        /// instance can be built from outside.
        /// </summary>
        private static readonly ICanControllerProperties INSTANCE = new MsCan();

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ICanControllerProperties Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return INSTANCE;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MsCan"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MsCan()
        : base(
			"MSCAN",
			16000000,
            new CanBitTimingRawCapabilities(
				standardTimingMinTSeg1: 4,
				standardTimingMaxTSeg1: 16,
				standardTimingMinTSeg2: 2,
				standardTimingMaxTSeg2: 8,
				standardTimingMinSJW: 1,
				standardTimingMaxSJW: 4,
				standardTimingMinBRP: 1,
				standardTimingMaxBRP: 64,
				brpInfoOrZeroToDisableBTRE: 0,
				timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable: 0,
				supportsThreeSamples: false),
			null)
        {
        }
    }
}
