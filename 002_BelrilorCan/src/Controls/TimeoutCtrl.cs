/*
 * A WinForms control that edits a timeout in milliseconds through a NumericUpDown, whose Value,
 * Minimum, Maximum and Increment hold all the state behind the TimeSpan properties. Setting
 * Timeout clamps against the current bounds, so set TimeoutMin and TimeoutMax first. Changing any
 * bound or the granularity rebuilds the tooltip. Both ValueChanged and Leave on the spinner raise
 * TimeoutChanged.
 */
namespace Belrilor.Can.Controls
{
    [global::System.ComponentModel.DefaultEvent("TimeoutChanged")]
    public class TimeoutCtrl : global::System.Windows.Forms.UserControl
    {
        private global::System.ComponentModel.IContainer components;
        private global::System.Windows.Forms.Panel mPanel;
        private global::System.Windows.Forms.NumericUpDown mUpDownTimeout;
        private global::System.Windows.Forms.Label mLabelTimeout;
        private global::System.Windows.Forms.ToolTip mToolTip;

        /// <summary>
        /// The value is kept as decimal milliseconds in the spinner. The setter clamps before
        /// assigning. For example, with bounds 100 to 5000 ms, a value of 10 s gives Max(100,
        /// 10000) = 10000, then Min(5000, 10000) = 5000.
        /// </summary>
        public global::System.TimeSpan Timeout
        {
            get
            {
                return global::System.TimeSpan.FromMilliseconds((double)this.mUpDownTimeout.Value);
            }
            set
            {
                double milliseconds = global::System.Math.Max(this.TimeoutMin.TotalMilliseconds, value.TotalMilliseconds);
                milliseconds = global::System.Math.Min(this.TimeoutMax.TotalMilliseconds, milliseconds);
                this.mUpDownTimeout.Value = (global::System.Decimal)milliseconds;
            }
        }

        public global::System.TimeSpan TimeoutMin
        {
            get
            {
                return global::System.TimeSpan.FromMilliseconds((double)this.mUpDownTimeout.Minimum);
            }
            set
            {
                this.mUpDownTimeout.Minimum = (global::System.Decimal)value.TotalMilliseconds;
                this.UpdateToolTip();
            }
        }

        public global::System.TimeSpan TimeoutMax
        {
            get
            {
                return global::System.TimeSpan.FromMilliseconds((double)this.mUpDownTimeout.Maximum);
            }
            set
            {
                this.mUpDownTimeout.Maximum = (global::System.Decimal)value.TotalMilliseconds;
                this.UpdateToolTip();
            }
        }

        public global::System.TimeSpan TimeoutGranularity
        {
            get
            {
                return global::System.TimeSpan.FromMilliseconds((double)this.mUpDownTimeout.Increment);
            }
            set
            {
                this.mUpDownTimeout.Increment = (global::System.Decimal)value.TotalMilliseconds;
                this.UpdateToolTip();
            }
        }

        /// <summary>
        /// Also raised when the spinner loses focus, even if its value did not change.
        /// </summary>
        public event global::System.EventHandler TimeoutChanged;

        protected virtual void OnTimeoutChanged()
        {
            global::System.EventHandler eventHandler = this.TimeoutChanged;
            if (eventHandler != null)
            {
                eventHandler(this, new global::System.EventArgs());
            }
        }

        public TimeoutCtrl()
        {
            this.InitializeComponent();
            // Builds the tooltip once from the bounds and increment set by the designer.
            this.UpdateToolTip();
        }

        protected override void OnResize(global::System.EventArgs e)
        {
            // Keeps the inner panel matching the control's size before the base resize logic runs.
            this.mPanel.Size = this.Size;
            base.OnResize(e);
        }

        private void UpdateToolTip()
        {
            string text = string.Format(Belrilor.Can.Localization.TimeoutCtrl_user.ToolTipFormat, (object)this.TimeoutMin, (object)this.TimeoutMax, (object)this.TimeoutGranularity);
            // The format string may hold literal backslash escapes, which are turned into a real
            // tab and newline here.
            text = text.Replace("\\t", "\t");
            text = text.Replace("\\n", "\n");
            this.mToolTip.SetToolTip(this.mUpDownTimeout, text);
        }

        /// <summary>
        /// Hooked to both ValueChanged and Leave, so listeners may get repeated notifications for
        /// one value.
        /// </summary>
        private void OnUpDownTimeoutChanged(object sender, global::System.EventArgs e)
        {
            this.OnTimeoutChanged();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label above the spinner inside a panel that fills the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.mPanel = new global::System.Windows.Forms.Panel();
            this.mUpDownTimeout = new global::System.Windows.Forms.NumericUpDown();
            this.mLabelTimeout = new global::System.Windows.Forms.Label();
            this.mToolTip = new global::System.Windows.Forms.ToolTip(this.components);
            this.mPanel.SuspendLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.mUpDownTimeout).BeginInit();
            this.SuspendLayout();
            this.mPanel.Controls.Add(this.mUpDownTimeout);
            this.mPanel.Controls.Add(this.mLabelTimeout);
            this.mPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.mPanel.Location = new global::System.Drawing.Point(0, 0);
            this.mPanel.Name = "mPanel";
            this.mPanel.Size = new global::System.Drawing.Size(163, 38);
            this.mPanel.TabIndex = 0;
            this.mUpDownTimeout.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
            this.mUpDownTimeout.Location = new global::System.Drawing.Point(0, 16);
            this.mUpDownTimeout.Name = "mUpDownTimeout";
            this.mUpDownTimeout.Size = new global::System.Drawing.Size(163, 22);
            this.mUpDownTimeout.TabIndex = 3;
            this.mUpDownTimeout.ValueChanged += new global::System.EventHandler(this.OnUpDownTimeoutChanged);
            this.mUpDownTimeout.Leave += new global::System.EventHandler(this.OnUpDownTimeoutChanged);
            this.mLabelTimeout.AutoSize = true;
            this.mLabelTimeout.ImeMode = global::System.Windows.Forms.ImeMode.NoControl;
            this.mLabelTimeout.Location = new global::System.Drawing.Point(-3, 0);
            this.mLabelTimeout.Name = "mLabelTimeout";
            this.mLabelTimeout.Size = new global::System.Drawing.Size(85, 13);
            this.mLabelTimeout.TabIndex = 2;
            this.mLabelTimeout.Text = "Timeout (msec):";
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPanel);
            this.Font = new global::System.Drawing.Font("Segoe UI", 8.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.Name = "TimeoutCtrl";
            this.Size = new global::System.Drawing.Size(163, 38);
            this.mPanel.ResumeLayout(false);
            this.mPanel.PerformLayout();
            ((global::System.ComponentModel.ISupportInitialize)this.mUpDownTimeout).EndInit();
            this.ResumeLayout(false);
        }
    }
}
