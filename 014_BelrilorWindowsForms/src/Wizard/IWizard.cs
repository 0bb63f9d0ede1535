using System.Windows.Forms;

namespace Belrilor.Windows.Forms.Wizard
{
    /// <summary>
    /// Represents a wizard that consists of several <see cref="IWizardPage"/>
    /// implementations.
    /// </summary>
    public interface IWizard
    {
        /// <summary>
        /// Adds the <see cref="IWizardPage"/> instances of this wizard to the
        /// specified wizard sheet.
        /// </summary>
        /// <param name="sheet">
        /// The sheet to which the pages should be added.
        /// </param>
        void AddPagesTo(IWizardSheet sheet);

        /// <summary>
        /// Invoked after every page was processed and the wizard is terminating.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Use <see cref="WizardOperationEventArgs.Cancel"/> to cancel the wizard
        /// is a special failure case occurs, otherwise the wizard will terminate.
        /// </remarks>
        void OnFinishing(object sender, WizardOperationEventArgs e);

        /// <summary>
        /// Invokes this handler when this wizard is canceled by the user.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Warning: The cancel method is called 1x for the wizard and 1x for every page.
        /// Therefore, there are at least to calls and the page instance 'sender' is different
        /// between both!
        /// </remarks>
        void OnCanceling(object sender, WizardOperationEventArgs e);
    }
}
