namespace Belrilor.Can.Controls {

    partial class CanBitTimingCtrl {

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel mPanel;
        private System.Windows.Forms.ComboBox mComboTimings;
        private System.Windows.Forms.ToolTip mToolTip;
        private CanBitTimingRawCtrl mTimingRaw;
        private CanBitTimingGenericCtrl mTimingGeneric;
        private System.Windows.Forms.Panel mPanelTiming;
        private System.Windows.Forms.Button mButtonEdit;

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanBitTimingCtrl));
            this.mPanel = new System.Windows.Forms.Panel();
            this.mButtonEdit = new System.Windows.Forms.Button();
            this.mPanelTiming = new System.Windows.Forms.Panel();
            this.mTimingRaw = new CanBitTimingRawCtrl();
            this.mTimingGeneric = new CanBitTimingGenericCtrl();
            this.mComboTimings = new System.Windows.Forms.ComboBox();
            this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mPanel.SuspendLayout();
            this.mPanelTiming.SuspendLayout();
            this.SuspendLayout();
            // 
            // mPanel
            // 
            resources.ApplyResources(this.mPanel, "mPanel");
            this.mPanel.Controls.Add(this.mButtonEdit);
            this.mPanel.Controls.Add(this.mPanelTiming);
            this.mPanel.Controls.Add(this.mComboTimings);
            this.mPanel.Name = "mPanel";
            this.mToolTip.SetToolTip(this.mPanel, resources.GetString("mPanel.ToolTip"));
            // 
            // mButtonEdit
            // 
            resources.ApplyResources(this.mButtonEdit, "mButtonEdit");
            this.mButtonEdit.Image = global::Belrilor.Can.Properties.Resources.Edit_16x;
            this.mButtonEdit.Name = "mButtonEdit";
            this.mToolTip.SetToolTip(this.mButtonEdit, resources.GetString("mButtonEdit.ToolTip"));
            this.mButtonEdit.UseVisualStyleBackColor = true;
            this.mButtonEdit.Click += new System.EventHandler(this.mButtonEdit_Click);
            // 
            // mPanelTiming
            // 
            resources.ApplyResources(this.mPanelTiming, "mPanelTiming");
            this.mPanelTiming.Controls.Add(this.mTimingRaw);
            this.mPanelTiming.Controls.Add(this.mTimingGeneric);
            this.mPanelTiming.Name = "mPanelTiming";
            this.mToolTip.SetToolTip(this.mPanelTiming, resources.GetString("mPanelTiming.ToolTip"));
            // 
            // mTimingRaw
            // 
            resources.ApplyResources(this.mTimingRaw, "mTimingRaw");
            this.mTimingRaw.Name = "mTimingRaw";
            this.mToolTip.SetToolTip(this.mTimingRaw, resources.GetString("mTimingRaw.ToolTip"));
            // 
            // mTimingGeneric
            // 
            resources.ApplyResources(this.mTimingGeneric, "mTimingGeneric");
            this.mTimingGeneric.Name = "mTimingGeneric";
            this.mToolTip.SetToolTip(this.mTimingGeneric, resources.GetString("mTimingGeneric.ToolTip"));
            // 
            // mComboTimings
            // 
            resources.ApplyResources(this.mComboTimings, "mComboTimings");
            this.mComboTimings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mComboTimings.FormattingEnabled = true;
            this.mComboTimings.Name = "mComboTimings";
            this.mToolTip.SetToolTip(this.mComboTimings, resources.GetString("mComboTimings.ToolTip"));
            this.mComboTimings.SelectedIndexChanged += new System.EventHandler(this.mComboTimings_SelectedIndexChanged);
            // 
            // CanBitTimingCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPanel);
            this.Name = "CanBitTimingCtrl";
            this.mToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.CanBitTimingCtrl_Load);
            this.mPanel.ResumeLayout(false);
            this.mPanelTiming.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
