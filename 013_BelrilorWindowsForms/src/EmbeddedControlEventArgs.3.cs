/*
 * Packages a control with the list view item and subitem index it belongs to, so handlers receive
 * all three through the standard control event arguments.
 */
using System.Windows.Forms;


namespace Belrilor.Windows.Forms
{
    public class EmbeddedControlEventArgs : ControlEventArgs
    {
        public ListViewItem Item
        {
            get;
        }

        public int SubItemIndex
        {
            get;
        }

        public EmbeddedControlEventArgs(Control control, ListViewItem item, int subItemIndex)
            : base(control)
        {
            Item = item;
            SubItemIndex = subItemIndex;
        }
    }
}
