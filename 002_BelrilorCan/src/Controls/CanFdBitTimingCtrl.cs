/*
 * A WinForms user control that edits one CAN FD bit timing object and a list of autobaud timings.
 * Hardware, capability and validation settings given to its properties are passed on to the child
 * controls: two CanBitTimingCtrl selectors, an autobaud list control and a timeout control. User
 * edits flow from child events into the current Timing object, but only when the sending control
 * passes the focus predicate. The Timing's PropertyChanged event flows back into the Update
 * methods, which refresh the check boxes, the selectors and which panel is visible. ViewMode
 * chooses between a simple layout and an extended layout with the autobaud list. The Update
 * methods dereference Timing, so it is set in the constructor and the setter must receive a
 * non-null value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Dialogs;
using Belrilor.Can.Controllers;

namespace Belrilor.Can.Controls
{
    /// <summary>
    /// User control to edit/view the CAN FD bitrate settings. Usual bitrates or user defined
    /// bitrates are supported. Additionally the settings could be auto detected or user defined
    /// auto detection bitrates could be entered.
    /// </summary>
    public class CanFdBitTimingCtrl : UserControl
    {
        /// <summary>
        /// Decides whether a child control has focus. Each event handler writes to Timing only when
        /// its sender passes this test, so the Checked and SelectedTiming values that the Update
        /// methods set in code do not feed back into Timing.
        /// </summary>
        readonly Predicate<Control> _controlFocused;
        int _maxAutobaudTimings;
        ICanControllerProperties _controllerProperties;
        ICanControllerCapabilities _controllerCapabilities;
        ICanFdSettings _validationSettings;
        CanBitTimingViewMode _viewMode;
        /// <summary>
        /// Starts empty; the constructor replaces it through the AutobaudTimings setter so the list
        /// control gets the same list reference.
        /// </summary>
        IList<ICanFdBitTiming> _autobaudTimings = new List<ICanFdBitTiming>();
        bool _flexibleDataRateSwitchReadOnly;
        /// <summary>
        /// The timing being edited; this control is subscribed to its PropertyChanged event for as
        /// long as it is held here.
        /// </summary>
        ICanFdBitTiming _timing;

        IContainer _components;
        Label _mLabelStdTiming;
        Label _mLabelFastTiming;
        CheckBox _mCheckBoxAutoDetect;
        CheckBox _mCheckBoxEnableFd;
        Panel _mPanel;
        Panel _mPanelAutobaud;
        Panel _mPanelTimings;
        CanBitTimingCtrl _mStdTimingCtrl;
        CanBitTimingCtrl _mFastTimingCtrl;
        Panel _mPanelAutoDetectTimeout;
        TimeoutCtrl _mAutoDetectTimeoutCtrl;
        CanAutobaudListCtrl _mCanAutobaudListCtrl;
        #region Properties

        /// <summary>
        /// Maximum number of bit timing settings.
        /// </summary>
        public int MaxAutobaudTimings
        {
            get { return _maxAutobaudTimings; }
            set
            {
                // Set new value and update the hardware related settings immediately.
                _maxAutobaudTimings = value;
                // The list control gets the new limit at once, not at the next refresh.
                _mCanAutobaudListCtrl.MaxAutobaudTimings = _maxAutobaudTimings;
            }
        }

        /// <summary>
        /// Controller Properties
        /// </summary>
        public ICanControllerProperties ControllerProperties
        {
            get { return _controllerProperties; }
            set
            {
                // Same reference: nothing is passed on again to the three child controls.
                if (_controllerProperties == value)
                {
                    return;
                }
                _controllerProperties = value;
                _mStdTimingCtrl.ControllerProperties = _controllerProperties;
                _mFastTimingCtrl.ControllerProperties = _controllerProperties;
                _mCanAutobaudListCtrl.ControllerProperties = _controllerProperties;
            }
        }

        /// <summary>
        /// Controller Capabilities
        /// </summary>
        public ICanControllerCapabilities ControllerCapabilities
        {
            get { return _controllerCapabilities; }
            set
            {
                _controllerCapabilities = value;
                _mCanAutobaudListCtrl.ControllerCapabilities = _controllerCapabilities;

                // Null capabilities, or capabilities with FD support, leave the current timings
                // and the read-only flag as they are. A later value with FD support therefore does
                // not clear a read-only flag that was set before.
                if (_controllerCapabilities == null
                    || ControllerCapabilities.FlexibleDataRateSupported)
                {
                    return;
                }

                // Controller without CAN FD support: switch all timings to classic CAN.
                Timing.FlexibleDataRateEnabled = false;
                // ToList takes a snapshot of the list, and FD is switched off on each timing in
                // it.
                AutobaudTimings.ToList().ForEach(timing => timing.FlexibleDataRateEnabled = false);

                // Past the early return FD is unsupported, so this always sets the flag to true;
                // its setter then locks the FD check box.
                FlexibleDataRateSwitchReadOnly = !_controllerCapabilities.FlexibleDataRateSupported;
            }
        }

        /// <summary>
        /// Settings for validation functions.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICanFdSettings ValidationSettings
        {
            get { return _validationSettings; }
            set
            {
                _validationSettings = value;
                _mCanAutobaudListCtrl.ValidationSettings = _validationSettings;
            }
        }

        /// <summary>
        /// Specifies the different possible views for the component. When <c>Standard</c> is 
        /// selected only the timing controls are visible, autobaud controls could be hidden by 
        /// setting this flag to false. When <c>AutobaudConfigure</c> is selected the autobaud timings, 
        /// CiA specific timings and autobaud timeouts could be modified by the user also.
        /// </summary>
        public CanBitTimingViewMode ViewMode
        {
            get { return _viewMode; }
            set
            {
                _viewMode = value;

                // _viewMode is stored before the switch, so an undefined value is kept and then
                // throws before UpdateView runs.
                switch (_viewMode)
                {
                    case CanBitTimingViewMode.Standard:
                    case CanBitTimingViewMode.AutobaudList:
                        break;
                    case CanBitTimingViewMode.AutobaudConfigure:
                        // In AutobaudConfigure mode the auto detect box is hidden and the FD box is always
                        // shown; the other modes keep the current visibility.
                        _mCheckBoxAutoDetect.Visible = false;
                        _mCheckBoxEnableFd.Visible = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // Refreshes check boxes, selectors and panels for the new mode.
                UpdateView();
            }
        }

        /// <summary>
        /// If true, the bit timing could be detected automatically.
        /// </summary>
        public bool AutoDetectSupported
        {
            // The auto detect check box's Enabled state serves as the storage for this property.
            get { return _mCheckBoxAutoDetect.Enabled; }
            set
            {
                if (_mCheckBoxAutoDetect.Enabled == value)
                {
                    return;
                }
                _mCheckBoxAutoDetect.Enabled = value;
                // When support is withdrawn, any auto detect flag already on the timing is cleared
                // so the timing matches the disabled check box.
                if (!_mCheckBoxAutoDetect.Enabled)
                {
                    Timing.AutoDetectEnabled = false;
                }
            }
        }

        /// <summary>
        /// The auto detection timeout Minimum.
        /// </summary>
        public TimeSpan AutoDetectTimeoutMin
        {
            // The three timeout properties pass straight through to the timeout control. The
            // constructor sets 1 ms to 10000 ms with a 1 ms step, replacing the 0 to 100 ms range
            // set in InitializeComponent.
            get { return _mAutoDetectTimeoutCtrl.TimeoutMin; }
            set
            {
                _mAutoDetectTimeoutCtrl.TimeoutMin = value;
            }
        }

        /// <summary>
        /// The auto detection timeout Maximum.
        /// </summary>
        public TimeSpan AutoDetectTimeoutMax
        {
            get { return _mAutoDetectTimeoutCtrl.TimeoutMax; }
            set
            {
                _mAutoDetectTimeoutCtrl.TimeoutMax = value;
            }
        }

        /// <summary>
        /// The auto detection timeout can be set in multiple of this granularity.
        /// </summary>
        public TimeSpan AutoDetectTimeoutGranularity
        {
            get { return _mAutoDetectTimeoutCtrl.TimeoutGranularity; }
            set
            {
                _mAutoDetectTimeoutCtrl.TimeoutGranularity = value;
            }
        }

        /// <summary>
        /// This is an central definition for the fd/non-fd switch ( is the control enabled or not)
        /// </summary>
        public bool FlexibleDataRateSwitchReadOnly
        {
            get { return _flexibleDataRateSwitchReadOnly; }
            set
            {
                // A repeated value is ignored. A new value goes to the autobaud list and
                // re-evaluates whether the FD check box is enabled.
                if (_flexibleDataRateSwitchReadOnly == value)
                {
                    return;
                }

                _flexibleDataRateSwitchReadOnly = value;
                _mCanAutobaudListCtrl.FlexibleDataRateSwitchReadOnly = _flexibleDataRateSwitchReadOnly;
                UpdateFlexibleDataRateControlState();
            }
        }

        /// <summary>
        /// Low speed timings only.
        /// </summary>
        public bool OnlyLowSpeed
        {
            get { return _mStdTimingCtrl.OnlyLowSpeed; }
            set
            {
                // Only the standard selector is compared, and both selectors are set together, so
                // the two stay in step.
                if (_mStdTimingCtrl.OnlyLowSpeed == value)
                {
                    return;
                }
                _mStdTimingCtrl.OnlyLowSpeed = value;
                _mFastTimingCtrl.OnlyLowSpeed = value;
            }
        }

        /// <summary>
        /// The bit timing. Use this property to read/write all bit timing related values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public ICanFdBitTiming Timing
        {
            get { return _timing; }
            set
            {
                ParamAssert.ParameterNotNull("Timing", value);

                // The old timing is detached first; the first time this runs it is null, which
                // AttachTimingEvents ignores. The new one is attached only after the auto detect
                // flag is cleared and the view refreshed, so those steps do not reach
                // OnTimingPropertyChanged.
                if (_timing != value)
                {
                    AttachTimingEvents(Timing, false);
                    _timing = value;

                    if (!AutoDetectSupported && _timing.AutoDetectEnabled)
                    {
                        // Auto detection is not possible, so the flag must not be set.
                        _timing.AutoDetectEnabled = false;
                    }

                    UpdateView();

                    AttachTimingEvents(Timing, true);
                }

                // This runs on every assignment, even when the same timing is set again. The list
                // control's default timing has AutoDetectEnabled cleared.
                _mCanAutobaudListCtrl.DefaultTiming = (ICanFdBitTiming)_timing.Clone();
                _mCanAutobaudListCtrl.DefaultTiming.AutoDetectEnabled = false;
            }
        }

        /// <summary>
        /// The autobaud timing list.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IList<ICanFdBitTiming> AutobaudTimings
        {
            get { return _autobaudTimings; }
            set
            {
                ParamAssert.ParameterNotNull("AutobaudTimings", value);

                // Reference equality: assigning the same list again does not pass it on again.
                if (_autobaudTimings == value)
                {
                    return;
                }
                _autobaudTimings = value;
                _mCanAutobaudListCtrl.AutobaudTimings = _autobaudTimings;
            }
        }

        /// <summary>
        /// List containing user defined standard timings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IList<ICanBitTiming> CustomStandardTimings
        {
            // Returns the standard selector's own list, so adding to it changes what that selector
            // offers; the fast list below works the same way.
            get { return _mStdTimingCtrl.CustomTimings; }
        }

        /// <summary>
        /// List containing user defined fast timings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public IList<ICanBitTiming> CustomFastTimings
        {
            get { return _mFastTimingCtrl.CustomTimings; }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Create new object instance.
        /// </summary>
        public CanFdBitTimingCtrl()
            : this(null)
        {
        }

        /// <summary>
        /// Create new object instance.
        /// </summary>
        /// <param name="controlFocused">check if control is focused.</param>
        public CanFdBitTimingCtrl(Predicate<Control> controlFocused = null)
        {
            // Without a predicate, the shared ControlFocusedHelper check is used.
            _controlFocused = controlFocused ?? ControlFocusedHelper.ControlFocused;

            // Must run before the property setters below, because they write to child controls
            // that InitializeComponent creates.
            InitializeComponent();

            // Timing is still null here. If the check box is already enabled, as a new WinForms
            // control is by default, the setter's early return keeps Timing from being touched.
            AutoDetectSupported = true;
            AutoDetectTimeoutMin = TimeSpan.FromMilliseconds(1);
            AutoDetectTimeoutMax = TimeSpan.FromMilliseconds(10000);
            AutoDetectTimeoutGranularity = TimeSpan.FromMilliseconds(1);

            // Set on the field rather than the property, because the property setter calls
            // UpdateFlexibleDataRateControlState, which would dereference the still-null Timing.
            _flexibleDataRateSwitchReadOnly = false;

            // Populate custom timings list.
            FillCustomTimingsList();

            // Initialize empty lists.
            AutobaudTimings = new List<ICanFdBitTiming>();
        }
        #endregion Constructor

        /// <summary>
        /// Keeps the inner panel at the size of the control.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // The inner panel gets the control's new size before base.OnResize raises the Resize
            // event.
            _mPanel.Size = Size;
            base.OnResize(e);
        }

        #region Private implementation
        void OnAutoDetectCheckedChanged(object sender, EventArgs e)
        {
            var checkBox = sender as CheckBox;
            // A sender that is not a check box, or a change made in code while the box is
            // unfocused, is ignored.
            if (checkBox == null || !_controlFocused(checkBox))
            {
                return;
            }

            Timing.AutoDetectEnabled = checkBox.Checked;
        }

        void OnEnableFdCheckedChanged(object sender, EventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox == null || !_controlFocused(checkBox))
            {
                return;
            }

            // After the FD flag changes, the standard selector's current timing is written back,
            // so Timing's standard timing matches what the selector shows.
            Timing.FlexibleDataRateEnabled = checkBox.Checked;
            Timing.StandardTiming = _mStdTimingCtrl.SelectedTiming;
        }

        void OnStdTimingSelectChanged(object sender, EventArgs e)
        {
            var timingCtrl = sender as CanBitTimingCtrl;
            if (timingCtrl == null || !_controlFocused(timingCtrl))
            {
                return;
            }

            Timing.StandardTiming = timingCtrl.SelectedTiming;
        }

        void OnFastTimingSelectChanged(object sender, EventArgs e)
        {
            var timingCtrl = sender as CanBitTimingCtrl;
            if (timingCtrl == null || !_controlFocused(timingCtrl))
            {
                return;
            }
            Timing.FastTiming = timingCtrl.SelectedTiming;
        }

        void OnAutoDetectTimeoutChanged(object sender, EventArgs e)
        {
            var autodetectTimeoutCtrl = sender as TimeoutCtrl;
            if (autodetectTimeoutCtrl == null || !_controlFocused(autodetectTimeoutCtrl))
            {
                return;
            }

            // Only a focused timeout control writes its value into Timing; the handlers above use
            // the same guard.
            Timing.AutoDetectTimeout = autodetectTimeoutCtrl.Timeout;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes from the timing so it no longer holds a handler on this disposed
                // control.
                AttachTimingEvents(_timing, false);
                if (_components != null)
                {
                    _components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        void FillCustomTimingsList()
        {
            // At run time a default CanFdBitTiming is used as is. At design time, sample raw
            // timings are added to both custom lists and selected, with FD on, so the control
            // shows selections in the designer.
            var timing = new CanFdBitTiming();
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                var stdTiming = new CanBitTimingRaw(IfiCan.Instance, false, 2, 63, 16, 16, 0, false);
                CustomStandardTimings.Add(stdTiming);

                var fastTiming = new CanBitTimingRaw(IfiCan.Instance, true, 2, 63, 16, 16, 128, false);
                CustomFastTimings.Add(fastTiming);

                timing.FastTiming = fastTiming;
                timing.StandardTiming = stdTiming;
                timing.FlexibleDataRateEnabled = true;
            }

            // First non-null assignment of Timing; the setter refreshes the whole view and
            // subscribes to the timing.
            Timing = timing;
        }

        void AttachTimingEvents(ICanFdBitTiming timing, bool attach)
        {
            // Null is a no-op, which covers the detach in the Timing setter and in Dispose before
            // any timing is set.
            if (timing == null)
            {
                return;
            }

            if (attach)
            {
                timing.PropertyChanged += OnTimingPropertyChanged;
            }
            else
            {
                timing.PropertyChanged -= OnTimingPropertyChanged;
            }
        }

        /// <summary>
        /// UpdatePanelView runs last for two reasons. It reads the auto detect check box state set
        /// earlier in this sequence, and in the extended modes it re-enables both selectors after
        /// UpdateStandardTimingView may have disabled them. Earlier calls repeat some of the same
        /// refreshes.
        /// </summary>
        void UpdateView()
        {
            UpdateAutoDetectControlState();
            UpdateAutoDetectTimeoutControl();
            UpdateFlexibleDataRateControlState();
            UpdateStandardTimingView();
            UpdateFastTimingView();
            UpdatePanelView();
        }

        void UpdateAutoDetectControlState()
        {
            // Setting Checked raises CheckedChanged, but the handler returns unless the box is
            // focused.
            _mCheckBoxAutoDetect.Checked = Timing.AutoDetectEnabled;
            UpdateFlexibleDataRateControlState();
            UpdateStandardTimingView();
            UpdateFastTimingView();
        }

        void UpdateFlexibleDataRateControlState()
        {
            // The FD switch is locked while auto detection is on, except in AutobaudConfigure mode, and
            // always while FlexibleDataRateSwitchReadOnly is set.
            _mCheckBoxEnableFd.Enabled = (!Timing.AutoDetectEnabled || ViewMode == CanBitTimingViewMode.AutobaudConfigure)
                                         && !FlexibleDataRateSwitchReadOnly;
            _mCheckBoxEnableFd.Checked = Timing.FlexibleDataRateEnabled;
            UpdateStandardTimingView();
            UpdateFastTimingView();
        }

        void UpdateStandardTimingView()
        {
            _mStdTimingCtrl.Enabled = !Timing.AutoDetectEnabled
                                      || ViewMode == CanBitTimingViewMode.AutobaudConfigure;
            _mStdTimingCtrl.SelectedTiming = Timing.StandardTiming;
            // With FD on, the standard selector is limited to FD compatible timings.
            _mStdTimingCtrl.OnlyCanFdCompatibleTimings = Timing.FlexibleDataRateEnabled;
        }

        void UpdateFastTimingView()
        {
            // The fast data phase timing is only relevant with FD enabled and is hidden while auto
            // detection replaces manual timings outside AutobaudConfigure mode.
            bool isVisible = (!Timing.AutoDetectEnabled || ViewMode == CanBitTimingViewMode.AutobaudConfigure)
                             && Timing.FlexibleDataRateEnabled;

            _mLabelFastTiming.Visible = isVisible;
            _mFastTimingCtrl.Visible = isVisible;
            // The selection is updated even while the selector is hidden, so it is current when it
            // becomes visible.
            _mFastTimingCtrl.SelectedTiming = Timing.FastTiming;
        }

        void UpdateAutoDetectTimeoutControl()
        {
            _mAutoDetectTimeoutCtrl.Timeout = Timing.AutoDetectTimeout;
        }

        void UpdatePanelView()
        {
            // Standard mode swaps between the timings panel and the timeout panel; the other modes
            // use the extended layout.
            if (ViewMode == CanBitTimingViewMode.Standard)
            {
                // Standard mode never shows the autobaud list.
                _mPanelAutobaud.Visible = false;
                UpdateSimplePanelView();
                return;
            }

            _mPanelAutoDetectTimeout.Visible = false;
            UpdateExtendedPanelView();
        }

        void UpdateSimplePanelView()
        {
            // Auto detect on shows only the timeout panel, and off shows only the timings panel;
            // the visible one is brought to the front.
            _mPanelTimings.Visible = !Timing.AutoDetectEnabled;
            _mPanelAutoDetectTimeout.Visible = Timing.AutoDetectEnabled;
            _mPanelAutobaud.Visible = false;

            Panel panel = Timing.AutoDetectEnabled ? _mPanelAutoDetectTimeout : _mPanelTimings;
            panel.BringToFront();
        }

        void UpdateExtendedPanelView()
        {
            // In AutobaudList mode with auto detection checked, the autobaud list replaces
            // the timings panel; AutobaudConfigure always shows the timings.
            _mPanelTimings.Visible = ViewMode == CanBitTimingViewMode.AutobaudConfigure || !_mCheckBoxAutoDetect.Checked;
            _mPanelAutobaud.Visible = ViewMode == CanBitTimingViewMode.AutobaudList && _mCheckBoxAutoDetect.Checked;
            _mPanelAutoDetectTimeout.Visible = false;
            // Both selectors are enabled in the extended modes, overriding the auto detect based
            // state set earlier in UpdateView.
            _mStdTimingCtrl.Enabled = true;
            _mFastTimingCtrl.Enabled = true;

            Panel panel = _mPanelAutobaud.Visible ? _mPanelAutobaud : _mPanelTimings;
            panel.BringToFront();
        }

        /// <summary>
        /// Each known property name refreshes only the parts of the view that depend on it, and
        /// other names are ignored. AutoDetectEnabled also refreshes the panels, because it decides
        /// which panel is visible.
        /// </summary>
        void OnTimingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            String str = e.PropertyName;
            if ("AutoDetectEnabled" == str)
            {
                UpdateAutoDetectControlState();
                UpdatePanelView();
                return;
            }
            if ("AutoDetectTimeout" == str)
            {
                UpdateAutoDetectTimeoutControl();
                return;
            }
            if ("FlexibleDataRateEnabled" == str)
            {
                UpdateFlexibleDataRateControlState();
                return;
            }
            if ("StandardTiming" == str)
            {
                UpdateStandardTimingView();
                return;
            }
            if ("FastTiming" == str)
            {
                UpdateFastTimingView();
                return;
            }
        }

        /// <summary>
        /// Creates the child controls, applies their resources and nests them in the panels. It
        /// also wires the check box, selector and timeout events to the handlers above, with layout
        /// suspended until all controls are added.
        /// </summary>
        void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(CanFdBitTimingCtrl));
            this._mLabelStdTiming = new System.Windows.Forms.Label();
            this._mLabelFastTiming = new System.Windows.Forms.Label();
            this._mCheckBoxAutoDetect = new System.Windows.Forms.CheckBox();
            this._mCheckBoxEnableFd = new System.Windows.Forms.CheckBox();
            this._mPanel = new System.Windows.Forms.Panel();
            this._mPanelAutobaud = new System.Windows.Forms.Panel();
            this._mPanelTimings = new System.Windows.Forms.Panel();
            this._mPanelAutoDetectTimeout = new System.Windows.Forms.Panel();
            this._mCanAutobaudListCtrl = new Belrilor.Can.Controls.CanAutobaudListCtrl();
            this._mFastTimingCtrl = new Belrilor.Can.Controls.CanBitTimingCtrl();
            this._mStdTimingCtrl = new Belrilor.Can.Controls.CanBitTimingCtrl();
            this._mAutoDetectTimeoutCtrl = new Belrilor.Can.Controls.TimeoutCtrl();
            this._mPanel.SuspendLayout();
            this._mPanelAutobaud.SuspendLayout();
            this._mPanelTimings.SuspendLayout();
            this._mPanelAutoDetectTimeout.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this._mLabelStdTiming, "mLabelStdTiming");
            this._mLabelStdTiming.Name = "mLabelStdTiming";
            resources.ApplyResources(this._mLabelFastTiming, "mLabelFastTiming");
            this._mLabelFastTiming.Name = "mLabelFastTiming";
            resources.ApplyResources(this._mCheckBoxAutoDetect, "mCheckBoxAutoDetect");
            this._mCheckBoxAutoDetect.Name = "mCheckBoxAutoDetect";
            this._mCheckBoxAutoDetect.UseVisualStyleBackColor = true;
            this._mCheckBoxAutoDetect.CheckedChanged += new System.EventHandler(this.OnAutoDetectCheckedChanged);
            resources.ApplyResources(this._mCheckBoxEnableFd, "mCheckBoxEnableFd");
            this._mCheckBoxEnableFd.Name = "mCheckBoxEnableFd";
            this._mCheckBoxEnableFd.UseVisualStyleBackColor = true;
            this._mCheckBoxEnableFd.CheckedChanged += new System.EventHandler(this.OnEnableFdCheckedChanged);
            this._mPanel.Controls.Add(this._mPanelAutobaud);
            this._mPanel.Controls.Add(this._mPanelTimings);
            this._mPanel.Controls.Add(this._mPanelAutoDetectTimeout);
            this._mPanel.Controls.Add(this._mCheckBoxAutoDetect);
            this._mPanel.Controls.Add(this._mCheckBoxEnableFd);
            resources.ApplyResources(this._mPanel, "mPanel");
            this._mPanel.Name = "mPanel";
            resources.ApplyResources(this._mPanelAutobaud, "mPanelAutobaud");
            this._mPanelAutobaud.Controls.Add(this._mCanAutobaudListCtrl);
            this._mPanelAutobaud.Name = "mPanelAutobaud";
            resources.ApplyResources(this._mPanelTimings, "mPanelTimings");
            this._mPanelTimings.Controls.Add(this._mFastTimingCtrl);
            this._mPanelTimings.Controls.Add(this._mStdTimingCtrl);
            this._mPanelTimings.Controls.Add(this._mLabelFastTiming);
            this._mPanelTimings.Controls.Add(this._mLabelStdTiming);
            this._mPanelTimings.Name = "mPanelTimings";
            resources.ApplyResources(this._mPanelAutoDetectTimeout, "mPanelAutoDetectTimeout");
            this._mPanelAutoDetectTimeout.Controls.Add(this._mAutoDetectTimeoutCtrl);
            this._mPanelAutoDetectTimeout.Name = "mPanelAutoDetectTimeout";
            this._mCanAutobaudListCtrl.ControllerProperties = null;
            resources.ApplyResources(this._mCanAutobaudListCtrl, "mCanAutobaudListCtrl");
            this._mCanAutobaudListCtrl.Name = "mCanAutobaudListCtrl";
            resources.ApplyResources(this._mFastTimingCtrl, "mFastTimingCtrl");
            this._mFastTimingCtrl.FastDataSupported = true;
            this._mFastTimingCtrl.Name = "mFastTimingCtrl";
            this._mFastTimingCtrl.OnlyCanFdCompatibleTimings = false;
            this._mFastTimingCtrl.OnlyLowSpeed = false;
            this._mFastTimingCtrl.ReadOnly = false;
            this._mFastTimingCtrl.SelectChanged += new System.EventHandler(this.OnFastTimingSelectChanged);
            resources.ApplyResources(this._mStdTimingCtrl, "mStdTimingCtrl");
            this._mStdTimingCtrl.FastDataSupported = false;
            this._mStdTimingCtrl.Name = "mStdTimingCtrl";
            this._mStdTimingCtrl.OnlyCanFdCompatibleTimings = false;
            this._mStdTimingCtrl.OnlyLowSpeed = false;
            this._mStdTimingCtrl.ReadOnly = false;
            this._mStdTimingCtrl.SelectChanged += new System.EventHandler(this.OnStdTimingSelectChanged);
            resources.ApplyResources(this._mAutoDetectTimeoutCtrl, "mAutoDetectTimeoutCtrl");
            this._mAutoDetectTimeoutCtrl.Name = "mAutoDetectTimeoutCtrl";
            this._mAutoDetectTimeoutCtrl.Timeout = System.TimeSpan.Parse("00:00:00");
            this._mAutoDetectTimeoutCtrl.TimeoutGranularity = System.TimeSpan.Parse("00:00:00.0010000");
            this._mAutoDetectTimeoutCtrl.TimeoutMax = System.TimeSpan.Parse("00:00:00.1000000");
            this._mAutoDetectTimeoutCtrl.TimeoutMin = System.TimeSpan.Parse("00:00:00");
            this._mAutoDetectTimeoutCtrl.TimeoutChanged += new System.EventHandler(this.OnAutoDetectTimeoutChanged);
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._mPanel);
            this.Name = "CanFdBitTimingCtrl";
            this._mPanel.ResumeLayout(false);
            this._mPanel.PerformLayout();
            this._mPanelAutobaud.ResumeLayout(false);
            this._mPanelTimings.ResumeLayout(false);
            this._mPanelTimings.PerformLayout();
            this._mPanelAutoDetectTimeout.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion Private implementation
    }
}
