using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Belrilor.Windows.Forms
{
   /// <summary>
   /// Augments the <see cref="ListViewHitTestInfo"/> with the group the clicked on item belongs to.
   /// </summary>
   public class ListViewHitTestInfoEx : ListViewHitTestInfo
   {
      #region Constructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ListViewHitTestInfoEx"/> class.
      /// </summary>
      /// <param name="hitItem">The item hit by the point.</param>
      /// <param name="hitSubItem">The sub item hit by the point.</param>
      /// <param name="hitLocation">The location hit by the point.</param>
      /// <param name="group">The group hit by the point.</param>
      public ListViewHitTestInfoEx(ListViewItem hitItem, ListViewItem.ListViewSubItem hitSubItem, ListViewHitTestLocations hitLocation, ListViewGroup group)
         : base(hitItem, hitSubItem, hitLocation)
      {
         // The group is stored as given. The base class keeps the item, sub item and location.
         this.Group = group;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ListViewHitTestInfoEx"/> class from a hit test result.
      /// </summary>
      /// <param name="info">The hit test result of the list view.</param>
      /// <param name="group">The group hit by the point.</param>
      public ListViewHitTestInfoEx(ListViewHitTestInfo info, ListViewGroup group)
         : base(info.Item, info.SubItem, info.Location)
      {
         this.Group = group;
      }

      #endregion Constructors

      #region Properties

      /// <summary>
      /// Gets or sets the list view group hit by the point.
      /// </summary>
      public ListViewGroup Group
      {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get;
         // The private setter fixes Group after construction, so callers can only read it.
         [MethodImpl(MethodImplOptions.NoInlining)]
         private set;
      }
      #endregion Properties

   }
}
