namespace Belrilor.Can.Dialogs {
    using Belrilor.Can;
    using Belrilor.Can.Contract;
    using Belrilor.Can.Controls;
    using Belrilor.Can.Localization;
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    ///    Provides a modal CAN settings dialog box.
    /// </summary>
    public partial class CanSettingsForm : Form {

        /// <summary>
        ///    Constructs a new instance of the CanSettingsForm class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanSettingsForm(){
            // The Enable* setters below write straight to the designer's controls, so the controls
            // must exist before any of them runs.
            this.InitializeComponent();
            //
            // Init chanel with default settings
            //
            this.EnableBitrate = true;
            // AllowConcurrentFrameFormat is set before the frame check boxes are enabled. Its
            // setter only clears a box when both are already checked, so at this point it changes
            // nothing.
            this.AllowConcurrentFrameFormat = true;
            this.EnableStandardFrameFormat = true;
            this.EnableExtendedFrameFormat = true;
            this.EnableLowSpeed = true;
            // Setting this false also disables the coupling group box unless low speed stays
            // enabled.
            this.EnableListenOnly = false;
            this.EnableBusOffRecovery = false;
            // The bus-off limits are TimeSpans, but the up-down control works in whole
            // milliseconds. UpdateFormData converts them through TotalMilliseconds.
            this.BusOffRecoveryTimeoutMin = TimeSpan.FromMilliseconds(1);
            this.BusOffRecoveryTimeoutMax = TimeSpan.FromSeconds(10);
            this.BusOffRecoveryTimeoutIncrement = TimeSpan.FromMilliseconds(1);
            // Bitrate detection stays off unless the caller enables it before the form loads,
            // because UpdateFormData copies the flag into the bitrate control.
            this.AllowBitrateDetection = false;
            this.BitrateDetectionTimeoutMin = TimeSpan.FromMilliseconds(1);
            this.BitrateDetectionTimeoutMax = TimeSpan.FromSeconds(10);
            this.BitrateDetectionTimeoutIncrement = TimeSpan.FromMilliseconds(1);
            //
            // Init chanel default settings
            //
            this.mSettings.Bitrate = CanBitrate.Cia500KBit;
            this.mSettings.OperationMode = CanOperationModes.Standard;
        }

        /// <summary>
        ///    Called when the form gets loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormLoad(object sender, EventArgs e) {
            // Kept so that Cancel can give back the settings as they were handed in.
            this.mSettingsOnLoad = this.mSettings;
            // This fills the controls from mSettings. Assigning Settings runs the same fill, so a
            // dialog whose settings are set before Show is filled twice.
            this.UpdateFormData();
        }

        /// <summary>
        ///    Called when the selected bitrate of the bitrate control has changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBitrateSelectedChanged(object sender, EventArgs e) {
            //
            // Update form data
            //
            this.ApplySettings();
        }

        /// <summary>
        ///    Called when the auto detect timeout of the bitrate control has changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAutoDetectChanged(object sender, EventArgs e) {
            //
            // Update form data
            //
            this.ApplySettings();
        }

        /// <summary>
        ///    Called when the "Low speed" or "Listen only" check box has changed its state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCheckBoxLowSpeedCheckedChanged(object sender, EventArgs e) {
            //
            // Update bitrate control
            //
            this.mBitrateCtrl.OnlyLowSpeed = this.mCheckBoxLowSpeed.Checked;
            //
            // Update form data
            //
            this.ApplySettings();
        }

        /// <summary>
        ///    Called when the "Bus off recovery" check box has changed its state.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCheckBoxBusOffRecoveryCheckedChanged(object sender, EventArgs e) {
            //
            // Update tool controls
            //
            this.UpdateBusRecoveryStatus();
            //
            // Update form data
            //
            this.ApplySettings();
        }

        /// <summary>
        ///    Updates the bus recovery status.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateBusRecoveryStatus() {
            bool enable;

            // The timeout is editable only when recovery is both requested and supported. A
            // checked box inside a disabled group still leaves the label and up-down disabled.
            enable = this.mCheckBoxBusOffRecovery.Checked && this.mCheckBoxBusOffRecovery.Enabled;

            this.mLabelBusOffTimeout.Enabled = enable;
            this.mUpDownBusOffTimeout.Enabled = enable;
        }

        /// <summary>
        ///    Updates the UI.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateFormData() {
            // bitrate may come back as the default value from Array.Find if no entry matches. The
            // entry added just before normally rules that out.
            CanBitrate bitrate;
            string tooltip;

            //
            // Disconnect the event handlers while the controls get initialized
            //
            this.mBitrateCtrl.SelectedChanged -= new EventHandler(this.OnBitrateSelectedChanged);
            // These handlers call ApplySettings. Left connected, each programmatic Checked or
            // selection change below would write half-initialised control state back into
            // mSettings before the rest is loaded.
            this.mBitrateCtrl.AutoDetectTimeoutChanged -= new EventHandler(this.OnAutoDetectChanged);
            this.mCheckBoxStandardFrame.CheckedChanged -= new EventHandler(this.OnCheckedChanged);
            this.mCheckBoxExtendedFrame.CheckedChanged -= new EventHandler(this.OnCheckedChanged);
            this.mCheckBoxLowSpeed.CheckedChanged -= new EventHandler(this.OnCheckBoxLowSpeedCheckedChanged);
            //
            // Show the bus name as title
            //
            this.Text = this.BusName;
            //
            // Initialize the control states
            //
            this.mCheckBoxStandardFrame.Checked = ((this.mSettings.OperationMode & CanOperationModes.Standard) == CanOperationModes.Standard);
            // Each check box reflects one flag bit of OperationMode, tested by masking.
            this.mCheckBoxExtendedFrame.Checked = ((this.mSettings.OperationMode & CanOperationModes.Extended) == CanOperationModes.Extended); 
            this.mCheckBoxLowSpeed.Checked = ((this.mSettings.OperationMode & CanOperationModes.LowSpeed) == CanOperationModes.LowSpeed);
            this.mCheckBoxListenOnly.Checked = ((this.mSettings.OperationMode & CanOperationModes.ListenOnly) == CanOperationModes.ListenOnly);
            // At least one frame format must be selected. Standard is preferred, and a format is
            // chosen only if its box is enabled. If neither is enabled, both boxes stay unchecked.
            if (!this.mCheckBoxStandardFrame.Checked && !this.mCheckBoxExtendedFrame.Checked) {
                if (this.EnableStandardFrameFormat) {
                    this.mCheckBoxStandardFrame.Checked = true;
                }
                else if (this.EnableExtendedFrameFormat) {
                    this.mCheckBoxExtendedFrame.Checked = true;
                }
            }
            //
            // Update bitrates
            //
            this.mBitrateCtrl.OnlyLowSpeed = this.mCheckBoxLowSpeed.Checked;
            //
            // Update auto detect
            //
            this.mBitrateCtrl.AutoDetectEnabled = this.AllowBitrateDetection;
            // The bounds go to the bitrate control before its timeout value is assigned further
            // down, so that value is checked against the new limits.
            this.mBitrateCtrl.AutoDetectTimeoutMin = this.BitrateDetectionTimeoutMin;
            this.mBitrateCtrl.AutoDetectTimeoutMax = this.BitrateDetectionTimeoutMax;
            this.mBitrateCtrl.AutoDetectTimeoutIncrement = this.BitrateDetectionTimeoutIncrement;
            // An out-of-range stored detection timeout is reset to the minimum. For example, 0
            // with a 1 ms minimum becomes 1 ms.
            if (this.BitrateDetectionTimeoutMin > this.mSettings.BitrateDetectTimeout || this.BitrateDetectionTimeoutMax < this.mSettings.BitrateDetectTimeout) {
                this.mSettings.BitrateDetectTimeout = this.BitrateDetectionTimeoutMin;
            }
            //
            // Add a user defined bitrate with the current values, when the current
            // bitrate has not been found within the array.
            //
            this.mBitrateCtrl.ClearBitrates();
            // Entries match on Btr0 and Btr1 only, and names are ignored. A stored bitrate that is
            // not in the list is added under the user-defined name, so the Find below can select
            // it.
            if (!Array.Exists<CanBitrate>(this.mBitrateCtrl.Bitrates, delegate(CanBitrate e) {
                return e.Btr0 == this.mSettings.Bitrate.Btr0 && e.Btr1 == this.mSettings.Bitrate.Btr1;
            })) {
                // The user-defined entry keeps the stored register values, so the bitrate survives
                // being shown and applied again unchanged.
                this.mBitrateCtrl.AddBitrate(new CanBitrate(this.mSettings.Bitrate.Btr0, this.mSettings.Bitrate.Btr1, CanSettingForm_user.BitrateName_UserDefined));
            }
            else if (this.AllowUserDefinedBitrate) {
                //
                // Add a user defined entry
                //
                this.mBitrateCtrl.AddBitrate(new CanBitrate(0xFF, 0xFF, CanSettingForm_user.BitrateName_UserDefined));
            }
            //
            // Select bitrate
            //
            bitrate = Array.Find<CanBitrate>(this.mBitrateCtrl.Bitrates, delegate(CanBitrate e) {
                return e.Btr0 == this.mSettings.Bitrate.Btr0 && e.Btr1 == this.mSettings.Bitrate.Btr1;
            });
            // Selecting the bitrate raises SelectedChanged only after reconnection, which happens
            // later. Here the handler is still detached.
            this.mBitrateCtrl.SelectedBitrate = bitrate;
            this.mBitrateCtrl.EditBtrValueEnabled = this.AllowUserDefinedBitrate;
            this.mBitrateCtrl.AutoDetectTimeout = this.mSettings.BitrateDetectTimeout;
            //
            // Update bus off recover timeout
            //
            this.mUpDownBusOffTimeout.Minimum = ((decimal)this.BusOffRecoveryTimeoutMin.TotalMilliseconds);
            this.mUpDownBusOffTimeout.Maximum = ((decimal)this.BusOffRecoveryTimeoutMax.TotalMilliseconds);
            this.mUpDownBusOffTimeout.Increment = ((decimal)this.BusOffRecoveryTimeoutIncrement.TotalMilliseconds);
            // An out-of-range stored bus-off timeout is reset to the minimum before it is shown.
            if (this.BusOffRecoveryTimeoutMin > this.mSettings.BusOffRecoveryTimeout || this.BusOffRecoveryTimeoutMax < this.mSettings.BusOffRecoveryTimeout) {
                this.mSettings.BusOffRecoveryTimeout = this.BusOffRecoveryTimeoutMin;
            }
            // The NumericUpDown.Value setter throws when the value lies outside Minimum..Maximum.
            // In that case the control falls back to its Minimum.
            try {
                this.mUpDownBusOffTimeout.Value = ((decimal)this.mSettings.BusOffRecoveryTimeout.TotalMilliseconds);
            }
            catch(Exception) {
                this.mUpDownBusOffTimeout.Value = this.mUpDownBusOffTimeout.Minimum;
            }
            // This box is not detached above, so changing it here runs its handler. That handler
            // refreshes the timeout controls and calls ApplySettings.
            this.mCheckBoxBusOffRecovery.Checked = ((this.mSettings.OperationMode & CanOperationModes.BusOffRecovery) == CanOperationModes.BusOffRecovery);
            //
            // Replace tooltip "\t" with real TAB's
            //
            tooltip = string.Format(CanSettingForm_user.UpDown_BusOffTimeout_ToolTip, this.BusOffRecoveryTimeoutMin, this.BusOffRecoveryTimeoutMax, this.BusOffRecoveryTimeoutIncrement);
            // The localized tooltip holds the two-character sequences backslash-t and backslash-n
            // as literal text. They are turned into real tab and line-feed characters here.
            tooltip = tooltip.Replace("\\t", "\t");
            // Replace tooltip "\n" with real LF's
            tooltip = tooltip.Replace("\\n", "\n");
            this.mSettingsTooltip.SetToolTip(this.mUpDownBusOffTimeout, tooltip);
            //
            // Update tool controls
            //
            this.UpdateBusRecoveryStatus();
            //
            // Reconnect the event handlers
            //
            this.mBitrateCtrl.SelectedChanged += new EventHandler(this.OnBitrateSelectedChanged);
            // These handlers are reattached only after every control holds its final value, so the
            // first user edit is the first thing that calls ApplySettings.
            this.mBitrateCtrl.AutoDetectTimeoutChanged += new EventHandler(this.OnAutoDetectChanged);
            this.mCheckBoxStandardFrame.CheckedChanged += new EventHandler(this.OnCheckedChanged);
            this.mCheckBoxExtendedFrame.CheckedChanged += new EventHandler(this.OnCheckedChanged);
            this.mCheckBoxLowSpeed.CheckedChanged += new EventHandler(this.OnCheckBoxLowSpeedCheckedChanged);
        }

        /// <summary>
        ///    Applies the UI data to the current settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySettings() {
            long ticks;
            long multi;

            //
            // Update options
            //
            this.mSettings.OperationMode = (this.mCheckBoxStandardFrame.Checked ? CanOperationModes.Standard : CanOperationModes.None) | (this.mCheckBoxExtendedFrame.Checked ? CanOperationModes.Extended : CanOperationModes.None) | (this.mCheckBoxLowSpeed.Checked ? CanOperationModes.LowSpeed : CanOperationModes.None) | (this.mCheckBoxListenOnly.Checked ? CanOperationModes.ListenOnly : CanOperationModes.None) | (this.mCheckBoxBusOffRecovery.Checked ? CanOperationModes.BusOffRecovery : CanOperationModes.None);
            //
            // Apply settings
            //
            this.mSettings.Bitrate = this.mBitrateCtrl.SelectedBitrate;
            this.mSettings.BitrateDetectTimeout = this.mBitrateCtrl.AutoDetectTimeout;
            // A zero or negative increment would divide by zero below. In that case the stored
            // bus-off timeout is left unchanged.
            if (TimeSpan.Zero < this.BusOffRecoveryTimeoutIncrement) {
                //
                // Calculate the step size
                //
                ticks = ((long)(this.mUpDownBusOffTimeout.Value * (decimal)10000));
                ticks -= this.BusOffRecoveryTimeoutMin.Ticks;
                multi = (ticks / this.BusOffRecoveryTimeoutIncrement.Ticks);
                ticks = this.BusOffRecoveryTimeoutMin.Ticks + multi * this.BusOffRecoveryTimeoutIncrement.Ticks;
                // The snapped value is capped at the maximum in case Max is not a whole number of
                // increments above Min.
                this.mSettings.BusOffRecoveryTimeout = new TimeSpan(Math.Min(ticks, this.BusOffRecoveryTimeoutMax.Ticks));
            }
        }

        /// <summary>
        ///    Called when the "OK" or "Cancel" button has been pressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnButtonCancelClick(object sender, EventArgs e) {
            // OK and Cancel both route here. Closing raises FormClosed, which applies the control
            // state to mSettings on OK and restores the loaded settings otherwise.
            this.Close();
        }

        /// <summary>
        ///    Called when a frame format check box has changed its state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCheckedChanged(object sender, EventArgs e) {
            //
            // At least one frame format needs to be selected
            //
            if (!this.mCheckBoxStandardFrame.Checked && !this.mCheckBoxExtendedFrame.Checked) {
                // The box the user just cleared stays cleared and the other format is switched on.
                // Setting Checked re-enters this handler, and the second pass finds a valid state
                // and only applies the settings.
                if (this.mCheckBoxStandardFrame == sender as CheckBox) {
                    this.mCheckBoxExtendedFrame.Checked = true;
                }
                else {
                    this.mCheckBoxStandardFrame.Checked = true;
                }
            }
            //
            // Both frame formats only when concurrent frame formats are allowed
            //
            if (this.mCheckBoxStandardFrame.Checked && this.mCheckBoxExtendedFrame.Checked && !this.AllowConcurrentFrameFormat) {
                // Without concurrent formats, the box the user just checked wins and the other one
                // is cleared.
                if (this.mCheckBoxStandardFrame == sender as CheckBox) {
                    this.mCheckBoxExtendedFrame.Checked = false;
                }
                else {
                    this.mCheckBoxStandardFrame.Checked = false;
                }
            }
            //
            // Update form data
            //
            this.ApplySettings();
        }

        /// <summary>
        ///    Called when this form gets closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormClosed(object sender, FormClosedEventArgs e) {
            //
            // Update form data; the controls apply their changes while the dialog is open, so
            // Cancel puts the loaded settings back
            //
            if (this.DialogResult == DialogResult.OK) {
                this.ApplySettings();
            }
            else {
                this.mSettings = this.mSettingsOnLoad;
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports standard frames.
        /// </summary>        
        public bool EnableStandardFrameFormat {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // The supported flag is stored as the check box's Enabled state, not in a separate
                // field.
                return this.mCheckBoxStandardFrame.Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mCheckBoxStandardFrame.Enabled = value;
                // The whole frame-format group is disabled only when neither format is supported.
                this.mGroupBoxFrameFormat.Enabled = (this.EnableStandardFrameFormat || this.EnableExtendedFrameFormat);
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports extended frames.
        /// </summary>        
        public bool EnableExtendedFrameFormat {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mCheckBoxExtendedFrame.Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mCheckBoxExtendedFrame.Enabled = value;
                this.mGroupBoxFrameFormat.Enabled = (this.EnableStandardFrameFormat || this.EnableExtendedFrameFormat);
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports low speed mode.
        /// </summary>        
        public bool EnableLowSpeed {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mCheckBoxLowSpeed.Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mCheckBoxLowSpeed.Enabled = value;
                // The coupling group stays enabled while either low speed or listen only is
                // supported.
                this.mGroupBoxBusCoupling.Enabled = (this.EnableLowSpeed || this.EnableListenOnly);
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports listen only mode.
        /// </summary>        
        public bool EnableListenOnly {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mCheckBoxListenOnly.Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mCheckBoxListenOnly.Enabled = value;
                this.mGroupBoxBusCoupling.Enabled = (this.EnableLowSpeed || this.EnableListenOnly);
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports bus off recovery.
        /// </summary>        
        public bool EnableBusOffRecovery {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mCheckBoxBusOffRecovery.Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mCheckBoxBusOffRecovery.Enabled = value;
                // The group box and the check box are switched together. UpdateBusRecoveryStatus
                // then re-evaluates the timeout controls against the new Enabled state.
                this.mGroupBoxBusOffRecovery.Enabled = value;
                this.UpdateBusRecoveryStatus();
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether selecting a bitrate is supported.
        /// </summary>        
        public bool EnableBitrate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBitrateCtrl.Enabled;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBitrateCtrl.Enabled = value;
                this.mGroupBoxBitrate.Enabled = value;
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports the configuration
        ///    of standard and extended frames concurrently.
        /// </summary>        
        public bool AllowConcurrentFrameFormat {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mAllowConcurrentFrameFormat;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mAllowConcurrentFrameFormat = value;
                // When concurrency is turned off with both formats checked, standard is kept if
                // standard is supported. Otherwise extended is kept. Clearing a box fires
                // OnCheckedChanged, which applies the settings.
                if (!value && this.mCheckBoxStandardFrame.Checked && this.mCheckBoxExtendedFrame.Checked) {
                    if (this.EnableStandardFrameFormat) {
                        this.mCheckBoxExtendedFrame.Checked = false;
                    }
                    else {
                        this.mCheckBoxStandardFrame.Checked = false;
                    }
                }
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation support the selection/
        ///    definition of a custom bitrate.
        /// </summary>        
        public bool AllowUserDefinedBitrate {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mAllowUserDefinedBitrate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mAllowUserDefinedBitrate = value;
            }
        }

        /// <summary>
        ///    Returns a value to indicate whether the connection implementation supports bitrate detection.
        /// </summary>        
        public bool AllowBitrateDetection {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mAllowBitrateDetection;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mAllowBitrateDetection = value;
            }
        }

        /// <summary>
        ///    Gets or sets the minimal auto detect timeout.
        /// </summary>
        public TimeSpan BitrateDetectionTimeoutMin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBitrateDetectionTimeoutMin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBitrateDetectionTimeoutMin = value;
            }
        }

        /// <summary>
        ///    Gets or sets the maximum auto detect timeout.
        /// </summary>
        public TimeSpan BitrateDetectionTimeoutMax {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBitrateDetectionTimeoutMax;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBitrateDetectionTimeoutMax = value;
            }
        }

        /// <summary>
        ///    Gets or sets the auto detect timeout step size.
        /// </summary>
        public TimeSpan BitrateDetectionTimeoutIncrement {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBitrateDetectionTimeoutIncrement;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBitrateDetectionTimeoutIncrement = value;
            }
        }

        /// <summary>
        ///    Gets or sets the minimal bus-off recovery timeout.
        /// </summary>
        public TimeSpan BusOffRecoveryTimeoutMin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBusOffRecoveryTimeoutMin;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBusOffRecoveryTimeoutMin = value;
            }
        }

        /// <summary>
        ///    Gets or sets the maximum bus-off recovery timeout.
        /// </summary>
        public TimeSpan BusOffRecoveryTimeoutMax {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBusOffRecoveryTimeoutMax;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBusOffRecoveryTimeoutMax = value;
            }
        }

        /// <summary>
        ///    Gets or sets the bus-off recovery timeout step size.
        /// </summary>
        public TimeSpan BusOffRecoveryTimeoutIncrement {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return this.mBusOffRecoveryTimeoutIncrement;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBusOffRecoveryTimeoutIncrement = value;
            }
        }

        /// <summary>
        ///    Gets or sets a value to indicate whether the concurrent frame format should be allowed.
        /// </summary>
        private bool mAllowConcurrentFrameFormat;
        /// <summary>
        ///    Gets or sets a value to indicate whether user defined bitrates are allowed.
        /// </summary>
        private bool mAllowUserDefinedBitrate;
        /// <summary>
        ///    Defines whether bitrate detection is allowed/supported.
        /// </summary>
        private bool mAllowBitrateDetection;
        /// <summary>
        ///    Minimal bitrate detection timeout.
        /// </summary>
        private TimeSpan mBitrateDetectionTimeoutMin;
        /// <summary>
        ///    Maximal bitrate detection timeout.
        /// </summary>
        private TimeSpan mBitrateDetectionTimeoutMax;
        /// <summary>
        ///    Bitrate detection timeout step.
        /// </summary>
        private TimeSpan mBitrateDetectionTimeoutIncrement;
        /// <summary>
        ///    Minimal bus off recovery timeout.
        /// </summary>
        private TimeSpan mBusOffRecoveryTimeoutMin;
        /// <summary>
        ///    Maximal bus off recovery  timeout.
        /// </summary>
        private TimeSpan mBusOffRecoveryTimeoutMax;
        /// <summary>
        ///    Bus off recovery detection timeout step.
        /// </summary>
        private TimeSpan mBusOffRecoveryTimeoutIncrement;
        /// <summary>
        ///    The settings as they were when the form was loaded.
        /// </summary>
        private CanSettings mSettingsOnLoad;

    }
}
