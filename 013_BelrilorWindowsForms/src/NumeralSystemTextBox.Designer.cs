namespace Belrilor.Windows.Forms
{
	partial class NumeralSystemTextBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumeralSystemTextBox));
			this.inputTextBox = new System.Windows.Forms.TextBox();
			this.radixContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.radixLabel = new System.Windows.Forms.LinkLabel();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// inputTextBox
			// 
			resources.ApplyResources(this.inputTextBox, "inputTextBox");
			this.inputTextBox.Name = "inputTextBox";
			this.inputTextBox.TextChanged += new System.EventHandler(this.inputTextBox_TextChanged);
			this.inputTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inputTextBox_KeyPress);
			// 
			// radixContextMenuStrip
			// 
			this.radixContextMenuStrip.Name = "radixContextMenuStrip";
			resources.ApplyResources(this.radixContextMenuStrip, "radixContextMenuStrip");
			// 
			// radixLabel
			// 
			resources.ApplyResources(this.radixLabel, "radixLabel");
			this.radixLabel.ContextMenuStrip = this.radixContextMenuStrip;
			this.radixLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.radixLabel.Name = "radixLabel";
			this.radixLabel.TabStop = true;
			this.radixLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.radixLabel_LinkClicked);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// NumeralSystemTextBox
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radixLabel);
			this.Controls.Add(this.inputTextBox);
			this.Name = "NumeralSystemTextBox";
			this.Resize += new System.EventHandler(this.NumeralSystemTextBox_Resize);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox inputTextBox;
		private System.Windows.Forms.LinkLabel radixLabel;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.ContextMenuStrip radixContextMenuStrip;
	}
}
