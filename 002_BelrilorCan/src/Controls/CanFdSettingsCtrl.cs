using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Belrilor.Can.Controls
{
	/// <summary>
	/// This control allows to configure the settings of a CAN-FD controller. 
	/// </summary>
	public partial class CanFdSettingsCtrl : UserControl
	{
		#region Members

		private readonly Predicate<Control> _controlFocused;
		private int _maxAutobaudTimings;
		private CanBitTimingViewMode _viewMode;
		private Belrilor.Can.Contract.Controllers.ICanControllerCapabilities _controllerCapabilities;
		private bool _lowSpeedReadOnly;
		private bool _listenOnlyReadOnly;
		private bool _errorFrameDetectionReadOnly;
		private bool _busOffRecoveryReadOnly;
		private bool _flexibleDataRateSwitchReadOnly;
		private ICanFdSettings _settings;

		#endregion

		#region Construction

		/// <summary>
		/// Constructor.
		/// </summary>
		public CanFdSettingsCtrl()
			: this(null)
		{
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="controlFocused">
		/// A predicate that decides whether a control has the focus; used to tell user input from programmatic changes. 
		/// If null, <see cref="ControlFocusedHelper.ControlFocused"/> is used.
		/// </param>
		public CanFdSettingsCtrl(Predicate<Control> controlFocused = null)
		{
			_controlFocused = controlFocused ?? ControlFocusedHelper.ControlFocused;

			this.InitializeComponent();

			var settings = new CanFdSettings();
			// In the designer, sample raw timings with the fast data rate enabled are added so the
			// timing section has something to show.
			if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
			{
				var customStandardTiming = new CanBitTimingRaw(Controllers.IfiCan.Instance, false, 2, 63, 16, 16, 0, false);
				this.CustomStandardTimings.Add(customStandardTiming);
				var customFastTiming = new CanBitTimingRaw(Controllers.IfiCan.Instance, true, 2, 63, 16, 16, 0x80, false);
				this.CustomFastTimings.Add(customFastTiming);
				settings.Timing.FlexibleDataRateEnabled = true;
				settings.Timing.StandardTiming = customStandardTiming;
				settings.Timing.FastTiming = customFastTiming;
			}
			_settings = settings;
			// Handlers are attached before UpdateGui, so capability-driven changes to the default
			// settings flow through the normal property-changed path.
			this.Settings_Changed(_settings, true);
			_controllerCapabilities = new CanControllerCapabilities();
			this.ControllerCapabilities_Changed(_controllerCapabilities, true);
			
			this.UpdateGui();
		}
		
		#endregion
		#region Properties

		/// <summary>
		/// Gets/Sets the maximum number of bit timings to be used when autodetecting the bus parameters. 
		/// </summary>
		public int MaxAutobaudTimings
		{
			get
			{
				return _maxAutobaudTimings;
			}
			set
			{
				_maxAutobaudTimings = value;
				mBitTimingCtrl.MaxAutobaudTimings = _maxAutobaudTimings;
			}
		}
		
		/// <summary>
		/// Gets/Sets the view mode of the control which is used to display the bit timing, such as bitrate or TQ as timing unit.
		/// </summary>
		public CanBitTimingViewMode ViewMode
		{
			get
			{
				return _viewMode;
			}
			set
			{
				_viewMode = value;
				mBitTimingCtrl.ViewMode = _viewMode;
			}
		}
		
		/// <summary>
		/// Gets/Sets the capabilities of the CAN-FD controller. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Belrilor.Can.Contract.Controllers.ICanControllerCapabilities ControllerCapabilities
		{
			get
			{
				return _controllerCapabilities;
			}
			set
			{
				ParamAssert.ParameterNotNull("ControllerCapabilities", value);
				if (_controllerCapabilities != value)
				{
					// Detach from the old capabilities before replacing them and attach to the new
					// ones after UpdateGui. This keeps the UpdateGui pass from raising handlers on
					// either object.
					this.ControllerCapabilities_Changed(this.ControllerCapabilities, false);
					_controllerCapabilities = value;
					this.UpdateGui();
					this.ControllerCapabilities_Changed(this.ControllerCapabilities, true);
				}
				// Always forwarded, even when the same instance is set again, so the bit timing
				// control is kept in step.
				mBitTimingCtrl.ControllerCapabilities = _controllerCapabilities;
			}
		}

		/// <summary>
		/// Gets/Sets whether the bit timing configuration is visible. 
		/// </summary>
		[Bindable(true), DefaultValue(true), RefreshProperties(RefreshProperties.All)]
		public bool BitTimingVisible
		{
			get
			{
				return mGroupBoxTiming.Visible;
			}
			set
			{
				mGroupBoxTiming.Visible = value;
			}
		}
		
		/// <summary>
		/// Gets/Sets whether the checkbox for the standard frame format is read-only.
		/// </summary>
		public bool StandardFrameFormatReadOnly
		{
			get
			{
				return !mCheckBoxStdFormat.Enabled;
			}
			set
			{
				mCheckBoxStdFormat.Enabled = !value;
			}
		}

		/// <summary>
		/// Gets/Sets whether the checkbox for the extended frame format is read-only. 
		/// </summary>
		public bool ExtendedFrameFormatReadOnly
		{
			get
			{
				return !mCheckBoxExtFormat.Enabled;
			}
			set
			{
				mCheckBoxExtFormat.Enabled = !value;
			}
		}

		/// <summary>
		/// Gets/Sets whether the checkbox for low speed operation is read-only. 
		/// </summary>
		public bool LowSpeedReadOnly
		{
			get
			{
				// The getter reports the checkbox state, which also depends on capabilities. It
				// can read true even after false was set.
				return !mCheckBoxLowSpeed.Enabled;
			}
			set
			{
				_lowSpeedReadOnly = value;
				this.UpdateGui_BusCoupling();
			}
		}

		/// <summary>
		/// Gets/Sets whether the checkbox for listen only operation is read-only.
		/// </summary>
		public bool ListenOnlyReadOnly
		{
			get
			{
				return !mCheckBoxListenOnly.Enabled;
			}
			set
			{
				_listenOnlyReadOnly = value;
				this.UpdateGui_BusCoupling();
			}
		}

		/// <summary>
		/// Gets/Sets whether the checkbox for error frames detection is read-only.
		/// </summary>
		public bool ErrorFrameDetectionReadOnly
		{
			get
			{
				return !mCheckBoxErrorFrameDetection.Enabled;
			}
			set
			{
				_errorFrameDetectionReadOnly = value;
				this.UpdateGui_BusCoupling();
			}
		}
		
		/// <summary>
		/// Gets/Sets whether the controls for bus off recovery is read-only. 
		/// </summary>
		public bool BusOffRecoveryReadOnly
		{
			get
			{
				return !mGroupBoxBusOff.Enabled;
			}
			set
			{
				_busOffRecoveryReadOnly = value;
				this.CheckCapabilities_BusOffRecoverySupported();
			}
		}

		/// <summary>
		/// Gets/Sets whether the checkbox for baud rate switching is read-only. 
		/// </summary>
		public bool FlexibleDataRateSwitchReadOnly
		{
			get
			{
				return mBitTimingCtrl.FlexibleDataRateSwitchReadOnly;
			}
			set
			{
				_flexibleDataRateSwitchReadOnly = value;
				// A set true by the caller never overrides a controller without fast data rate
				// support. Either condition alone makes the switch read-only.
				mBitTimingCtrl.FlexibleDataRateSwitchReadOnly = value || (!this.ControllerCapabilities.FlexibleDataRateSupported);
			}
		}

		/// <summary>
		/// Gets/Sets the configuration of the controller. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ICanFdSettings Settings
		{
			get
			{
				return _settings;
			}
			set
			{
				ParamAssert.ParameterNotNull("Settings", value);
				if (_settings != value)
				{
					// Same detach, update, attach order as for ControllerCapabilities. The
					// validation control is pointed at the new settings only after the GUI has
					// adjusted them.
					this.Settings_Changed(this.Settings, false);
					_settings = value;
					this.UpdateGui();
					this.Settings_Changed(this.Settings, true);
				}
				// The bit timing control receives a clone, so its validation copy does not share
				// state with the edited settings.
				mBitTimingCtrl.ValidationSettings = (ICanFdSettings) this.Settings.Clone();
			}
		}

		/// <summary>
		/// Returns all the bit timings defined by the user for standard bus operation. This list is empty if the user has 
		/// not added anything.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<ICanBitTiming> CustomStandardTimings
		{
			get
			{
				return mBitTimingCtrl.CustomStandardTimings;
			}
		}

		/// <summary>
		/// Returns all the bit timings defined by the user for fast data bus operation. This list is empty if the user has 
		/// not added anything.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<ICanBitTiming> CustomFastTimings
		{
			get
			{
				return mBitTimingCtrl.CustomFastTimings;
			}
		}
		
		#endregion

		#region Methods

		/// <summary>
		/// Raises the System.Windows.Forms.Control.Resize event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected override void OnResize(System.EventArgs e)
		{
			// Keeps the inner panel the same size as the control.
			mPanel.Size = this.Size;
			base.OnResize(e);
		}

		/// <summary>
		/// Registers/deregisters the event handler from/to settings.
		/// </summary>
		private void Settings_Changed(ICanFdSettings settings, bool register)
		{
			if (settings != null)
			{
				if (register)
				{
					settings.PropertyChanged += new PropertyChangedEventHandler(this.Settings_PropertyChanged);

					// Copy to bit timing control
					mBitTimingCtrl.AutobaudTimings = settings.AutobaudTimings;
					mValidationResultsCtrl.Settings = settings;
				}
				else
				{
					mValidationResultsCtrl.Settings = null;
					settings.PropertyChanged -= new PropertyChangedEventHandler(this.Settings_PropertyChanged);
				}
			}
		}

		/// <summary>
		/// Registers/deregisters the event handler from/to controller capabilities.
		/// </summary>
		private void ControllerCapabilities_Changed(Belrilor.Can.Contract.Controllers.ICanControllerCapabilities controllerCapabilities, bool register)
		{
			if (controllerCapabilities != null)
			{
				if (register)
				{
					controllerCapabilities.PropertyChanged += new PropertyChangedEventHandler(this.ControllerCapabilities_PropertyChanged);
				}
				else
				{
					controllerCapabilities.PropertyChanged -= new PropertyChangedEventHandler(this.ControllerCapabilities_PropertyChanged);
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if Managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.Settings_Changed(_settings, false);
				this.ControllerCapabilities_Changed(_controllerCapabilities, false);
			}
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		#region Events

		/// <summary>
		/// Called by checkboxes for operation modes to notify about changed check state.
		/// </summary>
		private void CanOperationModes_CheckedChanged(object sender, System.EventArgs e)
		{
			this.CanOperationModes_Changed(sender, CanOperationModes.Standard, this.CanOperationModesStandard_EliminateExclusiveMode);
		}

		/// <summary>
		/// Called by checkboxes for operation modes to notify about changed check state.
		/// </summary>
		private void CanOperationModes_CheckedChanged2(object sender, System.EventArgs e)
		{
			// Extended uses the same exclusive rule as Standard. The rule receives the changed
			// flag so it can keep that one.
			this.CanOperationModes_Changed(sender, CanOperationModes.Extended, this.CanOperationModesStandard_EliminateExclusiveMode);
		}

		/// <summary>
		/// Called by checkboxes for operation modes to notify about changed check state.
		/// </summary>
		private void CanOperationModes_CheckedChanged4(object sender, System.EventArgs e)
		{
			this.CanOperationModes_Changed(sender, CanOperationModes.ErrorFrameDetection);
		}

		/// <summary>
		/// Called by checkboxes for operation modes to notify about changed check state.
		/// </summary>
		private void CanOperationModes_CheckedChanged3(object sender, System.EventArgs e)
		{
			this.CanOperationModes_Changed(sender, CanOperationModes.ListenOnly);
		}

		/// <summary>
		/// Called by checkboxes for operation modes to notify about changed check state.
		/// </summary>
		private void CanOperationModes_CheckedChanged5(object sender, System.EventArgs e)
		{
			this.CanOperationModes_Changed(sender, CanOperationModes.LowSpeed);
		}

		/// <summary>
		/// Called by checkboxes for operation modes to notify about changed check state.
		/// </summary>
		private void CanOperationModes_CheckedChanged6(object sender, System.EventArgs e)
		{
			this.CanOperationModes_Changed(sender, CanOperationModes.BusOffRecovery);
		}
		
		/// <summary>
		/// Called by controls for timeout control to notify about changed values.
		/// </summary>
		private void TimeoutCtrl_TimeoutChanged(object sender, System.EventArgs e)
		{
			var timeoutCtrl = sender as TimeoutCtrl;
			// Only a focused timeout control writes back. Setting Timeout in
			// UpdateGui_BusOffRecovery would otherwise loop back into Settings.
			if ((timeoutCtrl != null) && this._controlFocused(timeoutCtrl))
			{
				this.Settings.BusOffRecoveryTimeout = mTimeoutBusOffCtrl.Timeout;
			}
		}

		/// <summary>
		/// Called by settings object.
		/// </summary>
		private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Other property names are ignored. Unlike the capabilities handler, this one does not
			// throw.
			switch (e.PropertyName)
			{
				case "Timing":
					this.UpdateGui_BitTiming();
					break;
				// An operation mode change can affect low-speed-only timing, frame format,
				// coupling and bus-off flags, so every dependent section is refreshed.
				case "OperationMode":
					this.UpdateGui_BitTiming();
					this.UpdateGui_FrameFormat();
					this.UpdateGui_BusCoupling();
					this.CheckCapabilities_BusOffRecoverySupported();
					break;
				case "BusOffRecoveryTimeout":
					this.UpdateGui_BusOffRecovery();
					break;
			}
		}

		/// <summary>
		/// Called by capabilities object.
		/// </summary>
		private void ControllerCapabilities_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "ControllerProperties":
				case "AutoDetectSupported":
				case "AutoDetectTimeoutMin":
				case "AutoDetectTimeoutMax":
				case "AutoDetectTimeoutGranularity":
				case "FlexibleDataRateSupported":
					this.UpdateGui_BitTiming();
					break;
				case "ConcurrentFrameFormatSupported":
					this.UpdateGui_FrameFormat();
					break;
				case "HighSpeedSupported":
				case "LowSpeedSupported":
				case "ListenOnlySupported":
				case "ErrorFrameDetectionSupported":
					this.UpdateGui_BusCoupling();
					break;
				case "BusOffRecoverySupported":
					this.CheckCapabilities_BusOffRecoverySupported();
					break;
				case "BusOffRecoveryTimeoutMin":
					this.mTimeoutBusOffCtrl.TimeoutMin = this.ControllerCapabilities.BusOffRecoveryTimeoutMin;
					break;
				case "BusOffRecoveryTimeoutMax":
					this.mTimeoutBusOffCtrl.TimeoutMax = this.ControllerCapabilities.BusOffRecoveryTimeoutMax;
					break;
				case "BusOffRecoveryTimeoutGranularity":
					this.mTimeoutBusOffCtrl.TimeoutGranularity = this.ControllerCapabilities.BusOffRecoveryTimeoutGranularity;
					break;
				default:
					// Any capability property not listed here throws. A new property on the
					// capabilities contract needs a case of its own.
					throw new ArgumentException(string.Format("Unknown {0} property '{1}' has changed.", typeof(Belrilor.Can.Contract.Controllers.ICanControllerCapabilities), e.PropertyName));
			}
		}
		
		#endregion
		#region Updating GUI

		/// <summary>
		/// Updates the whole GUI.
		/// </summary>
		private void UpdateGui()
		{
			// Bit timing runs first because it may turn off the fast data rate before the other
			// sections are drawn. Bus-off recovery runs last, after its enabled state has been
			// set.
			this.UpdateGui_BitTiming();
			this.UpdateGui_FrameFormat();
			this.UpdateGui_BusCoupling();
			this.CheckCapabilities_BusOffRecoverySupported();
			this.UpdateGui_BusOffRecovery();
		}

		private void UpdateGui_BusOffRecovery()
		{
			// Reads the group box's enabled state, which CheckCapabilities_BusOffRecoverySupported
			// has just set. That method must run before this one.
			mTimeoutBusOffCtrl.Enabled = (!this.BusOffRecoveryReadOnly);

			// The limits of the capabilities apply from the start, not only when they change.
			this.mTimeoutBusOffCtrl.TimeoutMin = this.ControllerCapabilities.BusOffRecoveryTimeoutMin;
			this.mTimeoutBusOffCtrl.TimeoutMax = this.ControllerCapabilities.BusOffRecoveryTimeoutMax;
			this.mTimeoutBusOffCtrl.TimeoutGranularity = this.ControllerCapabilities.BusOffRecoveryTimeoutGranularity;
			this.mTimeoutBusOffCtrl.Timeout = this.Settings.BusOffRecoveryTimeout;
		}

		private void UpdateGui_FrameFormat()
		{
			var operationMode = this.Settings.OperationMode;
			var standard = (operationMode & CanOperationModes.Standard) != 0;
			var extended = (operationMode & CanOperationModes.Extended) != 0;

			if (standard && extended && !this.ControllerCapabilities.ConcurrentFrameFormatSupported)
			{
				// controller does not support concurrent frame format; remove standard format
				this.Settings.OperationMode &= ~CanOperationModes.Standard;
				this.UpdateGui_FrameFormat();
				return;
			}

			this.mCheckBoxStdFormat.Checked = standard;
			mCheckBoxStdFormat.Enabled = !StandardFrameFormatReadOnly;
			this.mCheckBoxExtFormat.Checked = extended;
			mCheckBoxExtFormat.Enabled = !ExtendedFrameFormatReadOnly;
		}

		private void UpdateGui_BusCoupling()
		{
			// These writes to OperationMode raise Settings_PropertyChanged, which calls back into
			// this method. The second pass finds the bits already cleared and makes no further
			// change.
			if (!this.ControllerCapabilities.ErrorFrameDetectionSupported)
			{
				this.Settings.OperationMode &= ~CanOperationModes.ErrorFrameDetection;
			}
			if (!this.ControllerCapabilities.ListenOnlySupported)
			{
				this.Settings.OperationMode &= ~CanOperationModes.ListenOnly;
			}
			// Low speed is forced on when it is the only coupling supported and cleared when only
			// high speed is supported. If both or neither are supported, the bit is left as the
			// user set it.
			if (!this.ControllerCapabilities.LowSpeedSupported && this.ControllerCapabilities.HighSpeedSupported)
			{
				this.Settings.OperationMode &= ~CanOperationModes.LowSpeed;
			}
			else if (this.ControllerCapabilities.LowSpeedSupported && !this.ControllerCapabilities.HighSpeedSupported)
			{
				this.Settings.OperationMode |= CanOperationModes.LowSpeed;
			}

			mCheckBoxErrorFrameDetection.Enabled = (!_errorFrameDetectionReadOnly) && this.ControllerCapabilities.ErrorFrameDetectionSupported;
			this.mCheckBoxErrorFrameDetection.Checked = ((this.Settings.OperationMode & CanOperationModes.ErrorFrameDetection) != 0);

			mCheckBoxListenOnly.Enabled = (!_listenOnlyReadOnly) && this.ControllerCapabilities.ListenOnlySupported;
			this.mCheckBoxListenOnly.Checked = ((this.Settings.OperationMode & CanOperationModes.ListenOnly) != 0);

			// The low-speed box is editable only when both speeds are supported. Otherwise the
			// flag was fixed above.
			mCheckBoxLowSpeed.Enabled = (!_lowSpeedReadOnly) && this.ControllerCapabilities.LowSpeedSupported
				&& this.ControllerCapabilities.HighSpeedSupported;
			this.mCheckBoxLowSpeed.Checked = ((this.Settings.OperationMode & CanOperationModes.LowSpeed) != 0);
		}
		
		private void UpdateGui_BitTiming()
		{
			mBitTimingCtrl.ControllerProperties = this.ControllerCapabilities.ControllerProperties;
			mBitTimingCtrl.AutoDetectSupported = this.ControllerCapabilities.AutoDetectSupported;
			mBitTimingCtrl.AutoDetectTimeoutMin = this.ControllerCapabilities.AutoDetectTimeoutMin;
			mBitTimingCtrl.AutoDetectTimeoutMax = this.ControllerCapabilities.AutoDetectTimeoutMax;
			mBitTimingCtrl.AutoDetectTimeoutGranularity = this.ControllerCapabilities.AutoDetectTimeoutGranularity;
			mBitTimingCtrl.Timing = (ICanFdBitTiming) this.Settings.Timing;
			mBitTimingCtrl.AutobaudTimings = this.Settings.AutobaudTimings;
			mBitTimingCtrl.OnlyLowSpeed = (this.Settings.OperationMode & CanOperationModes.LowSpeed) != 0;
			// Forcing the fast data rate off must happen after the Timing handover above, so the
			// bit timing control sees the change through the shared timing object.
			if (!this.ControllerCapabilities.FlexibleDataRateSupported)
			{
				this.Settings.Timing.FlexibleDataRateEnabled = false;
			}
			// Combines the caller's read-only flag with the hardware capability, the same as in
			// the FlexibleDataRateSwitchReadOnly setter. Both places must stay in step.
			mBitTimingCtrl.FlexibleDataRateSwitchReadOnly = this._flexibleDataRateSwitchReadOnly || (!this.ControllerCapabilities.FlexibleDataRateSupported);
		}

		#endregion
		
		#region Eliminate exclusive concurrent frame operation modes

		private CanOperationModes CanOperationModesStandard_EliminateExclusiveMode(CanOperationModes value, CanOperationModes changedMode)
		{
			// Only acts when both Standard and Extended are set after the click. The flag the user
			// just changed is kept and the other is dropped. For example, with only Extended set,
			// ticking Standard yields Standard only when the controller cannot mix formats.
			if ((CanOperationModes.Standard | CanOperationModes.Extended) == (value & (CanOperationModes.Standard | CanOperationModes.Extended)))
			{
				// All bits are set
				if (!this.ControllerCapabilities.ConcurrentFrameFormatSupported)
				{
					// controller does not support concurrent frame format; remove
					var unchangedCandidate = (CanOperationModes.Standard == changedMode) ? CanOperationModes.Extended : CanOperationModes.Standard;
					value &= ~unchangedCandidate;
				}
			}
			return value;
		}

		#endregion
		#region Common checked changed

		private void CanOperationModes_Changed(object sender, CanOperationModes operationMode, Func<CanOperationModes, CanOperationModes, CanOperationModes> eliminationPredicate = null)
		{
			var checkBox = sender as CheckBox;
			// The focus test tells user clicks from programmatic Checked updates made while
			// redrawing. Without it, every UpdateGui pass would write back into Settings.
			if ((checkBox != null) && this._controlFocused(checkBox))
			{
				// Rebuilds the mode from the current settings: the changed flag is cleared, then
				// set again if the box is checked, then passed through the optional elimination
				// rule. Setting OperationMode raises the settings event, which redraws every
				// checkbox from the result.
				CanOperationModes value = this.Settings.OperationMode & (~operationMode);
				value |= checkBox.Checked ? operationMode : default(CanOperationModes);
				value = (eliminationPredicate != null) ? eliminationPredicate(value, operationMode) : value;
				this.Settings.OperationMode = value;
			}
		}

		#endregion
		#region CheckCapablities

		/// <summary>
		/// Removes the automatic bus off recovery if not supported and updates the related controls. 
		/// </summary>
		private void CheckCapabilities_BusOffRecoverySupported()
		{
			if (!this.ControllerCapabilities.BusOffRecoverySupported)
			{
				// Automatic recovery is removed from the settings whenever the hardware cannot
				// provide it. The checkbox is then redrawn from the settings.
				this.Settings.OperationMode &= ~CanOperationModes.BusOffRecovery;
			}
			
			mGroupBoxBusOff.Enabled = (!_busOffRecoveryReadOnly) && this.ControllerCapabilities.BusOffRecoverySupported;
			mTimeoutBusOffCtrl.Enabled = (!this.BusOffRecoveryReadOnly);
			mCheckBoxBusOff.Checked = ((this.Settings.OperationMode & CanOperationModes.BusOffRecovery) != 0);
		}

		#endregion
	}
}
