using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents a handler that starts the help viewer application with a specified help file.
    /// </summary>
    public interface IOnlineHelpManager
    {
        /// <summary>
        /// Invokes the appropriate method to show the specified help file.
        /// </summary>
        /// <param name="parent">The control that calls the method.</param>
        void ShowHelpFile(Control parent);
    }
}
