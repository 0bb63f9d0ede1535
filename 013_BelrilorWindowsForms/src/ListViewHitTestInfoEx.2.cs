using System.Windows.Forms;


namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// A wrapper class for the <see cref="ListViewHitTestInfo"/> that
    /// also contains information about the group that is hit.
    /// </summary>
    public class ListViewHitTestInfoEx : ListViewHitTestInfo
    {
        #region Private Fields
        //====================================

        // Backing field of the group.
        ListViewGroup group;

        #endregion
        #region Construction and Initialization
        //====================================

        public ListViewHitTestInfoEx(ListViewItem hitItem,
            ListViewItem.ListViewSubItem hitSubItem 
            ,ListViewGroup hitGroup
            , ListViewHitTestLocations hitLocation) :
            base(hitItem, hitSubItem, hitLocation)
        {
            // The group is stored as given, with no null check, so Group may be null when the hit
            // was outside any group; the base constructor receives the item, sub-item and location
            // unchanged.
            Group = hitGroup;
        }

        #endregion
        #region Properties
        //==================

        /// <summary>
        /// Gets the group that is hit.
        /// </summary>
        public ListViewGroup Group
        {
            get { return group; }
            // Private setter keeps the hit group fixed once the result is constructed.
            private set { group = value; }
        }

        #endregion
    }
}
