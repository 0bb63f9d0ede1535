#region Using Directives

using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

namespace Belrilor.Windows.Forms
{
    public class ToolStripSpringTextBox : ToolStripTextBox
    {
        #region Constructors

        public ToolStripSpringTextBox()
            : base()
        { }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Widens the box to fill the strip's free width, shared equally among all visible spring
        /// boxes.
        /// </summary>
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Use the default size on the overflow menu or on a vertical ToolStrip.
            if ((IsOnOverflow) || (this.Owner.Orientation == Orientation.Vertical))
            {
                return DefaultSize;
            }

            // Start with the display width of the owning ToolStrip.
            int width = this.Owner.DisplayRectangle.Width;

            // Subtract the overflow button if it is displayed.
            if (this.Owner.OverflowButton.Visible)
            {
                width = width - (this.Owner.OverflowButton.Width + this.Owner.OverflowButton.Margin.Horizontal);
            }

            // Find the number of ToolStripSpringTextBox items on the ToolStrip.
            int springBoxCount = 0;

            // Spring boxes subtract only their margins, so the width left over is the space they
            // share.
            foreach (ToolStripItem item in this.Owner.Items)
            {
                // Ignore items on the overflow menu and hidden items.
                if ((item.IsOnOverflow) || (!item.Visible))
                {
                    continue;
                }

                if (item is ToolStripSpringTextBox)
                {
                    // For ToolStripSpringTextBox items, increment the count
                    // and subtract only their margins.
                    springBoxCount++;
                    width = width - item.Margin.Horizontal;
                }
                else
                {
                    // For all other items, subtract the item width from the total 
                    // available width.
                    width = width - (item.Width + item.Margin.Horizontal);
                }
            }

            // Example: 600 pixels left over and 2 spring boxes gives 300 each. The width can come
            // out zero or negative when the other items already fill the strip.
            if (springBoxCount > 1)
            {
                width /= springBoxCount;
            }

            // Return the preferred size.
            Size size = base.GetPreferredSize(constrainingSize);
            // Only the width is overridden; the height stays as the base text box reports it.
            size.Width = width;
            return size;
        }

        #endregion Methods
    }
}
