using System.Windows.Forms;

namespace Belrilor.CodeIsolators.Gui
{
    /// <summary>
    /// Represents a message box, so that callers can replace it.
    /// </summary>
    public interface IMessageBox
    {
        /// <summary>
        /// Shows a message box with the specified text, caption, buttons and icon.
        /// </summary>
        /// <returns>The button the user chose.</returns>
        DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);
    }
}
