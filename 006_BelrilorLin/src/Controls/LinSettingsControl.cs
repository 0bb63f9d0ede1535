using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Belrilor.Lin.Contract;
namespace Belrilor.Lin.Controls
{
    [Category("LIN")]
    public class LinSettingsControl : UserControl
    {
        #region Member

        private Contract.ILinSettings _settings;

        #endregion

        #region Properties
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Belrilor.Lin.Contract.ILinSettings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                if (null == value)
                {
                    // Null is rejected, so the rest of the control can read Settings without null
                    // checks.
                    throw new ArgumentNullException(string.Format("'{0}.{1}' must not be a null-reference.", "LinSettingsControl", "Settings"));
                }
                // The handler is moved from the old object to the new one. Otherwise a replaced
                // settings object would keep driving this control and keep it reachable.
                if (null != _settings) _settings.PropertyChanged -= HandleSettingsProperties;
                _settings = value;
                if (null != _settings) _settings.PropertyChanged += HandleSettingsProperties;
                // The view is refreshed at once, so the controls show the new object's values even
                // before it raises any change.
                UpdateSettingsFromView();
            }
        }
        #endregion

        #region Constructor
        public LinSettingsControl()
        {
            InitializeComponent();
            // Settings is assigned after InitializeComponent because the setter reads mLinSpeed
            // and the radio buttons, which must exist first. This default object starts as Master
            // with a null speed argument.
            Settings = new LinSettings(null, LinBusCoupling.Master);
        }
        #endregion

        #region Callback
        private void HandleSettingsProperties(object sender, PropertyChangedEventArgs e)
        {
            String name = e.PropertyName;
            // Change events for any other property name are ignored.
            if ("Speed" == name)
            {
                UpdateSpeedView();
            }
            else if ("BusCoupling" == name)
            {
                UpdateBusCouplingView();
            }
        }
        private void HandleSettingsLinSpeedSelectionChanged(object sender, LinSpeedEventArgs e)
        {
            setSpeed(e.Speed);
        }
        private void HandleRadioButtons(object sender, EventArgs e)
        {
            // Both radio buttons call this handler, so it runs once for the button being cleared
            // and once for the button being checked. Reading mRButtonMaster.Checked rather than
            // the sender gives the same result either way. In the middle of a switch both buttons
            // may be unchecked for a moment, and then Slave is written briefly.
            setBusCoupling(mRButtonMaster.Checked ? LinBusCoupling.Master : LinBusCoupling.Slave);
        }

        protected override void OnResize(EventArgs e)
        {
            // The inner panel is kept the same size as the control, so its contents fill the whole
            // area.
            mPanel.Size = this.Size;
            base.OnResize(e);
        }

        #endregion
        #region Methods
        /// <summary>
        /// Bus coupling is refreshed before speed. Each step only reads Settings, so the order has
        /// no effect on the result.
        /// </summary>
        private void UpdateSettingsFromView()
        {
            UpdateBusCouplingView();
            UpdateSpeedView();
        }
        /// <summary>
        /// Use the settings to update the speed field
        /// </summary>
        private void UpdateSpeedView()
        {
            // clone the settings baud rate
            var settingsSpeed = new
            {
                bitrate = Settings.Speed.Bitrate
            };

            // get the speed element with same baud rate, if any
            ILinSpeed s = mLinSpeed.Speeds.FirstOrDefault(x=>x.Bitrate == settingsSpeed.bitrate);

            // if null use the writable speed object and set it to the baud rate
            if (null == s)
            {
                // No listed speed matches the settings bitrate, so the first writable entry is
                // reused and overwritten with that bitrate. If no entry is writable, the selection
                // is left unchanged.
                ILinSpeed custom = mLinSpeed.Speeds.FirstOrDefault(delegate(ILinSpeed x){ return !x.IsReadOnly; });
                if (null != custom)
                {
                    custom.Bitrate = settingsSpeed.bitrate;
                    s = custom;
                }
            }
            
            // update the control
            if (null != s)
                mLinSpeed.SelectedSpeed = s;
        }
        /// <summary>
        /// Use the settings to update the bus coupling field 
        /// </summary>
        private void UpdateBusCouplingView()
        {
            // Master is assigned before Slave, so each CheckedChanged callback sees a half-updated
            // pair. For a switch to Slave, clearing Master first makes the handler write Slave,
            // which already matches the settings, so nothing more is written.
            mRButtonMaster.Checked = Settings.BusCoupling == LinBusCoupling.Master;
            mRButtonSlave.Checked = (LinBusCoupling.Slave == Settings.BusCoupling);
        }
        /// <summary>
        /// Use the selected Speed to set the settings LinSpeed
        /// </summary>
        private void setSpeed(ILinSpeed speed)
        {
            // The check stops a feedback loop. Assigning Speed raises PropertyChanged, which runs
            // UpdateSpeedView, which sets SelectedSpeed and may raise SelectionChanged again; an
            // equal bitrate ends the cycle.
            if (speed.Bitrate != Settings.Speed.Bitrate)
                Settings.Speed = speed;
        }
        /// <summary>
        /// Update the settings using the specified LinBusCoupling
        /// </summary>
        private void setBusCoupling(LinBusCoupling couplingState)
        {
            // The check stops a feedback loop. Assigning BusCoupling raises PropertyChanged, which
            // sets the radio buttons and raises CheckedChanged again; an equal value ends the
            // cycle.
            if (couplingState != Settings.BusCoupling)
                Settings.BusCoupling = couplingState;
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && null != _settings) _settings.PropertyChanged -= HandleSettingsProperties;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Control Creation
        private void InitializeComponent ()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinSettingsControl));
            mPanel = new System.Windows.Forms.Panel();
            mGroupBoxBusCoupling = new System.Windows.Forms.GroupBox();
            mRButtonSlave = new System.Windows.Forms.RadioButton();
            mRButtonMaster = new System.Windows.Forms.RadioButton();
            mGroupBoxBitrate = new System.Windows.Forms.GroupBox();
            mLinSpeed = new LinSpeedControl();
            mPanel.SuspendLayout();
            mGroupBoxBusCoupling.SuspendLayout();
            mGroupBoxBitrate.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanel
            // 
            resources.ApplyResources(mPanel, "mPanel");
            // The controls are added to the panel before layout resumes, so all positions from the
            // resources are applied in one layout pass.
            mPanel.Controls.Add(mGroupBoxBusCoupling);
            mPanel.Controls.Add(mGroupBoxBitrate);
            mPanel.Name = "mPanel";
            // 
            // mGroupBoxBusCoupling
            // 
            resources.ApplyResources(mGroupBoxBusCoupling, "mGroupBoxBusCoupling");
            mGroupBoxBusCoupling.Controls.Add(mRButtonSlave);
            mGroupBoxBusCoupling.Controls.Add(mRButtonMaster);
            mGroupBoxBusCoupling.Name = "mGroupBoxBusCoupling";
            mGroupBoxBusCoupling.TabStop = false;
            // 
            // mRButtonSlave
            // 
            resources.ApplyResources(mRButtonSlave, "mRButtonSlave");
            mRButtonSlave.Name = "mRButtonSlave";
            mRButtonSlave.TabStop = true;
            mRButtonSlave.UseVisualStyleBackColor = true;
            // Both buttons share one handler. The grouping inside mGroupBoxBusCoupling makes
            // checking one button uncheck the other.
            mRButtonSlave.CheckedChanged += new System.EventHandler(HandleRadioButtons);
            // 
            // mRButtonMaster
            // 
            resources.ApplyResources(mRButtonMaster, "mRButtonMaster");
            mRButtonMaster.Name = "mRButtonMaster";
            mRButtonMaster.TabStop = true;
            mRButtonMaster.UseVisualStyleBackColor = true;
            mRButtonMaster.CheckedChanged += new System.EventHandler(HandleRadioButtons);
            // 
            // mGroupBoxBitrate
            // 
            resources.ApplyResources(mGroupBoxBitrate, "mGroupBoxBitrate");
            mGroupBoxBitrate.Controls.Add(mLinSpeed);
            mGroupBoxBitrate.Name = "mGroupBoxBitrate";
            mGroupBoxBitrate.TabStop = false;
            // 
            // mLinSpeed
            // 
            resources.ApplyResources(mLinSpeed, "mLinSpeed");
            mLinSpeed.Name = "mLinSpeed";
            // A change of selection in the speed list is written back to Settings through
            // setSpeed.
            mLinSpeed.SelectionChanged += new EventHandler<LinSpeedEventArgs>(HandleSettingsLinSpeedSelectionChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPanel);
            this.Name = "LinSettingsControl";
            mPanel.ResumeLayout(false);
            mGroupBoxBusCoupling.ResumeLayout(false);
            mGroupBoxBusCoupling.PerformLayout();
            mGroupBoxBitrate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        // control fields
		private IContainer components;
        private GroupBox mGroupBoxBusCoupling;
        private Panel mPanel;
        private GroupBox mGroupBoxBitrate;
        private RadioButton mRButtonSlave;
        private RadioButton mRButtonMaster;
        private LinSpeedControl mLinSpeed;
        #endregion
    }
}
