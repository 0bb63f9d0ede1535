/*
 * Holds one CAN controller's capability description as a value object: which features are
 * supported (frame formats, speeds, listen-only, error frames, bus-off recovery, bit-rate
 * auto-detection, flexible data rate), plus the minimum, maximum and granularity of the two
 * timeouts. Every setter first passes its property name and the read-only flag to
 * ParamAssert.NotReadOnly, then stores the value and raises PropertyChanged only when it differs.
 * The read-only flag is fixed at construction, and only the copy constructor sets it, by taking it
 * from its template. Clone relies on that flag, returning the same instance when read-only and a
 * copy otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Principal;
using System.Threading;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;

namespace Belrilor.Can
{
	/// <summary>
	/// Implements ICanControllerCapabilities for the capability data, INotifyPropertyChanged with
	/// one notification per changed property, and ICloneable through Clone at the end.
	/// </summary>
	public class CanControllerCapabilities
     : ICanControllerCapabilities, INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Readonly, so it is fixed for the life of the instance and no setter can change it; only
        /// the copy constructor assigns it, and instances built by the other two constructors stay
        /// false, which means writable.
        /// </summary>
        private readonly bool isReadOnly;
        /// <summary>
        /// Held and copied by reference: the copy constructor shares this object with its template,
        /// and the setter compares it by reference.
        /// </summary>
        private ICanControllerProperties controllerProperties;
        /// <summary>
        /// All capability flags default to false, so a default-constructed instance reports nothing
        /// as supported.
        /// </summary>
        private bool concurrentFrameFormatSupported;
        private bool lowSpeedSupported;
        private bool highSpeedSupported;
        private bool listenOnlySupported;
        private bool errorFrameDetectionSupported;
        private bool busOffRecoverySupported;
        /// <summary>
        /// Bus-off recovery range as supplied by the caller; all three values are TimeSpan.Zero in
        /// a default-constructed instance.
        /// </summary>
        private TimeSpan busOffRecoveryTimeoutMin;
        private TimeSpan busOffRecoveryTimeoutMax;
        private TimeSpan busOffRecoveryTimeoutGranularity;
        private bool autoDetectSupported;
        /// <summary>
        /// Auto-detect timeout range, stored the same way as the bus-off values and also
        /// TimeSpan.Zero by default.
        /// </summary>
        private TimeSpan autoDetectTimeoutMin;
        private TimeSpan autoDetectTimeoutMax;
        private TimeSpan autoDetectTimeoutGranularity;
        private bool flexibleDataRateSupported;
        /// <summary>
        /// Backing delegate for PropertyChanged; it is null until the first handler is added and
        /// becomes null again when the last one is removed, which is why OnPropertyChanged checks
        /// for null.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        /// <summary>
        /// Initializes a new, writable instance without a controller and with no capability supported.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CanControllerCapabilities ()
        {
        }
        /// <summary>
        /// Initializes a new, writable instance with the given capabilities.
        /// </summary>
        /// <param name="controllerProperties">The CAN controller properties.</param>
        /// <param name="concurrentFrameFormatSupported">True if standard and extended frames can be used together.</param>
        /// <param name="lowSpeedSupported">True if low speed is supported.</param>
        /// <param name="highSpeedSupported">True if high speed is supported.</param>
        /// <param name="listenOnlySupported">True if listen only is supported.</param>
        /// <param name="errorFrameDetectionSupported">True if error frame detection is supported.</param>
        /// <param name="busOffRecoverySupported">True if bus off recovery is supported.</param>
        /// <param name="busOffRecoveryTimeoutMin">The minimum bus off recovery timeout.</param>
        /// <param name="busOffRecoveryTimeoutMax">The maximum bus off recovery timeout.</param>
        /// <param name="busOffRecoveryTimeoutGranularity">The granularity of the bus off recovery timeout.</param>
        /// <param name="autoDetectSupported">True if the automatic bit rate detection is supported.</param>
        /// <param name="autoDetectTimeoutMin">The minimum automatic bit rate detection timeout.</param>
        /// <param name="autoDetectTimeoutMax">The maximum automatic bit rate detection timeout.</param>
        /// <param name="autoDetectTimeoutGranularity">The granularity of the automatic bit rate detection timeout.</param>
        /// <param name="flexibleDataRateSupported">True if flexible data rate (FD) is supported.</param>
        [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CanControllerCapabilities (ICanControllerProperties controllerProperties, bool concurrentFrameFormatSupported, bool lowSpeedSupported, bool highSpeedSupported, bool listenOnlySupported, bool errorFrameDetectionSupported, bool busOffRecoverySupported, TimeSpan busOffRecoveryTimeoutMin, TimeSpan busOffRecoveryTimeoutMax, TimeSpan busOffRecoveryTimeoutGranularity, bool autoDetectSupported, TimeSpan autoDetectTimeoutMin, TimeSpan autoDetectTimeoutMax, TimeSpan autoDetectTimeoutGranularity, bool flexibleDataRateSupported)
        {
            // Every argument is stored as given: nothing here checks that a minimum is below its
            // maximum, that a granularity is positive, or that controllerProperties is non-null.
            // isReadOnly keeps its default of false.
            this.controllerProperties = controllerProperties;
            this.concurrentFrameFormatSupported = concurrentFrameFormatSupported;
            this.lowSpeedSupported = lowSpeedSupported;
            this.highSpeedSupported = highSpeedSupported;
            this.listenOnlySupported = listenOnlySupported;
            this.errorFrameDetectionSupported = errorFrameDetectionSupported;
            this.busOffRecoverySupported = busOffRecoverySupported;
            this.busOffRecoveryTimeoutMin = busOffRecoveryTimeoutMin;
            this.busOffRecoveryTimeoutMax = busOffRecoveryTimeoutMax;
            this.busOffRecoveryTimeoutGranularity = busOffRecoveryTimeoutGranularity;
            this.autoDetectSupported = autoDetectSupported;
            this.autoDetectTimeoutMin = autoDetectTimeoutMin;
            this.autoDetectTimeoutMax = autoDetectTimeoutMax;
            this.autoDetectTimeoutGranularity = autoDetectTimeoutGranularity;
            this.flexibleDataRateSupported = flexibleDataRateSupported;
        }
        /// <summary>
        /// Copies every capability and the read-only flag from template, so a copy of a frozen
        /// instance is itself frozen. A null template makes the first property read throw
        /// NullReferenceException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CanControllerCapabilities (ICanControllerCapabilities template)
        {
            // Only the reference is copied, so both instances share one controller-properties
            // object, and a later change made through that object is seen by both. A null value
            // passes the cast unchanged.
            controllerProperties = (ICanControllerProperties) template.ControllerProperties;
			concurrentFrameFormatSupported = template.ConcurrentFrameFormatSupported;
			lowSpeedSupported = template.LowSpeedSupported;
			highSpeedSupported = template.HighSpeedSupported;
			listenOnlySupported = template.ListenOnlySupported;
			errorFrameDetectionSupported = template.ErrorFrameDetectionSupported;
			busOffRecoverySupported = template.BusOffRecoverySupported;
			busOffRecoveryTimeoutMin = template.BusOffRecoveryTimeoutMin;
			busOffRecoveryTimeoutMax = template.BusOffRecoveryTimeoutMax;
			busOffRecoveryTimeoutGranularity = template.BusOffRecoveryTimeoutGranularity;
			autoDetectSupported = template.AutoDetectSupported;
			autoDetectTimeoutMin = template.AutoDetectTimeoutMin;
			autoDetectTimeoutMax = template.AutoDetectTimeoutMax;
			autoDetectTimeoutGranularity = template.AutoDetectTimeoutGranularity;
			flexibleDataRateSupported = template.FlexibleDataRateSupported;
			// This is the only assignment of isReadOnly, and it must happen in a constructor
			// because the field is readonly.
			isReadOnly = template.IsReadOnly;
		}
        /// <summary>
        /// Has no setter; a different read-only state can only be had by building another instance.
        /// </summary>
        public bool IsReadOnly {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return isReadOnly; }
        }
        public ICanControllerProperties ControllerProperties {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return controllerProperties; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                // NotReadOnly receives the property name and the current flag before anything is
                // compared or written. Whatever it does for a read-only instance therefore happens
                // before any change or notification, and every setter below keeps this same order.
                ParamAssert.NotReadOnly ("ControllerProperties", IsReadOnly);
                // Interface-typed values compare by reference here. Assigning a different object
                // that describes the same controller still raises a notification, while assigning
                // the same reference again does not.
                if (controllerProperties != value) {
                    controllerProperties = value;
                    OnPropertyChanged ("ControllerProperties");
                }
            }
        }
        public bool ConcurrentFrameFormatSupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return concurrentFrameFormatSupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("ConcurrentFrameFormatSupported", IsReadOnly);
                // Equal values return without notifying. For example, setting true on a field that
                // is already true raises nothing, so repeated identical writes cost no handler
                // calls.
                if (concurrentFrameFormatSupported != value) {
                    concurrentFrameFormatSupported = value;
                    // The name is a string literal and must match the property name exactly,
                    // because listeners use it to decide which property to re-read.
                    OnPropertyChanged ("ConcurrentFrameFormatSupported");
                }
            }
        }
        public bool LowSpeedSupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return lowSpeedSupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("LowSpeedSupported", IsReadOnly);
                // Same guard, compare, store and notify order as the other setters; the event
                // fires only on a real change.
                if (lowSpeedSupported != value) {
                    lowSpeedSupported = value;
                    OnPropertyChanged ("LowSpeedSupported");
                }
            }
        }
        public bool HighSpeedSupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return highSpeedSupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("HighSpeedSupported", IsReadOnly);
                if (highSpeedSupported != value) {
                    highSpeedSupported = value;
                    // The event is raised after the field is stored, so a handler reading
                    // HighSpeedSupported sees the new value.
                    OnPropertyChanged ("HighSpeedSupported");
                }
            }
        }
        public bool ListenOnlySupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return listenOnlySupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("ListenOnlySupported", IsReadOnly);
                if (listenOnlySupported != value) {
                    listenOnlySupported = value;
                    OnPropertyChanged ("ListenOnlySupported");
                }
            }
        }
        public bool ErrorFrameDetectionSupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return errorFrameDetectionSupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("ErrorFrameDetectionSupported", IsReadOnly);
                // A flag changed from false to true and back to false raises two notifications,
                // one for each real change.
                if (errorFrameDetectionSupported != value) {
                    errorFrameDetectionSupported = value;
                    OnPropertyChanged ("ErrorFrameDetectionSupported");
                }
            }
        }
        public bool BusOffRecoverySupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return busOffRecoverySupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("BusOffRecoverySupported", IsReadOnly);
                if (busOffRecoverySupported != value) {
                    busOffRecoverySupported = value;
                    OnPropertyChanged ("BusOffRecoverySupported");
                }
            }
        }
        public TimeSpan BusOffRecoveryTimeoutMin {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return busOffRecoveryTimeoutMin; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("BusOffRecoveryTimeoutMin", IsReadOnly);
                // TimeSpan compares by tick count. For example, TimeSpan.FromMilliseconds(1000)
                // equals TimeSpan.FromSeconds(1), so assigning one over the other raises no event.
                if (busOffRecoveryTimeoutMin != value) {
                    busOffRecoveryTimeoutMin = value;
                    OnPropertyChanged ("BusOffRecoveryTimeoutMin");
                }
            }
        }
        /// <summary>
        /// Nothing here ties the maximum to the minimum, so the three bus-off timeout values can be
        /// set independently and in any order.
        /// </summary>
        public TimeSpan BusOffRecoveryTimeoutMax {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return busOffRecoveryTimeoutMax; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("BusOffRecoveryTimeoutMax", IsReadOnly);
                if (busOffRecoveryTimeoutMax != value) {
                    busOffRecoveryTimeoutMax = value;
                    OnPropertyChanged ("BusOffRecoveryTimeoutMax");
                }
            }
        }
        public TimeSpan BusOffRecoveryTimeoutGranularity {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return busOffRecoveryTimeoutGranularity; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("BusOffRecoveryTimeoutGranularity", IsReadOnly);
                // A granularity of TimeSpan.Zero is stored like any other value; no check is made
                // on it.
                if (busOffRecoveryTimeoutGranularity != value) {
                    busOffRecoveryTimeoutGranularity = value;
                    OnPropertyChanged ("BusOffRecoveryTimeoutGranularity");
                }
            }
        }
        public bool AutoDetectSupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return autoDetectSupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("AutoDetectSupported", IsReadOnly);
                // The timeout values below are stored whatever this flag says; switching it off
                // leaves them unchanged.
                if (autoDetectSupported != value) {
                    autoDetectSupported = value;
                    OnPropertyChanged ("AutoDetectSupported");
                }
            }
        }
        public TimeSpan AutoDetectTimeoutMin {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return autoDetectTimeoutMin; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("AutoDetectTimeoutMin", IsReadOnly);
                // The auto-detect timeouts follow the same tick-count equality as the bus-off
                // timeouts.
                if (autoDetectTimeoutMin != value) {
                    autoDetectTimeoutMin = value;
                    OnPropertyChanged ("AutoDetectTimeoutMin");
                }
            }
        }
        public TimeSpan AutoDetectTimeoutMax {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return autoDetectTimeoutMax; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("AutoDetectTimeoutMax", IsReadOnly);
                if (autoDetectTimeoutMax != value) {
                    autoDetectTimeoutMax = value;
                    OnPropertyChanged ("AutoDetectTimeoutMax");
                }
            }
        }
        public TimeSpan AutoDetectTimeoutGranularity {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return autoDetectTimeoutGranularity; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("AutoDetectTimeoutGranularity", IsReadOnly);
                // Like the bus-off granularity, this is stored without any relation checked
                // against the minimum and maximum.
                if (autoDetectTimeoutGranularity != value) {
                    autoDetectTimeoutGranularity = value;
                    OnPropertyChanged ("AutoDetectTimeoutGranularity");
                }
            }
        }
        public bool FlexibleDataRateSupported {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return flexibleDataRateSupported; }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set {
                ParamAssert.NotReadOnly ("FlexibleDataRateSupported", IsReadOnly);
                // Last of the capability setters; it follows the same guard-first order as the
                // others.
                if (flexibleDataRateSupported != value) {
                    flexibleDataRateSupported = value;
                    OnPropertyChanged ("FlexibleDataRateSupported");
                }
            }
        }
        /// <summary>
        /// Custom accessors replace the default field-like event, so subscribing and unsubscribing
        /// go through the explicit compare-exchange loops on propertyChanged below.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged {
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add {
                PropertyChangedEventHandler combined, current, previous;
                current = propertyChanged;
                // Optimistic retry: a new delegate is built from a snapshot and published only if
                // the field still holds that snapshot.
                do {
                    previous = current;
                    combined = (PropertyChangedEventHandler) System.Delegate.Combine (previous, value);
                    // CompareExchange returns the value the field held. If another thread changed
                    // it in the meantime, that value differs from previous and the loop repeats
                    // with it. Example: threads A and B both read null, A stores its handler
                    // first, and B's exchange then returns A's handler, so B retries by combining
                    // onto it and neither subscription is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, previous);
                }
                while (current != previous);
            }
            [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove {
                PropertyChangedEventHandler combined, current, previous;
                current = propertyChanged;
                do {
                    previous = current;
                    // Delegate.Remove returns null when the last handler goes and returns the list
                    // unchanged when value was never subscribed. Either result is published
                    // through the same exchange loop used by add.
                    combined = (PropertyChangedEventHandler) System.Delegate.Remove (previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, combined, previous);
                }
                while (current != previous);
            }
        }
        /// <summary>
        /// Raises PropertyChanged with the given name. CallerMemberName supplies the name only when
        /// a caller omits the argument, which the setters here never do.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged ([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Reading the field once into a local means a handler removed by another thread after
            // the null check cannot turn the call into a null invocation.
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null) {
                // Handlers run synchronously on the thread that called the setter, after the new
                // value is already stored.
                handler (this, new PropertyChangedEventArgs (propertyName));
            }
        }
        [System.Runtime.CompilerServices.MethodImpl (System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public object Clone ()
        {
            // A read-only instance cannot change through its setters, so the same object is
            // returned instead of a copy. Callers must not expect Clone to always give a distinct
            // reference.
            if (IsReadOnly) {
                return this;
            }
            // A writable instance goes through the copy constructor, which also copies IsReadOnly
            // (false on this path), so the clone is writable too and shares the
            // controllerProperties reference.
            return new CanControllerCapabilities (this);
        }
    }
}
