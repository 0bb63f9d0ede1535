/*
 * Describes a controller model with a 16000000 Hz clock and standard timing limits only. Unlike
 * the other controllers shown, it supports three samples. The null fast set is allowed by the base
 * constructor.
 */
namespace Belrilor.Can.Controllers
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Contract;
    using Contract.Controllers;

    /// <summary>
    /// SJA1000 CAN controller.
    /// </summary>
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP0100:AdvancedNamingRules", Justification = "Reviewed.")]
    public class Sja1000Can : CanControllerPropertiesBase
    {
        /// <summary>
        /// Sole instance, created by the type initializer. Its Name, SJA1000, becomes this
        /// controller's key in the predefined dictionary, so it must stay distinct from the other
        /// controllers' names.
        /// </summary>
        private static readonly ICanControllerProperties INSTANCE = new Sja1000Can();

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
        /// Initializes a new instance of the <see cref="Sja1000Can"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Sja1000Can()
        : base(
			"SJA1000",
			16000000,
            new CanBitTimingRawCapabilities(
				standardTimingMinTSeg1: 1,
				standardTimingMaxTSeg1: 16,
				standardTimingMinTSeg2: 1,
				standardTimingMaxTSeg2: 8,
				standardTimingMinSJW: 1,
				standardTimingMaxSJW: 4,
				standardTimingMinBRP: 2,
				standardTimingMaxBRP: 128,
				brpInfoOrZeroToDisableBTRE: 0,
				timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable: 0,
				supportsThreeSamples: true),
			null)
        {
        }
    }
}
