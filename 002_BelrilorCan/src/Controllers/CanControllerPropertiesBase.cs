namespace Belrilor.Can.Controllers
{
    using System;
    using System.Runtime.CompilerServices;
    using Contract;
    using Contract.Controllers;

    /// <summary>
    /// Short hand for describing how CAN bit timing is configured for controllers sharing the same properties (model).
    /// </summary>
    /// <remarks>See <see cref="ICanControllerProperties"/>.</remarks>
    public abstract class CanControllerPropertiesBase : ICanControllerProperties
    {
        private readonly string name;
        private readonly uint clockFrequency;
        private readonly ICanBitTimingRawCapabilities standardTimingCapabilities;
        private readonly ICanBitTimingRawCapabilities fastTimingCapabilities;

        /// <summary>
        /// Gets an optional user friendly name, e.g. name used in tool-tips when graphically selecting this CAN controller configuration of CAN bits.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// Gets the clock frequency in Hertz (Hz).
        /// </summary>
        public uint ClockFrequency
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.clockFrequency;
            }
        }

        /// <summary>
        /// Gets clock cycle in nano-seconds (ns).
        /// </summary>
        public double ClockCycle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Computed in single precision, then widened to double. For 16000000 Hz: 1 / 16e6
                // * 1e9 = 62.5 ns; for 80000000 Hz: 12.5 ns.
                return 1f / (float)this.ClockFrequency * 1000f * 1000f * 1000f;
            }
        }

        /// <summary>
        /// Gets the CAN bit timing capabilities .
        /// </summary>
        public ICanBitTimingRawCapabilities StandardTimingCapabilities
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.standardTimingCapabilities;
            }
        }

        /// <summary>
        /// Gets the data phase CAN bit timing capabilities .
        /// </summary>
        public ICanBitTimingRawCapabilities FastTimingCapabilities
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fastTimingCapabilities;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanControllerPropertiesBase"/> class.
        /// </summary>
        /// <param name="name">Name, e.g. name of this CAN controller bit time configuration.</param>
        /// <param name="clockFrequency">Clock frequency in Hertz (Hz).</param>
        /// <param name="standardTimingCapabilities">Standard bit timing capabilities.</param>
        /// <param name="fastTimingCapabilities">Fast (data phase) bit timing capabilities.</param>
        /// <exception cref="NullReferenceException"><paramref name="name"/> or <paramref name="standardTimingCapabilities"/> is null.</exception>
        /// <exception cref="ArgumentException"><paramref name="name"/> is empty.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="clockFrequency"/> is zero.</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CanControllerPropertiesBase(string name, uint clockFrequency, ICanBitTimingRawCapabilities standardTimingCapabilities, ICanBitTimingRawCapabilities fastTimingCapabilities)
        {
            // Validation runs before any field is assigned, so a rejected argument leaves no
            // partially built instance. The name must be non-empty because it becomes the
            // dictionary key in the predefined catalogue.
            ParamAssert.ParameterNotNullOrEmpty("name", name);
            // Zero is rejected because ClockCycle divides by the frequency; a zero value would
            // yield infinity rather than a cycle time.
            ParamAssert.ParameterValue(
                            "clockFrequency",
                            clockFrequency,
                            v => 0u < v,
                            "must not be zero");
            // Only the standard capabilities are required; fast capabilities may be null for
            // controllers without a data phase.
            ParamAssert.ParameterNotNull("standardTimingCapabilities", standardTimingCapabilities);

            this.name = name;
            this.clockFrequency = clockFrequency;
            this.standardTimingCapabilities = standardTimingCapabilities;
            // Stored as given, possibly null; callers must check FastTimingCapabilities before
            // use.
            this.fastTimingCapabilities = fastTimingCapabilities;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            // Returns the name so selection lists show the model name directly.
            return this.Name;
        }
    }
}
