namespace Belrilor.Can.Dialogs {
    using Belrilor.Can.Contract;

    partial class CanSettingsForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any system resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanSettingsForm));
            this.mButtonOK = new System.Windows.Forms.Button();
            this.mGroupBoxBitrate = new System.Windows.Forms.GroupBox();
            this.mBitrateCtrl = new Belrilor.Can.Controls.CanBitrateCtrl();
            this.mUpDownBusOffTimeout = new System.Windows.Forms.NumericUpDown();
            this.mLabelBusOffTimeout = new System.Windows.Forms.Label();
            this.mCheckBoxListenOnly = new System.Windows.Forms.CheckBox();
            this.mCheckBoxBusOffRecovery = new System.Windows.Forms.CheckBox();
            this.mCheckBoxLowSpeed = new System.Windows.Forms.CheckBox();
            this.mCheckBoxExtendedFrame = new System.Windows.Forms.CheckBox();
            this.mCheckBoxStandardFrame = new System.Windows.Forms.CheckBox();
            this.mButtonCancel = new System.Windows.Forms.Button();
            this.mGroupBoxFrameFormat = new System.Windows.Forms.GroupBox();
            this.mGroupBoxBusCoupling = new System.Windows.Forms.GroupBox();
            this.mGroupBoxBusOffRecovery = new System.Windows.Forms.GroupBox();
            this.mSettingsTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.HelpSettings = new System.Windows.Forms.HelpProvider();
            this.mGroupBoxBitrate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mUpDownBusOffTimeout)).BeginInit();
            this.mGroupBoxFrameFormat.SuspendLayout();
            this.mGroupBoxBusCoupling.SuspendLayout();
            this.mGroupBoxBusOffRecovery.SuspendLayout();
            this.SuspendLayout();
            // 
            // mButtonOK
            // 
            resources.ApplyResources(this.mButtonOK, "mButtonOK");
            this.mButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.UseVisualStyleBackColor = true;
            this.mButtonOK.Click += new System.EventHandler(this.OnButtonCancelClick);
            // 
            // mGroupBoxBitrate
            // 
            resources.ApplyResources(this.mGroupBoxBitrate, "mGroupBoxBitrate");
            this.mGroupBoxBitrate.Controls.Add(this.mBitrateCtrl);
            this.mGroupBoxBitrate.Name = "mGroupBoxBitrate";
            this.mGroupBoxBitrate.TabStop = false;
            // 
            // mBitrateCtrl
            // 
            resources.ApplyResources(this.mBitrateCtrl, "mBitrateCtrl");
            this.mBitrateCtrl.AutoDetectEnabled = false;
            this.mBitrateCtrl.AutoDetectTimeout = System.TimeSpan.Parse("00:00:00");
            this.mBitrateCtrl.AutoDetectTimeoutIncrement = System.TimeSpan.Parse("00:00:00.0010000");
            this.mBitrateCtrl.AutoDetectTimeoutMax = System.TimeSpan.Parse("00:00:01");
            this.mBitrateCtrl.AutoDetectTimeoutMin = System.TimeSpan.Parse("00:00:00.0010000");
            this.mBitrateCtrl.ClockFrequency = 16000000;
            this.mBitrateCtrl.EditBtrValueEnabled = false;
            this.mBitrateCtrl.MinimumSize = new System.Drawing.Size(100, 68);
            this.mBitrateCtrl.Name = "mBitrateCtrl";
            this.mBitrateCtrl.OnlyCiaBitrates = false;
            this.mBitrateCtrl.OnlyLowSpeed = false;
            // 
            // mUpDownBusOffTimeout
            // 
            resources.ApplyResources(this.mUpDownBusOffTimeout, "mUpDownBusOffTimeout");
            this.mUpDownBusOffTimeout.Name = "mUpDownBusOffTimeout";
            // 
            // mLabelBusOffTimeout
            // 
            resources.ApplyResources(this.mLabelBusOffTimeout, "mLabelBusOffTimeout");
            this.mLabelBusOffTimeout.Name = "mLabelBusOffTimeout";
            // 
            // mCheckBoxListenOnly
            // 
            resources.ApplyResources(this.mCheckBoxListenOnly, "mCheckBoxListenOnly");
            this.mCheckBoxListenOnly.Name = "mCheckBoxListenOnly";
            this.mCheckBoxListenOnly.UseVisualStyleBackColor = true;
            this.mCheckBoxListenOnly.CheckedChanged += new System.EventHandler(this.OnCheckBoxLowSpeedCheckedChanged);
            // 
            // mCheckBoxBusOffRecovery
            // 
            resources.ApplyResources(this.mCheckBoxBusOffRecovery, "mCheckBoxBusOffRecovery");
            this.mCheckBoxBusOffRecovery.Name = "mCheckBoxBusOffRecovery";
            this.mCheckBoxBusOffRecovery.UseVisualStyleBackColor = true;
            this.mCheckBoxBusOffRecovery.CheckedChanged += new System.EventHandler(this.OnCheckBoxBusOffRecoveryCheckedChanged);
            // 
            // mCheckBoxLowSpeed
            // 
            resources.ApplyResources(this.mCheckBoxLowSpeed, "mCheckBoxLowSpeed");
            this.mCheckBoxLowSpeed.Name = "mCheckBoxLowSpeed";
            this.mCheckBoxLowSpeed.UseVisualStyleBackColor = true;
            this.mCheckBoxLowSpeed.CheckedChanged += new System.EventHandler(this.OnCheckBoxLowSpeedCheckedChanged);
            // 
            // mCheckBoxExtendedFrame
            // 
            resources.ApplyResources(this.mCheckBoxExtendedFrame, "mCheckBox29bit");
            this.mCheckBoxExtendedFrame.Name = "mCheckBox29bit";
            this.mCheckBoxExtendedFrame.UseVisualStyleBackColor = true;
            // 
            // mCheckBoxStandardFrame
            // 
            resources.ApplyResources(this.mCheckBoxStandardFrame, "mCheckBox11bit");
            this.mCheckBoxStandardFrame.Name = "mCheckBox11bit";
            this.mCheckBoxStandardFrame.UseVisualStyleBackColor = true;
            // 
            // mButtonCancel
            // 
            resources.ApplyResources(this.mButtonCancel, "mButtonCancel");
            this.mButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.mButtonCancel.Name = "mButtonCancel";
            this.mButtonCancel.UseVisualStyleBackColor = true;
            this.mButtonCancel.Click += new System.EventHandler(this.OnButtonCancelClick);
            // 
            // mGroupBoxFrameFormat
            // 
            resources.ApplyResources(this.mGroupBoxFrameFormat, "mGroupBoxFrameFormat");
            this.mGroupBoxFrameFormat.Controls.Add(this.mCheckBoxStandardFrame);
            this.mGroupBoxFrameFormat.Controls.Add(this.mCheckBoxExtendedFrame);
            this.mGroupBoxFrameFormat.Name = "mGroupBoxFrameFormat";
            this.mGroupBoxFrameFormat.TabStop = false;
            // 
            // mGroupBoxBusCoupling
            // 
            resources.ApplyResources(this.mGroupBoxBusCoupling, "mGroupBoxBusCoupling");
            this.mGroupBoxBusCoupling.Controls.Add(this.mCheckBoxLowSpeed);
            this.mGroupBoxBusCoupling.Controls.Add(this.mCheckBoxListenOnly);
            this.mGroupBoxBusCoupling.Name = "mGroupBoxBusCoupling";
            this.mGroupBoxBusCoupling.TabStop = false;
            // 
            // mGroupBoxBusOffRecovery
            // 
            resources.ApplyResources(this.mGroupBoxBusOffRecovery, "mGroupBoxBusOffRecovery");
            this.mGroupBoxBusOffRecovery.Controls.Add(this.mCheckBoxBusOffRecovery);
            this.mGroupBoxBusOffRecovery.Controls.Add(this.mLabelBusOffTimeout);
            this.mGroupBoxBusOffRecovery.Controls.Add(this.mUpDownBusOffTimeout);
            this.mGroupBoxBusOffRecovery.Name = "mGroupBoxBusOffRecovery";
            this.mGroupBoxBusOffRecovery.TabStop = false;
            // 
            // CanSettingsForm
            // 
            this.AcceptButton = this.mButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.mButtonCancel;
            this.Controls.Add(this.mGroupBoxBusOffRecovery);
            this.Controls.Add(this.mGroupBoxBusCoupling);
            this.Controls.Add(this.mGroupBoxFrameFormat);
            this.Controls.Add(this.mGroupBoxBitrate);
            this.Controls.Add(this.mButtonCancel);
            this.Controls.Add(this.mButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CanSettingsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnFormLoad);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.mGroupBoxBitrate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mUpDownBusOffTimeout)).EndInit();
            this.mGroupBoxFrameFormat.ResumeLayout(false);
            this.mGroupBoxFrameFormat.PerformLayout();
            this.mGroupBoxBusCoupling.ResumeLayout(false);
            this.mGroupBoxBusCoupling.PerformLayout();
            this.mGroupBoxBusOffRecovery.ResumeLayout(false);
            this.mGroupBoxBusOffRecovery.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        ///    Gets the instance of the HelpProvider.
        /// </summary>
        public System.Windows.Forms.HelpProvider Help {
            get {
                return this.HelpSettings;
            }
        }

        /// <summary>
        ///    Sets or gets the CAN settings.
        /// </summary>
        public CanSettings Settings {
            get {
                return this.mSettings;
            }
            set {
                this.mSettings = value;
                this.UpdateFormData();
            }
        }

        /// <summary>
        ///    Returns or sets the bus name this dialog is associated with.
        /// </summary>
        public string BusName {
            get {
                return this.mBusName;
            }
            set {
                this.mBusName = value;
            }
        }

        /// <summary>
        ///    The CAN settings.
        /// </summary>
        private CanSettings mSettings;
        /// <summary>
        ///    The bus name this dialog is associated with.
        /// </summary>
        private string mBusName;

        private System.Windows.Forms.Button mButtonOK;
        private System.Windows.Forms.GroupBox mGroupBoxBitrate;
        private System.Windows.Forms.CheckBox mCheckBoxListenOnly;
        private System.Windows.Forms.CheckBox mCheckBoxBusOffRecovery;
        private System.Windows.Forms.CheckBox mCheckBoxLowSpeed;
        private System.Windows.Forms.Button mButtonCancel;
        private Belrilor.Can.Controls.CanBitrateCtrl mBitrateCtrl;
        private System.Windows.Forms.CheckBox mCheckBoxStandardFrame;
        private System.Windows.Forms.CheckBox mCheckBoxExtendedFrame;
        private System.Windows.Forms.NumericUpDown mUpDownBusOffTimeout;
        private System.Windows.Forms.Label mLabelBusOffTimeout;
        private System.Windows.Forms.ToolTip mSettingsTooltip;
        private System.Windows.Forms.GroupBox mGroupBoxFrameFormat;
        private System.Windows.Forms.GroupBox mGroupBoxBusCoupling;
        private System.Windows.Forms.GroupBox mGroupBoxBusOffRecovery;
        private System.Windows.Forms.HelpProvider HelpSettings;

    }
}
