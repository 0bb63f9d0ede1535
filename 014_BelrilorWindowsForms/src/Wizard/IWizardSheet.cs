using System.Collections.Generic;

namespace Belrilor.Windows.Forms.Wizard
{
    /// <summary>
    /// Represents the visible sheet of a wizard where each page is shown as
    /// a single component.
    /// </summary>
    public interface IWizardSheet
    {
        /// <summary>
        /// Gets a reference to the IWizardPages that are shown by this sheet.
        /// </summary>
        IList<IWizardPage> Pages { get; }
    }
}
