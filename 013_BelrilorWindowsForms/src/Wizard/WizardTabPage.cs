using System.Windows.Forms;

namespace Belrilor.Windows.Forms.Wizard
{
  /// <summary>
  /// A tab page of the <see cref="WizardDialog"/> that shows the control of an <see cref="IWizardPage"/>
  /// </summary>
  public class WizardTabPage : TabPage
  {
    #region Private fields
    /// <summary>
    /// The wizard page shown on this tab page
    /// </summary>
    private IWizardPage mWizardPage;
    #endregion

    #region Public properties
    /// <summary>
    /// Gets the wizard page shown on this tab page
    /// </summary>
    public IWizardPage WizardPage
    {
      get
      {
        return this.mWizardPage;
      }
    }
    #endregion

    #region Protected methods
    /// <summary>
    /// Releases the tab page. The control of the wizard page belongs to the page and is not disposed.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.Controls.Remove(this.mWizardPage.Page);
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="WizardTabPage"/> class.
    /// </summary>
    /// <param name="wizardPage">The wizard page to show.</param>
    public WizardTabPage(IWizardPage wizardPage)
      : base(wizardPage.Title)
    {
      this.mWizardPage = wizardPage;
      wizardPage.Page.Dock = DockStyle.Fill;
      this.Controls.Add(wizardPage.Page);
    }
    #endregion
  }
}
