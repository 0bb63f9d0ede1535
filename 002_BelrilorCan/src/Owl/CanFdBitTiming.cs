using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrilor.Can.Contract;

#if CiaOwl
namespace Belrilor.Can.Owl     {
#else
namespace Belrilor.Can     {
#endif

    /// <summary>Represents the timing parameters of a CAN FD interface.</summary>
    public class CanFdBitTiming : ICanFdBitTiming, INotifyPropertyChanged, ICloneable {

        /// <summary>Initializes a new instance of the class <see cref="CanFdBitTiming"/>.</summary>
        /// <remarks>
        /// The predefined timing <see cref="PredefinedCanBitTimings.CiaFd2000KBit">FD 2000 kBit</see>
        /// is used, the timeout of the automatic timing detection algorithm is zero.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanFdBitTiming()        {
            this.autoDetect        = false;
            this.autoDetectTimeout = TimeSpan.Zero;
            this.flexData          = false;
            this.stdTiming         = PredefinedCanBitTimings.Instance.Cia125KBit;
            this.fastTiming        = PredefinedCanBitTimings.Instance.CiaFd2000KBit;
        }

        /// <summary>Initializes a new instance of the class <see cref="CanFdBitTiming"/>.</summary>
        /// <param name="timing">The timing to copy.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanFdBitTiming(CanFdBitTiming timing)        {
            this.autoDetect        = timing.AutoDetectEnabled;
            this.autoDetectTimeout = timing.AutoDetectTimeout;
            this.flexData          = timing.FlexibleDataRateEnabled;
            this.stdTiming         = (ICanBitTiming)((ICloneable)timing.StandardTiming).Clone();
            this.fastTiming        = (ICanBitTiming)((ICloneable)timing.FastTiming).Clone();
        }

        /// <summary>Returns a string that represents the current object.</summary>
        /// <returns>Returns a string that represents the current object.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            if (this.AutoDetectEnabled)             {
                return String.Format("<auto detect> ({0})", this.AutoDetectTimeout);
            }

            if (this.FlexibleDataRateEnabled)             {
                return String.Format("{0} / {1}", this.StandardTiming.Name, this.FastTiming.Name);
            }

            return String.Format("{0}", this.StandardTiming.Name);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" /> is equal to current object.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with current object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object" /> is equal to current object;
        /// otherwise, <c>false</c>.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) {
            if (obj == null)             {
                return false;
            }

            ICanFdBitTiming other = obj as ICanFdBitTiming;
            if (other == null)             {
                return false;
            }

            if (!this.AutoDetectEnabled.Equals(other.AutoDetectEnabled))             {
                return false;
            }

            if (!this.FlexibleDataRateEnabled.Equals(other.FlexibleDataRateEnabled))             {
                return false;
            }

            if (this.AutoDetectEnabled)             {
                if (!this.AutoDetectTimeout.Equals(other.AutoDetectTimeout))                 {
                    return false;
                }

                return true;
            }

            if (!this.StandardTiming.Equals(other.StandardTiming))             {
                return false;
            }

            if (this.FlexibleDataRateEnabled)             {
                if (!this.FastTiming.Equals(other.FastTiming))                 {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for this instance that is suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() {
            return this.AutoDetectEnabled ? this.AutoDetectTimeout.GetHashCode() : this.StandardTiming.GetHashCode();
        }

        /// <summary>
        /// Gets or sets the state of the automatic CAN bit timing detection.
        /// </summary>
        public Boolean AutoDetectEnabled {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.autoDetect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.autoDetect != value)                {
                    this.autoDetect = value;
                    this.OnPropertyChanged("AutoDetectEnabled");
                }
            }
        }

        /// <summary>
        /// Gets or sets the timeout of the automatic CAN bit timing detection.
        /// </summary>
        public TimeSpan AutoDetectTimeout {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.autoDetectTimeout;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.autoDetectTimeout != value)                {
                    this.autoDetectTimeout = value;
                    this.OnPropertyChanged("AutoDetectTimeout");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether flexible data-rate (FD) mode is enabled.
        /// </summary>
        public Boolean FlexibleDataRateEnabled {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.flexData;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                if (this.flexData == value)                    return;
                this.flexData = value;
                this.OnPropertyChanged("FlexibleDataRateEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the standard CAN bit timing parameters.
        /// </summary>
        public ICanBitTiming StandardTiming {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.stdTiming;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                ParamAssert.ParameterNotNull("StandardTiming", value);
                ParamAssert.ParameterValue<ICanBitTiming>("StandardTiming", value, t => t.IsStandardDataTiming, "must be a standard timing");
                if (this.stdTiming == value) return;

                this.stdTiming = value;
                this.OnPropertyChanged("StandardTiming");
            }
        }

        /// <summary>
        /// Gets or sets the fast CAN FD bit timing parameters.
        /// </summary>
        public ICanBitTiming FastTiming {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.fastTiming;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                ParamAssert.ParameterNotNull("FastTiming", value);
                if (this.fastTiming == value) return;

                this.fastTiming = value;
                this.OnPropertyChanged("FastTiming");
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when a property of this instance has changed.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)        {
            var args = new PropertyChangedEventArgs(propertyName);

            var ev = this.PropertyChanged;
            if (ev != null)                { ev(this, args); }
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>Returns a new object that is a copy of this instance.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()        {
            return new CanFdBitTiming(this);
        }

        private bool                     autoDetect;
        private TimeSpan                 autoDetectTimeout;
        private bool                     flexData;
        private ICanBitTiming            stdTiming;
        private ICanBitTiming            fastTiming;
    }
}
