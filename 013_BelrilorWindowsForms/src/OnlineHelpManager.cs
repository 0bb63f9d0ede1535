namespace Belrilor.Windows.Forms
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using Belrilor.CodeIsolators.Gui;

    /// <summary>
    /// Manages the online help for the supported forms of
    /// Microsoft CHM based help.
    /// </summary>
    public class OnlineHelpManager : IOnlineHelpManager
    {
        /// <summary>
        /// Every call goes through this abstraction rather than the static Help class, and it is
        /// never null after construction.
        /// </summary>
        private readonly IHelp _help;
        private readonly string _helpNamespace;

        /// <summary>
        /// Initializes a new OnlineHelpManager instance.
        /// </summary>
        /// <param name="help">
        /// Low level satellite assembly to handle <see cref="T:System.Windows.Forms.Help"/>.
        /// </param>
        /// <param name="helpNamespace">
        /// The namespace of the help to display.
        /// </param>
        public OnlineHelpManager(IHelp help, string helpNamespace)
        {
            if (help == null)
                throw new ArgumentNullException("help");
            // An empty string passes this check; only null is rejected.
            if (helpNamespace == null)
                throw new ArgumentNullException("helpNamespace");

            _help = help;
            _helpNamespace = helpNamespace;
        }

        /// <summary>
        /// Shows the help file for the specified parent control.
        /// </summary>
        /// <param name="parent">
        /// Control for which to display the help file.
        /// </param>
        [SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void ShowHelpFile(Control parent)
        {
            // Checked here so a null parent fails before the help service is called.
            if (parent == null)
                throw new ArgumentNullException("parent");

            // Always opens at the table of contents; no topic or keyword is passed.
            _help.ShowHelp(parent, _helpNamespace, HelpNavigator.TableOfContents);
        }
    }
}
