namespace Belrilor.Can.Controls
{
    public partial class PredefinedCanBitTimingsEditCtrl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private CanBitTimingGenericEditCtrl mEditCtrlStandardTiming;
        private CanBitTimingGenericEditCtrl mEditCtrlFastTiming;
        private System.Windows.Forms.GroupBox mGroupBoxHints;
        private CanFdSettingsValidationControl mValidationResultsCtrl;
        private System.Windows.Forms.GroupBox mGroupBoxTimings;
        private System.Windows.Forms.Label mLabelFastTiming;
        private System.Windows.Forms.Label mLabelStandardTiming;

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PredefinedCanBitTimingsEditCtrl));
            this.mEditCtrlStandardTiming = new CanBitTimingGenericEditCtrl();
            this.mEditCtrlFastTiming = new CanBitTimingGenericEditCtrl();
            this.mGroupBoxHints = new System.Windows.Forms.GroupBox();
            this.mValidationResultsCtrl = new CanFdSettingsValidationControl();
            this.mGroupBoxTimings = new System.Windows.Forms.GroupBox();
            this.mLabelFastTiming = new System.Windows.Forms.Label();
            this.mLabelStandardTiming = new System.Windows.Forms.Label();
            this.mGroupBoxHints.SuspendLayout();
            this.mGroupBoxTimings.SuspendLayout();
            this.SuspendLayout();
            // 
            // mEditCtrlStandardTiming
            // 
            resources.ApplyResources(this.mEditCtrlStandardTiming, "mEditCtrlStandardTiming");
            this.mEditCtrlStandardTiming.CanFdCompatibilitySupported = true;
            this.mEditCtrlStandardTiming.Name = "mEditCtrlStandardTiming";
            this.mEditCtrlStandardTiming.Timings = null;
            // 
            // mEditCtrlFastTiming
            // 
            resources.ApplyResources(this.mEditCtrlFastTiming, "mEditCtrlFastTiming");
            this.mEditCtrlFastTiming.CanFdCompatibilitySupported = false;
            this.mEditCtrlFastTiming.Name = "mEditCtrlFastTiming";
            this.mEditCtrlFastTiming.Timings = null;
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
            // mGroupBoxTimings
            // 
            resources.ApplyResources(this.mGroupBoxTimings, "mGroupBoxTimings");
            this.mGroupBoxTimings.Controls.Add(this.mLabelFastTiming);
            this.mGroupBoxTimings.Controls.Add(this.mLabelStandardTiming);
            this.mGroupBoxTimings.Controls.Add(this.mEditCtrlFastTiming);
            this.mGroupBoxTimings.Controls.Add(this.mEditCtrlStandardTiming);
            this.mGroupBoxTimings.Name = "mGroupBoxTimings";
            this.mGroupBoxTimings.TabStop = false;
            // 
            // mLabelFastTiming
            // 
            resources.ApplyResources(this.mLabelFastTiming, "mLabelFastTiming");
            this.mLabelFastTiming.Name = "mLabelFastTiming";
            // 
            // mLabelStandardTiming
            // 
            resources.ApplyResources(this.mLabelStandardTiming, "mLabelStandardTiming");
            this.mLabelStandardTiming.Name = "mLabelStandardTiming";
            // 
            // PredefinedCanBitTimingsEditCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mGroupBoxTimings);
            this.Controls.Add(this.mGroupBoxHints);
            this.Name = "PredefinedCanBitTimingsEditCtrl";
            this.mGroupBoxHints.ResumeLayout(false);
            this.mGroupBoxTimings.ResumeLayout(false);
            this.mGroupBoxTimings.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
