using System.Windows.Forms;

namespace Belrilor.CodeIsolators.Gui
{
    /// <summary>
    /// Represents the help system, so that callers can replace it.
    /// </summary>
    public interface IHelp
    {
        /// <summary>
        /// Shows the help file at the specified URL at the element that the navigator names.
        /// </summary>
        /// <param name="parent">The control that is the parent of the help dialog.</param>
        /// <param name="url">The path and name of the help file.</param>
        /// <param name="navigator">The element of the help file to show.</param>
        void ShowHelp(Control parent, string url, HelpNavigator navigator);
    }
}
