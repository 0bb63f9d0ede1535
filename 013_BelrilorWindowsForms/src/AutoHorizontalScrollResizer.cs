using System;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// A helper class which sets the horizontal scroll behavior of given child.
	/// </summary>
	public class AutoHorizontalScrollResizer : IAutoHorizontalScrollResizer
	{
		/// <summary>
		/// The container control.
		/// </summary>
		private readonly ScrollableControl container;

		/// <summary>
		/// The child.
		/// </summary>
		private readonly Control child;

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoHorizontalScrollResizer"/> class.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <param name="child">The child.</param>
		/// <exception cref="System.ArgumentNullException">
		/// container
		/// or
		/// child
		/// </exception>
		public AutoHorizontalScrollResizer(ScrollableControl container, Control child)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}
			if (child == null)
			{
				throw new ArgumentNullException("child");
			}
			this.container = container;
			this.child = child;
			// Docking or right/bottom anchoring would let the container resize the child itself
			// and fight the widths set in ContainerResize.
			child.Dock = DockStyle.None;
			child.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			container.AutoScroll = true;
			// Keeps the right margin of the child reachable when scrolling; the vertical margin is
			// left as it was.
			container.AutoScrollMargin = new System.Drawing.Size(child.Margin.Right, container.AutoScrollMargin.Height);
			container.Resize += this.ContainerResize;
			// Sizes the child once at construction, since no Resize event fires until the
			// container changes size.
			this.ContainerResize(this, new EventArgs());
		}

		/// <summary>
		/// Containers the resize.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void ContainerResize(object sender, EventArgs e)
		{
			// Below the child's minimum width plus its left offset and right margin, the child
			// keeps its minimum width and the container scrolls horizontally instead.
			if (this.container.Width < child.MinimumSize.Width + child.Location.X + child.Margin.Right)
			{
				child.Width = child.MinimumSize.Width;
			}
			else
			{
				child.Width = this.container.Width - Math.Max(child.Location.X, child.Margin.Left) - child.Margin.Right;
			}
			// A visible horizontal scroll bar takes height from the client area, so the child is
			// shortened by the system bar height to stay above it.
			if (this.container.HorizontalScroll.Visible)
			{
				child.Height = this.container.Height - SystemInformation.HorizontalScrollBarHeight - child.Margin.Bottom;
			}
			else
			{
				child.Height = this.container.Height - child.Margin.Bottom;
			}
			this.container.AutoScroll = true;
		}
	}
}
