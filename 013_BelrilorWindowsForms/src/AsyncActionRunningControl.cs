using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// A busy indicator: a circle of spokes of which one after the other is drawn strongest while
    /// the control is active.
    /// </summary>
    public class AsyncActionRunningControl : Control
    {
        /// <summary>
        /// The presets of the spokes' look.
        /// </summary>
        public enum VisualStyle
        {
            /// <summary>
            /// The values set through the properties.
            /// </summary>
            Custom,

            /// <summary>
            /// 24 short, thick spokes on a small circle.
            /// </summary>
            IE7
        }

        private readonly Timer _timer;
        private Color _color = Color.DarkGray;
        private int _innerCircleRadius = 8;
        private int _outerCircleRadius = 10;
        private int _numberSpoke = 12;
        private int _spokeThickness = 2;
        private int _progress;
        private VisualStyle _stylePreset = VisualStyle.Custom;

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncActionRunningControl"/> class.
        /// </summary>
        public AsyncActionRunningControl()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            _timer = new Timer();
            _timer.Interval = 80;
            _timer.Tick += this.OnTimerTick;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the spokes turn.
        /// </summary>
        public bool Active
        {
            get { return _timer.Enabled; }
            set { _timer.Enabled = value; }
        }

        /// <summary>
        /// Gets or sets the color of the spokes.
        /// </summary>
        public Color Color
        {
            get { return _color; }
            set { _color = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the radius at which the spokes start.
        /// </summary>
        public int InnerCircleRadius
        {
            get { return _innerCircleRadius; }
            set { _innerCircleRadius = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the radius at which the spokes end.
        /// </summary>
        public int OuterCircleRadius
        {
            get { return _outerCircleRadius; }
            set { _outerCircleRadius = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the number of spokes.
        /// </summary>
        public int NumberSpoke
        {
            get { return _numberSpoke; }
            set { _numberSpoke = Math.Max(value, 1); this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the time in milliseconds from one spoke to the next.
        /// </summary>
        public int RotationSpeed
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        /// <summary>
        /// Gets or sets the thickness of the spokes.
        /// </summary>
        public int SpokeThickness
        {
            get { return _spokeThickness; }
            set { _spokeThickness = value; this.Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the preset of the spokes' look. Setting a preset other than
        /// <see cref="VisualStyle.Custom"/> sets the radii, number, thickness and speed.
        /// </summary>
        public VisualStyle StylePreset
        {
            get
            {
                return _stylePreset;
            }
            set
            {
                _stylePreset = value;
                if (value == VisualStyle.IE7)
                {
                    this.InnerCircleRadius = 8;
                    this.OuterCircleRadius = 9;
                    this.NumberSpoke = 24;
                    this.SpokeThickness = 4;
                    this.RotationSpeed = 100;
                }
            }
        }

        /// <summary>
        /// Draws the spokes, the current one strongest and the ones behind it fading.
        /// </summary>
        /// <param name="e">The parameters.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            PointF center = new PointF(this.Width / 2f, this.Height / 2f);
            for (int i = 0; i < _numberSpoke; i++)
            {
                double angle = 2 * Math.PI * ((_progress + i) % _numberSpoke) / _numberSpoke;
                int alpha = 255 * (i + 1) / _numberSpoke;
                using (Pen pen = new Pen(Color.FromArgb(alpha, _color), _spokeThickness))
                {
                    pen.StartCap = LineCap.Round;
                    pen.EndCap = LineCap.Round;
                    e.Graphics.DrawLine(pen,
                        center.X + (float)(_innerCircleRadius * Math.Cos(angle)), center.Y + (float)(_innerCircleRadius * Math.Sin(angle)),
                        center.X + (float)(_outerCircleRadius * Math.Cos(angle)), center.Y + (float)(_outerCircleRadius * Math.Sin(angle)));
                }
            }
        }

        /// <summary>
        /// Stops the timer and releases the control.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnTimerTick(Object c, EventArgs e)
        {
            _progress = (_progress + 1) % _numberSpoke;
            this.Invalidate();
        }
    }
}
