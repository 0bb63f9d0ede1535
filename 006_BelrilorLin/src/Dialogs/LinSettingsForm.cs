/*
 * Shows a LIN settings control in a dialog with OK and Cancel buttons. Settings reads and writes
 * straight through to the hosted control, so the form keeps no copy of its own. The constructor
 * builds everything from resources, and the IDialog members forward to the Form's own Show and
 * ShowDialog.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Belrilor.CodeIsolators.Gui;
using Belrilor.Lin.Contract;
using Belrilor.Lin.Contract.Dialogs;

namespace Belrilor.Lin.Dialogs {
  /// <summary>
  /// Helper form for showing the LinSettingsControl.
  /// </summary>
  [Category("LIN")]
  public class LinSettingsForm : Form, ILinSettingsForm, IDialog {

    private IContainer components;
    private Button mButtonCancel;
    private Button mButtonOk;
    private HelpProvider mHelpProvider;
    private Belrilor.Lin.Controls.LinSettingsControl mSettingsControl;

#region Public Properties

    /// <summary>
    /// The form's help-provider.
    /// </summary>
    public HelpProvider Help {
      get { return mHelpProvider; }
    }

    /// <summary>
    /// The LIN settings of this form.
    /// </summary>
    [Category("LIN")]
    public ILinSettings Settings {
      // Returns whatever the control holds, so values edited in the dialog are visible here after
      // it closes.
      get { return mSettingsControl.Settings; }
      set { mSettingsControl.Settings = value; }
    }

#endregion // Public Properties

#region Public Methods

    /// <summary>
    /// Create a new LINSettingsForm.
    /// </summary>
    public LinSettingsForm () {
      InitializeComponent();
    }

#endregion // Public Methods

#region Protected Methods

    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }

      base.Dispose(disposing);
    }

#endregion // Protected Methods

#region Windows Form Designer generated code

    /// <summary>
    /// The buttons' DialogResult values, together with AcceptButton and CancelButton, let Enter or
    /// Escape end ShowDialog with OK or Cancel without any click handlers.
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinSettingsForm));
      this.mButtonCancel = new Button();
      this.mButtonOk = new Button();
      this.mHelpProvider = new HelpProvider();
      this.mSettingsControl = new Belrilor.Lin.Controls.LinSettingsControl();
      this.SuspendLayout();
      // 
      // mButtonCancel
      // 
      resources.ApplyResources(this.mButtonCancel, "mButtonCancel");
      this.mButtonCancel.DialogResult = DialogResult.Cancel;
      this.mButtonCancel.Name = "mButtonCancel";
      this.mHelpProvider.SetShowHelp(this.mButtonCancel, ((bool)(resources.GetObject("mButtonCancel.ShowHelp"))));
      this.mButtonCancel.UseVisualStyleBackColor = true;
      // 
      // mButtonOk
      // 
      resources.ApplyResources(this.mButtonOk, "mButtonOk");
      this.mButtonOk.DialogResult = DialogResult.OK;
      this.mButtonOk.Name = "mButtonOk";
      this.mHelpProvider.SetShowHelp(this.mButtonOk, ((bool)(resources.GetObject("mButtonOk.ShowHelp"))));
      this.mButtonOk.UseVisualStyleBackColor = true;
      // 
      // mSettingsControl
      // 
      resources.ApplyResources(this.mSettingsControl, "mSettingsControl");
      this.mSettingsControl.Name = "mSettingsControl";
      this.mHelpProvider.SetShowHelp(this.mSettingsControl, ((bool)(resources.GetObject("mSettingsControl.ShowHelp"))));
      // 
      // LinSettingsForm
      // 
      this.AcceptButton = this.mButtonOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.mButtonCancel;
      this.Controls.Add(this.mSettingsControl);
      this.Controls.Add(this.mButtonOk);
      this.Controls.Add(this.mButtonCancel);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LinSettingsForm";
      this.mHelpProvider.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.ResumeLayout(false);
    }
#endregion Windows Form Designer generated code

#region IDialog Members

    /// <summary>
    /// Displays a modeless dialog.
    /// </summary>
    /// <see cref="IDialog.Show()"/>
    void IDialog.Show () {
      // Inside the class this call binds to Form.Show, not back to this explicit member, so it
      // does not recurse.
      this.Show();
    }

    /// <see cref="IDialog.Show(IWin32Window)"/>
    void IDialog.Show (IWin32Window owner) {
      this.Show(owner);
    }

    /// <see cref="IDialog.ShowDialog()"/>
    DialogResult IDialog.ShowDialog () {
      // The result comes from whichever button closed the form, and callers read Settings
      // afterwards.
      return this.ShowDialog();
    }

    /// <see cref="IDialog.ShowDialog(IWin32Window)"/>
    DialogResult IDialog.ShowDialog (IWin32Window owner) {
      return this.ShowDialog(owner);
    }

#endregion // IDialog Members
  }
}
