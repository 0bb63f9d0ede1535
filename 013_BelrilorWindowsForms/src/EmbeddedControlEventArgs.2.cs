/*
 * Event data that ties a control to a ListViewItem and sub-item index; the base ControlEventArgs
 * holds the control, and only this assembly can reassign the added properties.
 */
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    public class EmbeddedControlEventArgs : ControlEventArgs
    {
        /// <summary>
        /// The item and subItemIndex are stored without any checks.
        /// </summary>
        public EmbeddedControlEventArgs(Control control, ListViewItem item, int subItemIndex)
            : base(control)
        {
            Item = item;
            SubItemIndex = subItemIndex;
        }

        public ListViewItem Item
        {
            get;
            internal set;
        }

        public int SubItemIndex
        {
            get;
            internal set;
        }
    }
}
