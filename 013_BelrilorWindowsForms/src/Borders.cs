using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// Draws raised borders along the selected edges of the control.
	/// </summary>
	public class Borders : UserControl
	{
		/// <summary>
		/// The Control set border for this control.
		/// </summary>
		private BorderEdges borderedEdges;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Main ctor.
		/// </summary>
		public Borders()
		{
			this.InitializeComponent();
			this.SetStyle(ControlStyles.Selectable, false);
		}

		/// <summary>
		/// The Control set border for this control.
		/// </summary>
		[Category("Appearance")]
		public BorderEdges BorderdEdges
		{
			get { return this.borderedEdges; }
			set
			{
				this.borderedEdges = value;
				// Refresh repaints at once so the new edge set shows without waiting for another
				// invalidation.
				this.Refresh();
			}
		}

		/// <summary>
		/// Occurs when the control is redrawn.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"></see> that contains the
		/// event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);

			Brush frontEdgeBrush = new SolidBrush(SystemColors.ControlLightLight);
			Brush backEdgeBrush = new SolidBrush(SystemColors.ControlDark);

			Pen frontEdgePen = new Pen(frontEdgeBrush, 1);
			Pen backEdgePen = new Pen(backEdgeBrush, 1);

			// Sides are tested as bit masks: 1 top, 2 bottom, 8 left, 4 right.
			if (1 == (1 & (int)BorderdEdges))
			{
				e.Graphics.DrawLine(backEdgePen, 0, 0, this.Width, 0);
				// The light inner line starts at 1 when the left edge is drawn and stops at Width
				// - 1 when the right edge is drawn, so it does not cover the dark side lines.
				e.Graphics.DrawLine(frontEdgePen, 8 == (8 & (int)BorderdEdges) ? 1 : 0, 1,
					4 == (4 & (int)BorderdEdges) ? this.Width - 1 : this.Width,
					1);
			}
			if (2 == (2 & (int)BorderdEdges))
			{
				// Bottom lines sit on the last two pixel rows, Height - 1 dark and Height - 2
				// light.
				e.Graphics.DrawLine(backEdgePen, 0, this.Height - 1, this.Width, this.Height - 1);
				e.Graphics.DrawLine(frontEdgePen, 8 == (8 & (int)BorderdEdges) ? 1 : 0, this.Height - 2,
					4 == (4 & (int)BorderdEdges) ? this.Width - 1 : this.Width,
					this.Height - 2);
			}
			if (8 == (8 & (int)BorderdEdges))
			{
				e.Graphics.DrawLine(backEdgePen, 0, 0, 0, this.Height);
				// The light inner line is shortened at each end where a top or bottom edge is
				// drawn, e.g. Height 20 with both gives rows 1 to 18.
				e.Graphics.DrawLine(frontEdgePen, 1, 1 == (1 & (int)BorderdEdges) ? 1 : 0,
					1, 2 == (2 & (int)BorderdEdges) ? this.Height - 2 : this.Height - 1);
			}
			if (4 == (4 & (int)BorderdEdges))
			{
				e.Graphics.DrawLine(backEdgePen, this.Width - 1, 0, this.Width - 1, this.Height);
				e.Graphics.DrawLine(frontEdgePen, this.Width - 2, 1 == (1 & (int)BorderdEdges) ? 1 : 0,
					this.Width - 2, 2 == (2 & (int)BorderdEdges) ? this.Height - 2 : this.Height - 1);
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl" />
		/// and its child controls and optionally releases the managed resources..
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; false to
		/// release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Borders
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Name = "Borders";
			this.ResumeLayout(false);
		}
	}
}
