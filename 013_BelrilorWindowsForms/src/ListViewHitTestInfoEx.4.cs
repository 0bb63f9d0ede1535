/*
 * Extends a list view hit-test result with a caller-supplied group, copying the item, subitem and
 * location from an existing result.
 */
using System.Windows.Forms;


namespace Belrilor.Windows.Forms
{
    public class ListViewHitTestInfoEx : ListViewHitTestInfo
    {
        public ListViewGroup Group
        {
            get;
            private set;
        }

        public ListViewHitTestInfoEx(ListViewHitTestInfo info, ListViewGroup group)
            : base(info.Item, info.SubItem, info.Location)
        {
            Group = group;
        }
    }
}
