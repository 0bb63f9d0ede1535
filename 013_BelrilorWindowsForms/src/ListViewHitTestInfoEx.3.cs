/*
 * Hit-test result that adds the ListViewGroup that was hit; item, sub-item and location go to the
 * base ListViewHitTestInfo.
 */
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    public class ListViewHitTestInfoEx : ListViewHitTestInfo
    {
        public ListViewHitTestInfoEx(ListViewItem hitItem, ListViewItem.ListViewSubItem hitSubItem, ListViewHitTestLocations hitLocation, ListViewGroup group)
            : base(hitItem, hitSubItem, hitLocation)
        {
            Group = group;
        }

        /// <summary>
        /// Only the constructor sets this.
        /// </summary>
        public ListViewGroup Group { get; private set; }
    }
}
