/*
 * Wraps one control in a borderless tool strip drop-down that can pop up at a screen point or
 * relative to a parent control. The constructor sizes the drop-down to the control's current size,
 * pins the control to that size, and adds it inside a tool strip control host as the only item.
 * The drop-down's clipping region copies the content's region, and the copy is refreshed whenever
 * the content raises RegionChanged. The explicit interface members forward Show, Close and Visible
 * to the inherited ToolStripDropDown members.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Simple drop down area that contains one control.
    /// </summary>
    public class DropDownArea : ToolStripDropDown, IDropDownArea
    {
        private ToolStripControlHost contentHost;

        private Control content;

        private System.ComponentModel.IContainer components;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DropDownArea(Control content)
        {
            // The check comes first because every later step reads the control's size or
            // subscribes to its events.
            if (content == null)
                throw new ArgumentNullException("content");

            InitializeComponent();

            // override settings from toolstrip
            this.AutoSize = false;
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;

            // remove margin and padding
            this.Padding = new Padding(0, 0, 0, 0);
            this.Margin = new Padding(0, 0, 0, 0);

            this.Content = content;
            // The size is read once here and then locked by the minimum and maximum below, so a
            // 200x150 control keeps the drop-down at 200x150 afterwards.
            this.Size = content.Size;

            // fix the size of the content
            this.content.MinimumSize = this.Size;
            this.content.MaximumSize = this.Size;

            // add content to host
            this.contentHost = new ToolStripControlHost(this.content);

            // With zero host padding and margin, the host's size equals the content's size, so
            // there is no gap between the drop-down edge and the control.
            this.contentHost.Padding = new Padding(0, 0, 0, 0);
            this.contentHost.Margin = new Padding(0, 0, 0, 0);
            this.contentHost.Size = this.content.Size;

            // add host to parent
            this.Items.Add(this.contentHost);

            // for better effect
            this.content.RegionChanged += (c, e) => { UpdateRegion(); };
            // This initial call copies any region the control already has, because the handler
            // only runs on later changes.
            UpdateRegion();
        }

        public Control Content
        {
            get { return content; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set { content = value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateRegion()
        {
            // The old region is disposed before it is replaced, because the drop-down owns the
            // clone it made earlier.
            if (this.Region != null)
                this.Region.Dispose();

            // Cloning gives the drop-down its own copy, so disposing it later leaves the content's
            // region untouched, and a null content region returns the drop-down to its plain
            // rectangle.
            if (this.Content.Region != null)
                this.Region = this.Content.Region.Clone();
            else
                this.Region = null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region IDropDownArea

        /// <summary>
        /// The explicit implementations call the inherited overloads, so callers using the
        /// interface get standard drop-down showing and closing behaviour.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void IDropDownArea.Show(Control parent, Point location)
        {
            this.Show(parent, location);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void IDropDownArea.Show(Point location)
        {
            this.Show(location);
        }

        bool IDropDownArea.Visible
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return this.Visible; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void IDropDownArea.Close()
        {
            this.Close();
        }

        #endregion
    }
}
