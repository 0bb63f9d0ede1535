/*
 * Carries event data that pairs a control with a list view item and a sub-item index, all fixed at
 * construction and read-only afterwards.
 */
using System.Windows.Forms;
namespace Belrilor.Windows.Forms
{
	public class EmbeddedControlEventArgs : ControlEventArgs
	{
		private ListViewItem item_;
		private int subItemIndex_;
		public ListViewItem Item
		{
			get
			{
				return item_;
			}
		}
		public int SubItemIndex
		{
			get
			{
				return subItemIndex_;
			}
		}
		/// <summary>
		/// The control is passed to ControlEventArgs, which exposes it through its Control
		/// property.
		/// </summary>
		public EmbeddedControlEventArgs(Control control, ListViewItem item, int subItemIndex)
			: base(control)
		{
			subItemIndex_ = subItemIndex;
			item_ = item;
		}
	}
}
