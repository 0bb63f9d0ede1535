using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Provides a service for associating ToolTips with Controls.
    /// </summary>
    public interface IToolTipProvider
    {
        /// <summary>
        /// Sets the descriptive text displayed when the mouse pointer rests
        /// on a control.
        /// </summary>
        /// <param name="control">The <see cref="Control"/> to associate
        /// <paramref name="text"/> with.</param>
        /// <param name="text">The descriptive text to associate with
        /// <paramref name="control"/>.</param>
        void SetToolTip(Control control, string text);
    }
}
