using Belrilor.CodeIsolators.Gui;

namespace Belrilor.Lin.Contract.Dialogs
{
    /// <summary>
    /// Represents a dialog that shows and edits LIN settings.
    /// </summary>
    public interface ILinSettingsForm : IDialog
    {
        /// <summary>
        /// Gets or sets the LIN settings of the dialog.
        /// </summary>
        ILinSettings Settings { get; set; }
    }
}
