using System.Windows.Forms;

namespace Belrilor.CodeIsolators.Gui
{
    /// <summary>
    /// Represents a dialog that can be shown modeless or modal.
    /// </summary>
    public interface IDialog
    {
        /// <summary>
        /// Shows the dialog modeless.
        /// </summary>
        void Show();

        /// <summary>
        /// Shows the dialog modeless with the specified owner.
        /// </summary>
        /// <param name="owner">The owner of the dialog.</param>
        void Show(IWin32Window owner);

        /// <summary>
        /// Shows the dialog modal.
        /// </summary>
        /// <returns>The result of the dialog.</returns>
        DialogResult ShowDialog();

        /// <summary>
        /// Shows the dialog modal with the specified owner.
        /// </summary>
        /// <param name="owner">The owner of the dialog.</param>
        /// <returns>The result of the dialog.</returns>
        DialogResult ShowDialog(IWin32Window owner);
    }
}
