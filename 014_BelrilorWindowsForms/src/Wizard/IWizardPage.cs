using System.Windows.Forms;
using System.ComponentModel;

namespace Belrilor.Windows.Forms.Wizard
{
    /// <summary>
    /// Represents a single page of a wizard. The event handlers of the page
    /// are called by the wizard when an operation is performed on the page.
    /// </summary>
    /// <remarks>
    /// The wizard pass through the wizard pages in a defined order 1 to n shown
    /// as follows:
    /// <list type="number">
    /// <item>
    /// For the first page according to the left page list: 
    /// call <see cref="OnEnterByNext"/> for the first page of the wizard (WPFirst) 
    /// </item>
    /// <item>
    /// For all pages between first and last page according to the pages list:
    /// call <see cref="OnEnterByNext"/> for the current page
    /// </item>
    /// <item>
    /// For the last page according to the pages list:
    /// call <see cref="OnEnterByNext"/> for the last page of the wizard (WPLast).
    /// </item>
    /// <item>
    /// 1. exit clicking on Next-button:  
    /// Call <see cref="OnNext"/> for current page
    /// 1.1  If the wizard is leaving the last page of the wizard, the wizard is
    /// finished with the Next button that will act as Ok button (exit the wizard).
    /// </item>
    /// <item>
    /// 2. exit clicking on Back-button:
    /// Call <see cref="OnBack"/> for current page
    /// If current page &lt;&gt; first page
    /// Go to the last page and call <see cref="OnEnterByBack"/> for the previous
    /// page, otherwise the wizard is canceled by pressing of the back button
    /// at the first page.
    /// <para>
    /// Call this procedure recursively for all pages before the current page. This
    /// recurison can be stopped by setting the <see cref="WizardOperationEventArgs.Cancel"/> flag and it will
    /// end with the first page of the wizard
    /// </para>
    /// </item>
    /// <item>
    /// 3. exit clicking on cancel button:
    /// Call <see cref="OnCancel"/> for current page but jump to the last page for 
    /// cleanup (note 1).
    /// </item>
    /// </list>
    /// </remarks>
    /// <note id="1">This jump avoids round trips from several pages. For instance,
    /// if you modify some hardware during your wizard operation, this operation can
    /// be rolled back at the end of the wizard.</note>
    public interface IWizardPage : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets thte title of the <see cref="Page"/>.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gets the subtitle of the <see cref="Page"/>.
        /// </summary>
        string Subtitle { get; }

        /// <summary>
        /// Gets the page that is displayed on the wizard sheet.
        /// </summary>
        Control Page { get; }

        /// <summary>
        /// Invoked when this page is entered by pressing the Next button.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Use <see cref="WizardOperationEventArgs.Cancel"/> to cancel the operation, otherwise
        /// the wizard will display this page.
        /// </remarks>
        void OnEnterByNext(object sender, WizardOperationEventArgs e);

        /// <summary>
        /// Invoked when this page is entered by pressing the Back button.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Use <see cref="WizardOperationEventArgs.Cancel"/> to cancel the operation, otherwise
        /// the wizard will display this page.
        /// </remarks>
        void OnEnterByBack(object sender, WizardOperationEventArgs e);

        /// <summary>
        /// Invoked when this page and the wizard is canceled by the user.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Warning: The cancel method is called 1x for the wizard and 1x for every page.
        /// Therefore, there are at least to calls and the page instance 'sender' is different
        /// between both!
        /// </remarks>
        void OnCancel(object sender, WizardOperationEventArgs e);

        /// <summary>
        /// Invoked when the wizard is leaving this page by pressing the Next button.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Use <see cref="WizardOperationEventArgs.Cancel"/> to cancel the operation, otherwise
        /// the wizard will display the next page.
        /// </remarks>
        void OnNext(object sender, WizardOperationEventArgs e);

        /// <summary>
        /// Invoked when the wizard is leaving this page by pressing the Back button.
        /// </summary>
        /// <param name="sender">The context causing the event.</param>
        /// <param name="e">The arguments for this event.</param>
        /// <remarks>
        /// Use <see cref="WizardOperationEventArgs.Cancel"/> to cancel the operation, otherwise
        /// the wizard will display the previous page.
        /// </remarks>
        void OnBack(object sender, WizardOperationEventArgs e);

        /// <summary>
        /// Gets a value indicating whether the Next button is enabled on this page.
        /// </summary>
        bool NextButtonEnabled { get; }

        /// <summary>
        /// Gets a value indicating whether the Back button is enabled on this page.
        /// </summary>
        bool BackButtonEnabled { get; }
    }
}
