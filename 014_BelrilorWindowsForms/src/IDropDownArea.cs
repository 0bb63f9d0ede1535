using System.Drawing;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an area that drops down at a specified location.
    /// </summary>
    public interface IDropDownArea
    {
        /// <summary>
        /// Shows the area relative to the specified parent control.
        /// </summary>
        /// <param name="parent">The control that owns the area.</param>
        /// <param name="location">The location where the area is shown.</param>
        void Show(Control parent, Point location);

        /// <summary>
        /// Shows the area at the specified location.
        /// </summary>
        /// <param name="location">The location where the area is shown.</param>
        void Show(Point location);

        /// <summary>
        /// Gets a value indicating whether the area is currently shown.
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Closes the area.
        /// </summary>
        void Close();
    }
}
