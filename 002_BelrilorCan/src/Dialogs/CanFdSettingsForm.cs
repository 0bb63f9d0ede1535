using System;
using System.Windows.Forms;
using System.ComponentModel;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Dialogs;
using Belrilor.Can.Controls;

namespace Belrilor.Can.Dialogs
{
    /// <summary>
    /// The <see cref="ICanFdSettingsForm"/> implementation
    /// </summary>
    public class CanFdSettingsForm : Form, ICanFdSettingsForm
    {
        private int maxAutobaudTimings;
        private CanBitTimingViewMode viewMode;
        private string busName;
        private ICanFdSettings settings;

        /// <summary>
        /// Gets/sets the maximal autobaud timings
        /// </summary>
        public int MaxAutobaudTimings
        {
            get { return maxAutobaudTimings; }
            set
            {
                maxAutobaudTimings = value;
                // Pushed straight to the control so the limit applies to the timings it offers;
                // setting it after the dialog is shown still takes effect there.
                mSettingsCtrl.MaxAutobaudTimings = value;
            }
        }

        /// <summary>
        /// Returns the help provider
        /// </summary>
        internal HelpProvider Help
        {
            get { return mHelp; }
        }

        /// <summary>
        /// Sets/returns the view mode
        /// </summary>
        public CanBitTimingViewMode ViewMode
        {
            get { return viewMode; }
            set
            {
                viewMode = value;
                // The control needs the mode for its display, and OnClosed reads the same field to
                // decide which auto-baud timings survive, so both must stay in step.
                mSettingsCtrl.ViewMode = viewMode;
            }
        }

        /// <summary>
        /// Constructs the object
        /// </summary>
        public CanFdSettingsForm()
        {
            InitializeComponent();

            // Seeds Settings with the control's initial instance so OnLoad can clone it even when
            // the caller never assigns Settings; a caller assigning null here instead makes OnLoad
            // fail.
            Settings = (ICanFdSettings)mSettingsCtrl.Settings;
        }

        /// <summary>
        /// Called on load
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data</param>
        protected override void OnLoad(EventArgs e)
        {
            // Apply the settings first
            mSettingsCtrl.Settings = (ICanFdSettings)Settings.Clone();

            // Set title
            Text = BusName;

            // Settings and title are applied before base.OnLoad so Load handlers already see the
            // cloned settings and the bus name as caption.
            base.OnLoad(e);
        }
        
        /// <summary>
        /// Called on closed
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains the event data</param>
        protected override void OnClosed(EventArgs e)
        {
            // The base call runs first, so Closed handlers see Settings before the edited values
            // are stored and the auto-baud list is trimmed.
            base.OnClosed(e);

            // Only an OK result writes back; on Cancel or close by the window box, Settings keeps
            // the object the caller supplied, untouched because the control edited a clone.
            if (DialogResult.OK == this.DialogResult)
            {                
                // Adopts the control's edited object rather than copying into the caller's
                // instance, so a caller holding the old reference does not see the changes and
                // must read Settings again.
                Settings = mSettingsCtrl.Settings;
                
                // The view mode decides whether stored auto-baud timings still apply: Standard
                // always drops them, AutobaudList keeps them only while auto-detection is enabled,
                // AutobaudConfigure keeps them unchanged.
                switch (ViewMode)
                {
                    case CanBitTimingViewMode.Standard:
                        Settings.AutobaudTimings.Clear();
                        break;

                    case CanBitTimingViewMode.AutobaudList:                        
                        if (!Settings.Timing.AutoDetectEnabled)
                        {
                            Settings.AutobaudTimings.Clear();
                        }
                        break;

                    case CanBitTimingViewMode.AutobaudConfigure:
                        break;

                    default:
                        // Any view mode added to the enum must get a case here, or confirming the
                        // dialog throws from OnClosed after the form has already closed.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        #region Help

        /// <summary>
        /// Initialize help support
        /// </summary>
        /// <param name="helpNamespace">The namespace of the help file</param>
        /// <param name="helpKeyword">The help keyword</param>
        /// <param name="helpNavigator">The help navigator</param>
        public void InitializeHelp(string helpNamespace, string helpKeyword, HelpNavigator helpNavigator)
        {
            // Initialize our help class
            Help.HelpNamespace = helpNamespace;

            // Set help keyword and navigator for all our controls
            this.Help.SetHelpKeyword(this, helpKeyword);
            // Keyword and navigator are set only on the form itself, so the chosen help topic
            // opens from anywhere in the dialog.
            this.Help.SetHelpNavigator(this, helpNavigator);
        }
        #endregion

        #region ICanFdSettingsForm

        /// <summary>
        /// Sets/returns the bus name
        /// </summary>
        public string BusName
        {
            get { return busName; }
            set { busName = value; }
        }

        /// <summary>
        /// Sets/returns a flag indicating whether standard frames are read-only
        /// </summary>
        public bool StandardFrameFormatReadOnly
        {
            get { return mSettingsCtrl.StandardFrameFormatReadOnly; }
            set { mSettingsCtrl.StandardFrameFormatReadOnly = value; }
        }

        /// <summary>
        /// Sets/returns a flag indicating whether extended frames are read-only
        /// </summary>
        public bool ExtendedFrameFormatReadOnly
        {
            get { return mSettingsCtrl.ExtendedFrameFormatReadOnly; }
            set { mSettingsCtrl.ExtendedFrameFormatReadOnly = value; }
        }

        /// <summary>
        /// Sets/returns a flag indicating whether low speed is read-only
        /// </summary>
        public bool LowSpeedReadOnly
        {
            get { return mSettingsCtrl.LowSpeedReadOnly; }
            set { mSettingsCtrl.LowSpeedReadOnly = value; }
        }

        /// <summary>
        /// Sets/returns a flag indicating whether listen only is read-only
        /// </summary>
        public bool ListenOnlyReadOnly
        {
            get { return mSettingsCtrl.ListenOnlyReadOnly; }
            set { mSettingsCtrl.ListenOnlyReadOnly = value; }
        }
        
        /// <summary>
        /// Sets/returns a flag indicating whether bus off recovery mode is read-only
        /// </summary>
        public bool BusOffRecoveryReadOnly
        {
            get { return mSettingsCtrl.BusOffRecoveryReadOnly; }
            set { mSettingsCtrl.BusOffRecoveryReadOnly = value; }
        }

        /// <summary>
        /// Sets/returns a flag indicating whether the fast timing mode is read-only
        /// </summary>
        public bool FlexibleDataRateSwitchReadOnly
        {
            get { return mSettingsCtrl.FlexibleDataRateSwitchReadOnly; }
            set { mSettingsCtrl.FlexibleDataRateSwitchReadOnly = value; }
        }

        /// <summary>
        /// Sets/returns the controller capabilities
        /// </summary>
        public ICanControllerCapabilities ControllerCapabilities
        {
            get { return mSettingsCtrl.ControllerCapabilities; }
            // Passed through without a copy in the form; the control decides which options the
            // capabilities enable.
            set { mSettingsCtrl.ControllerCapabilities = value; }
        }

        /// <summary>
        /// Sets/returns the bit timing settings
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICanFdSettings Settings
        {
            get
            {
                return settings;
            }
            set
            {
                // Read only at load and replaced only on OK, so assigning it while the dialog is
                // open has no effect on what is shown.
                settings = value;
            }
        }

        /// <summary>
        /// Returns the custom standard timings
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Collections.Generic.IList<ICanBitTiming> CustomStandardTimings
        {
            get { return mSettingsCtrl.CustomStandardTimings; }
        }

        /// <summary>
        /// Returns the custom fast timings
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Collections.Generic.IList<ICanBitTiming> CustomFastTimings
        {
            get { return mSettingsCtrl.CustomFastTimings; }
        }

        DialogResult ICanFdSettingsForm.ShowDialog()
        {
            // Explicit implementation routes the interface call to the modal Form.ShowDialog,
            // returning OK or Cancel from the buttons' DialogResult.
            return ShowDialog();
        }
        #endregion
        
        /// <summary>
        /// Releases all used resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Initializes the form
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanFdSettingsForm));
            this.mPanel = new System.Windows.Forms.Panel();
            this.mSettingsCtrl = new Belrilor.Can.Controls.CanFdSettingsCtrl();
            this.mButtonOK = new System.Windows.Forms.Button();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mHelp = new System.Windows.Forms.HelpProvider();
            this.mPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanel
            // 
            this.mPanel.Controls.Add(this.mSettingsCtrl);
            this.mPanel.Controls.Add(this.mButtonOK);
            this.mPanel.Controls.Add(this.mButtonCancel);
            resources.ApplyResources(this.mPanel, "mPanel");
            this.mPanel.Name = "mPanel";
            // 
            // mSettingsCtrl
            // 
            resources.ApplyResources(this.mSettingsCtrl, "mSettingsCtrl");
            this.mSettingsCtrl.BusOffRecoveryReadOnly = false;
            this.mSettingsCtrl.ErrorFrameDetectionReadOnly = false;
            this.mSettingsCtrl.ExtendedFrameFormatReadOnly = false;
            this.mSettingsCtrl.FlexibleDataRateSwitchReadOnly = false;
            this.mSettingsCtrl.ListenOnlyReadOnly = false;
            this.mSettingsCtrl.LowSpeedReadOnly = false;
            this.mSettingsCtrl.Name = "mSettingsCtrl";
            this.mSettingsCtrl.StandardFrameFormatReadOnly = false;
            // 
            // mButtonOK
            // 
            resources.ApplyResources(this.mButtonOK, "mButtonOK");
            this.mButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.UseVisualStyleBackColor = true;
            // 
            // mButtonCancel
            // 
            resources.ApplyResources(this.mButtonCancel, "mButtonCancel");
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            // 
            // CanFdSettingsForm
            // 
            this.AcceptButton = this.mButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.Controls.Add(this.mPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CanFdSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.mPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private Panel mPanel;
        private Button mButtonOK;
        private Button mButtonCancel;
        private CanFdSettingsCtrl mSettingsCtrl;
        private IContainer components;
        private HelpProvider mHelp;
        #endregion
    }
}
