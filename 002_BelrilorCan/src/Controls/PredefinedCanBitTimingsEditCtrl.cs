namespace Belrilor.Can.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using Belrilor.Can.Contract;

    /// <summary>
    /// Edits can timings in a predefined way
    /// </summary>
    public partial class PredefinedCanBitTimingsEditCtrl : UserControl
    {
        /// <summary>
        /// Read Focus of control
        /// </summary>
        private readonly Predicate<Control> mControlFocused;

        /// <summary>
        /// Possible standard timings
        /// </summary>
        private IList<ICanBitTimingGeneric> mStandardTimings;

        /// <summary>
        /// Possible fast timings
        /// </summary>
        private IList<ICanBitTimingGeneric> mFastTimings;

        /// <summary>
        /// Gets or sets the control's text.
        /// </summary>
        /// <value>The text.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public override string Text
        {
            get
            {
                // The text is shown as the timings group box caption rather than by the control
                // itself, so the designer setting appears there.
                return mGroupBoxTimings.Text;
            }

            set
            {
                mGroupBoxTimings.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets possible standard timings.
        /// </summary>
        /// <value>The standard timings.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<ICanBitTimingGeneric> StandardTimings
        {
            get
            {
                return mStandardTimings;
            }

            set
            {
                // A null value becomes an empty list, so after any assignment the getter never
                // returns null. Before the first assignment it returns null.
                mStandardTimings = value ?? new List<ICanBitTimingGeneric>(0);
                this.mEditCtrlStandardTiming.Timings = mStandardTimings;
            }
        }

        /// <summary>
        /// Gets or sets possible fast timings.
        /// </summary>
        /// <value>The fast timings.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList<ICanBitTimingGeneric> FastTimings
        {
            get
            {
                return mFastTimings;
            }

            set
            {
                // A null value becomes an empty list, so after any assignment the getter never
                // returns null. Before the first assignment it returns null.
                mFastTimings = value ?? new List<ICanBitTimingGeneric>(0);
                this.mEditCtrlFastTiming.Timings = mFastTimings;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCanBitTimingsEditCtrl"/> class.
        /// </summary>
        public PredefinedCanBitTimingsEditCtrl()
            : this(null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PredefinedCanBitTimingsEditCtrl"/> class.
        /// </summary>
        /// <param name="controlFocused">Control Focused predicate</param>
        public PredefinedCanBitTimingsEditCtrl(Predicate<Control> controlFocused = null)
        {
            // A null predicate falls back to the shared focus helper.
            mControlFocused = controlFocused ?? ControlFocusedHelper.ControlFocused;

            InitializeComponent();

            // Runs after InitializeComponent, because the edit controls exist only once it has
            // created them.
            this.mEditCtrlStandardTiming.Template = (ICanBitTimingGeneric)PredefinedCanBitTimings.Instance.Cia500KBit;
            this.mEditCtrlFastTiming.Template = (ICanBitTimingGeneric)PredefinedCanBitTimings.Instance.CiaFd5000KBit;

            // FD is enabled in the validated settings, so the rules for the data phase run too.
            var settings = new CanFdSettings();
            settings.Timing.FlexibleDataRateEnabled = true;

            this.mEditCtrlStandardTiming.PropertyChanged += this.OnIndividualControlPropertyChanged;
            this.mEditCtrlFastTiming.PropertyChanged += this.OnIndividualControlPropertyChanged;

            // Settings must be assigned before UpdateCanFdSettingsFromControls runs, because that
            // method writes into mValidationResultsCtrl.Settings, which the designer leaves null.
            this.mValidationResultsCtrl.Settings = settings;

            // Nothing is selected yet, so this fills the settings with the fallback timings and
            // the hints show a complete configuration from the start.
            this.UpdateCanFdSettingsFromControls();

            // Empty lists replace the designer's null Timings. The handlers are already attached,
            // so any SelectedTiming change raised here goes straight into the settings.
            this.mEditCtrlFastTiming.Timings = new List<ICanBitTimingGeneric>();
            this.mEditCtrlStandardTiming.Timings = new List<ICanBitTimingGeneric>();
        }

        /// <summary>
        /// Updates the can fd settings from controls.
        /// </summary>
        private void UpdateCanFdSettingsFromControls()
        {
            var settings = this.mValidationResultsCtrl.Settings;
            // The selection must implement ICanBitTiming or this cast throws. A null selection
            // passes through and is replaced by the defaults below.
            var standardTiming = (ICanBitTiming)this.mEditCtrlStandardTiming.SelectedTiming;
            var fastTiming = (ICanBitTiming)this.mEditCtrlFastTiming.SelectedTiming;

            // With no selection, standard-rate validation falls back to the predefined 500 kBit
            // timing.
            settings.Timing.StandardTiming = standardTiming ?? PredefinedCanBitTimings.Instance.Cia500KBit;
            settings.Timing.FastTiming = fastTiming ?? PredefinedCanBitTimings.Instance.CiaFd5000KBit;
        }

        /// <summary>
        /// Raises the change validation event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnIndividualControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propertyName = e.PropertyName;
            // Only a changed selection alters the combined settings. Every other property
            // notification is ignored.
            if (propertyName != "SelectedTiming")
            {
                return;
            }

            this.UpdateCanFdSettingsFromControls();
        }

        /// <summary>
        /// Releases unmanaged resources and performs other cleanup operations before the
        /// <see cref="T:System.ComponentModel.Component"/> is reclaimed by garbage collection.
        /// </summary>
        /// <param name="disposing">True if disposing else false</param>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit dispose, not during finalization.
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
    }
}
