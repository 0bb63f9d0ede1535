using System;

namespace Belrilor.Windows.Forms.Wizard
{
    /// <summary>
    /// Describes the data that is passed by all wizard operation events. This
    /// class is mainly used by the invocation of the IWizardPage's OnBack,
    /// OnNext, OnCancel and OnFinish methodes but it is also used by
    /// IWizard.OnFinishing and IWizard.OnCanceling.
    /// </summary>
    public class WizardOperationEventArgs : EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the according operation (next, back,
        /// finish, cancel, error) should be canceled or not. See remarks about which
        /// possibilities exists in which cases.
        /// </summary>
        /// <remarks>
        /// Following combinations are allowed:
        /// Entry:
        /// Set only Cancel to true. The current page is not entered. Another entry
        /// operation is not rerun.
        /// 
        /// Back:
        /// Do not access the GUI of the page. Setting cancel to false has no effect:
        /// This is as intended. If something is wrong on the current page then
        /// something went wrong with the pages order. The programmer simply should
        /// fix his error.
        /// 
        /// Finish/Cancel (of the wizard):
        /// Set only Cancel to true.
        /// 
        /// Next:
        /// Just do not navigate to the next page when canceling the wizard at any
        /// page.
        /// </remarks>
        public bool Cancel { get; set; }

        #endregion

    }
}
