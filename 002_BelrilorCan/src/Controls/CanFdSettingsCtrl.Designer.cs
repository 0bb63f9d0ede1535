namespace Belrilor.Can.Controls
{
	partial class CanFdSettingsCtrl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel mPanel;
		private System.Windows.Forms.GroupBox mGroupBoxTiming;
		private CanFdBitTimingCtrl mBitTimingCtrl;
		private System.Windows.Forms.GroupBox mGroupBoxBusOff;
		private System.Windows.Forms.GroupBox mGroupBoxBusCoupling;
		private System.Windows.Forms.GroupBox mGroupBoxFrameFormat;
		private TimeoutCtrl mTimeoutBusOffCtrl;
		private System.Windows.Forms.CheckBox mCheckBoxBusOff;
		private System.Windows.Forms.CheckBox mCheckBoxListenOnly;
		private System.Windows.Forms.CheckBox mCheckBoxLowSpeed;
		private System.Windows.Forms.CheckBox mCheckBoxExtFormat;
		private System.Windows.Forms.CheckBox mCheckBoxStdFormat;
		private System.Windows.Forms.CheckBox mCheckBoxErrorFrameDetection;
		private System.Windows.Forms.GroupBox mGroupBoxHints;
		private CanFdSettingsValidationControl mValidationResultsCtrl;

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanFdSettingsCtrl));
			this.mPanel = new System.Windows.Forms.Panel();
			this.mGroupBoxHints = new System.Windows.Forms.GroupBox();
			this.mValidationResultsCtrl = new CanFdSettingsValidationControl();
			this.mGroupBoxBusOff = new System.Windows.Forms.GroupBox();
			this.mTimeoutBusOffCtrl = new TimeoutCtrl();
			this.mCheckBoxBusOff = new System.Windows.Forms.CheckBox();
			this.mGroupBoxBusCoupling = new System.Windows.Forms.GroupBox();
			this.mCheckBoxErrorFrameDetection = new System.Windows.Forms.CheckBox();
			this.mCheckBoxListenOnly = new System.Windows.Forms.CheckBox();
			this.mCheckBoxLowSpeed = new System.Windows.Forms.CheckBox();
			this.mGroupBoxFrameFormat = new System.Windows.Forms.GroupBox();
			this.mCheckBoxExtFormat = new System.Windows.Forms.CheckBox();
			this.mCheckBoxStdFormat = new System.Windows.Forms.CheckBox();
			this.mGroupBoxTiming = new System.Windows.Forms.GroupBox();
			this.mBitTimingCtrl = new CanFdBitTimingCtrl();
			this.mPanel.SuspendLayout();
			this.mGroupBoxHints.SuspendLayout();
			this.mGroupBoxBusOff.SuspendLayout();
			this.mGroupBoxBusCoupling.SuspendLayout();
			this.mGroupBoxFrameFormat.SuspendLayout();
			this.mGroupBoxTiming.SuspendLayout();
			this.SuspendLayout();
			// 
			// mPanel
			// 
			resources.ApplyResources(this.mPanel, "mPanel");
			this.mPanel.Controls.Add(this.mGroupBoxHints);
			this.mPanel.Controls.Add(this.mGroupBoxBusOff);
			this.mPanel.Controls.Add(this.mGroupBoxBusCoupling);
			this.mPanel.Controls.Add(this.mGroupBoxFrameFormat);
			this.mPanel.Controls.Add(this.mGroupBoxTiming);
			this.mPanel.Name = "mPanel";
			// 
			// mGroupBoxHints
			// 
			resources.ApplyResources(this.mGroupBoxHints, "mGroupBoxHints");
			this.mGroupBoxHints.Controls.Add(this.mValidationResultsCtrl);
			this.mGroupBoxHints.Name = "mGroupBoxHints";
			this.mGroupBoxHints.TabStop = false;
			// 
			// mValidationResultsCtrl
			// 
			resources.ApplyResources(this.mValidationResultsCtrl, "mValidationResultsCtrl");
			this.mValidationResultsCtrl.BackColor = System.Drawing.SystemColors.Control;
			this.mValidationResultsCtrl.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mValidationResultsCtrl.Name = "mValidationResultsCtrl";
			this.mValidationResultsCtrl.Settings = null;
			// 
			// mGroupBoxBusOff
			// 
			resources.ApplyResources(this.mGroupBoxBusOff, "mGroupBoxBusOff");
			this.mGroupBoxBusOff.Controls.Add(this.mTimeoutBusOffCtrl);
			this.mGroupBoxBusOff.Controls.Add(this.mCheckBoxBusOff);
			this.mGroupBoxBusOff.Name = "mGroupBoxBusOff";
			this.mGroupBoxBusOff.TabStop = false;
			// 
			// mTimeoutBusOffCtrl
			// 
			resources.ApplyResources(this.mTimeoutBusOffCtrl, "mTimeoutBusOffCtrl");
			this.mTimeoutBusOffCtrl.Name = "mTimeoutBusOffCtrl";
			this.mTimeoutBusOffCtrl.Timeout = System.TimeSpan.Parse("00:00:00");
			this.mTimeoutBusOffCtrl.TimeoutGranularity = System.TimeSpan.Parse("00:00:00.0010000");
			this.mTimeoutBusOffCtrl.TimeoutMax = System.TimeSpan.Parse("00:00:00.1000000");
			this.mTimeoutBusOffCtrl.TimeoutMin = System.TimeSpan.Parse("00:00:00");
			this.mTimeoutBusOffCtrl.TimeoutChanged += new System.EventHandler(this.TimeoutCtrl_TimeoutChanged);
			// 
			// mCheckBoxBusOff
			// 
			resources.ApplyResources(this.mCheckBoxBusOff, "mCheckBoxBusOff");
			this.mCheckBoxBusOff.Name = "mCheckBoxBusOff";
			this.mCheckBoxBusOff.UseVisualStyleBackColor = true;
			this.mCheckBoxBusOff.CheckedChanged += new System.EventHandler(this.CanOperationModes_CheckedChanged6);
			// 
			// mGroupBoxBusCoupling
			// 
			resources.ApplyResources(this.mGroupBoxBusCoupling, "mGroupBoxBusCoupling");
			this.mGroupBoxBusCoupling.Controls.Add(this.mCheckBoxErrorFrameDetection);
			this.mGroupBoxBusCoupling.Controls.Add(this.mCheckBoxListenOnly);
			this.mGroupBoxBusCoupling.Controls.Add(this.mCheckBoxLowSpeed);
			this.mGroupBoxBusCoupling.Name = "mGroupBoxBusCoupling";
			this.mGroupBoxBusCoupling.TabStop = false;
			// 
			// mCheckBoxErrorFrameDetection
			// 
			resources.ApplyResources(this.mCheckBoxErrorFrameDetection, "mCheckBoxErrorFrameDetection");
			this.mCheckBoxErrorFrameDetection.Name = "mCheckBoxErrorFrameDetection";
			this.mCheckBoxErrorFrameDetection.UseVisualStyleBackColor = true;
			this.mCheckBoxErrorFrameDetection.CheckedChanged += new System.EventHandler(this.CanOperationModes_CheckedChanged4);
			// 
			// mCheckBoxListenOnly
			// 
			resources.ApplyResources(this.mCheckBoxListenOnly, "mCheckBoxListenOnly");
			this.mCheckBoxListenOnly.Name = "mCheckBoxListenOnly";
			this.mCheckBoxListenOnly.UseVisualStyleBackColor = true;
			this.mCheckBoxListenOnly.CheckedChanged += new System.EventHandler(this.CanOperationModes_CheckedChanged3);
			// 
			// mCheckBoxLowSpeed
			// 
			resources.ApplyResources(this.mCheckBoxLowSpeed, "mCheckBoxLowSpeed");
			this.mCheckBoxLowSpeed.Name = "mCheckBoxLowSpeed";
			this.mCheckBoxLowSpeed.UseVisualStyleBackColor = true;
			this.mCheckBoxLowSpeed.CheckedChanged += new System.EventHandler(this.CanOperationModes_CheckedChanged5);
			// 
			// mGroupBoxFrameFormat
			// 
			resources.ApplyResources(this.mGroupBoxFrameFormat, "mGroupBoxFrameFormat");
			this.mGroupBoxFrameFormat.Controls.Add(this.mCheckBoxExtFormat);
			this.mGroupBoxFrameFormat.Controls.Add(this.mCheckBoxStdFormat);
			this.mGroupBoxFrameFormat.Name = "mGroupBoxFrameFormat";
			this.mGroupBoxFrameFormat.TabStop = false;
			// 
			// mCheckBoxExtFormat
			// 
			resources.ApplyResources(this.mCheckBoxExtFormat, "mCheckBoxExtFormat");
			this.mCheckBoxExtFormat.Name = "mCheckBoxExtFormat";
			this.mCheckBoxExtFormat.UseVisualStyleBackColor = true;
			this.mCheckBoxExtFormat.CheckedChanged += new System.EventHandler(this.CanOperationModes_CheckedChanged2);
			// 
			// mCheckBoxStdFormat
			// 
			resources.ApplyResources(this.mCheckBoxStdFormat, "mCheckBoxStdFormat");
			this.mCheckBoxStdFormat.Name = "mCheckBoxStdFormat";
			this.mCheckBoxStdFormat.UseVisualStyleBackColor = true;
			this.mCheckBoxStdFormat.CheckedChanged += new System.EventHandler(this.CanOperationModes_CheckedChanged);
			// 
			// mGroupBoxTiming
			// 
			resources.ApplyResources(this.mGroupBoxTiming, "mGroupBoxTiming");
			this.mGroupBoxTiming.Controls.Add(this.mBitTimingCtrl);
			this.mGroupBoxTiming.Name = "mGroupBoxTiming";
			this.mGroupBoxTiming.TabStop = false;
			// 
			// mBitTimingCtrl
			// 
			resources.ApplyResources(this.mBitTimingCtrl, "mBitTimingCtrl");
			this.mBitTimingCtrl.AutoDetectSupported = true;
			this.mBitTimingCtrl.AutoDetectTimeoutGranularity = System.TimeSpan.Parse("00:00:00.0010000");
			this.mBitTimingCtrl.AutoDetectTimeoutMax = System.TimeSpan.Parse("00:00:10");
			this.mBitTimingCtrl.AutoDetectTimeoutMin = System.TimeSpan.Parse("00:00:00.0010000");
			this.mBitTimingCtrl.ControllerProperties = null;
			this.mBitTimingCtrl.FlexibleDataRateSwitchReadOnly = false;
			this.mBitTimingCtrl.Name = "mBitTimingCtrl";
			this.mBitTimingCtrl.OnlyLowSpeed = false;
			// 
			// CanFdSettingsCtrl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mPanel);
			this.Name = "CanFdSettingsCtrl";
			this.mPanel.ResumeLayout(false);
			this.mGroupBoxHints.ResumeLayout(false);
			this.mGroupBoxBusOff.ResumeLayout(false);
			this.mGroupBoxBusOff.PerformLayout();
			this.mGroupBoxBusCoupling.ResumeLayout(false);
			this.mGroupBoxBusCoupling.PerformLayout();
			this.mGroupBoxFrameFormat.ResumeLayout(false);
			this.mGroupBoxFrameFormat.PerformLayout();
			this.mGroupBoxTiming.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
