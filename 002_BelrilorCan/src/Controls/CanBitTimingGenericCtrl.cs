namespace Belrilor.Can.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Belrilor.Can.Contract;

    /// <summary>
    /// Control for setting the bit timing parameters of the CAN controller.
    /// </summary>
    public class CanBitTimingGenericCtrl : UserControl
    {
        /// <summary>
        /// Function which allows to determine whether the current focus is on a certain
        /// contol.
        /// </summary>
        private readonly Predicate< Control > ControlFocused;

        /// <summary>
        /// Current Bit-Timing.
        /// </summary>
        private ICanBitTimingGeneric m_Timing;

        /// <summary>Required designer variable.</summary>
        private IContainer components = null;

        /// <summary>panel for showing the control.</summary>
        private Panel mPanel;

        /// <summary>Textbox for showing mSamplePoint.</summary>
        private TextBox mTextBoxSamplePoint;

        /// <summary>Label for the synchronization jump width.</summary>
        private Label mLabelSyncJumpWidth;

        /// <summary>label for showing the sample point.</summary>
        private Label mLabelSamplePoint;

        /// <summary>Label for the bits per second.</summary>
        private Label mLabelBitsPerSecond;

        /// <summary>UpDown-Button for setting the synchronization jump width.</summary>
        private NumericUpDown mUpDownSyncJumpWidth;

        /// <summary> UpDown-Button for setting ts2.</summary>
        private NumericUpDown mUpDownTs2;

        /// <summary> UpDown-Button for setting ts1.</summary>
        private NumericUpDown mUpDownTs1;

        /// <summary> UpDown-Button for setting the bits per second.</summary>
        private NumericUpDown mUpDownBitsPerSecond;

        /// <summary>Tooltip for the UpDown-Buttons.</summary>
        private ToolTip mTTip;

        /// <summary>
        /// Initializes a new instance of the <see cref="CanBitTimingGenericCtrl" /> class.
        /// </summary>
        /// <param name="controlFocused">
        /// Function which allows to determine whether the current focus is on a certain
        /// contol or its children.
        /// </param>
        /// <remarks>
        /// <para>
        /// <paramref name="controlFocused" /> is used in order to prevent validation in certain
        /// cases. The parameter is optional; if it is omitted, a simple builtin version of this
        /// function is used.
        /// </para>
        /// <para>
        /// The builtin version is sufficient when there are no two instances of this class which
        /// are linked together so that changing the value in one control updates the value in
        /// the other.
        /// </para>
        /// </remarks>
        public CanBitTimingGenericCtrl( Predicate< Control > controlFocused = null )
        {
            // With no predicate given, the builtin helper is used. Per the remarks, it is adequate
            // only when this control is not linked to another instance.
            this.ControlFocused = controlFocused ?? ControlFocusedHelper.ControlFocused;
            InitializeComponent();

            mUpDownBitsPerSecond.Minimum = 1;
            // The upper bound fits in a uint and the minimum of 1 keeps the bit rate from being 0,
            // so the cast in OnBitsPerSecondUpDownValueChanged cannot overflow.
            mUpDownBitsPerSecond.Maximum = 10000000;

            mUpDownTs1.Minimum = 1;
            // 65535 is the largest ushort, so the casts in the Set handlers never overflow. A
            // minimum of 1 keeps every segment non-zero.
            mUpDownTs1.Maximum = 65535;
            mUpDownTs2.Minimum = 1;
            mUpDownTs2.Maximum = 65535;
            mUpDownSyncJumpWidth.Minimum = 1;
            // This limit applies only until the first timing is shown. After that,
            // UpdateTimeSegmentTs2 sets the jump width's Maximum to the current segment 2.
            mUpDownSyncJumpWidth.Maximum = 65535;

            // If the predefined timing does not implement ICanBitTimingGeneric, the "as" cast
            // yields null and the Timing setter's null check applies.
            this.Timing = PredefinedCanBitTimings.Instance.Cia500KBit as ICanBitTimingGeneric;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CanBitTimingGenericCtrl" /> class. Needed for
        /// the framework.
        /// </summary>
        public CanBitTimingGenericCtrl() : this( null )
        {
        }

        /// <summary>
        /// Gets or sets the bit timing.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        [ Browsable( false ) ]
        public ICanBitTimingGeneric Timing
        {
            get
            {
                return this.m_Timing;
            }

            set
            {
                // Null is rejected before the old timing is detached, so a null assignment leaves
                // the current subscription intact.
                ParamAssert.ParameterNotNull( "Timing", value );
                // The handler is detached from the old timing before the field is replaced, so the
                // old object stops driving this control. On the first assignment m_Timing is still
                // null and AssignTiming returns without doing anything. Reassigning the same
                // instance detaches and then reattaches it, so the handler is never attached
                // twice.
                this.AssignTiming( this.Timing, false );
                this.m_Timing = value;
                // Setting each Value raises ValueChanged. The handlers write back only from the
                // focused field, so this refresh does not store the displayed values into the new
                // timing.
                this.UpdateBitsPerSecond();
                this.UpdateTimeSegmentTs1();
                this.UpdateTimeSegmentTs2();
                this.UpdateTimeSegmentSync();
                this.UpdateSamplePoint();
                // The handler is attached only after the fields are filled, so the updates above
                // cannot trigger OnPropertyChanged for this timing.
                this.AssignTiming( this.Timing, true );
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="CanBitTimingGenericCtrl" /> is
        /// read-only.
        /// </summary>
        /// <value>
        /// <c>true</c> if read-only; otherwise, <c>false</c>.
        /// </value>
        [ Browsable( true ) ]
        public bool ReadOnly
        {
            get
            {
                // All four fields are set together in the setter, so the bit rate field alone
                // stands for the whole control.
                return mUpDownBitsPerSecond.ReadOnly;
            }

            set
            {
                mUpDownBitsPerSecond.ReadOnly = value;
                mUpDownTs1.ReadOnly = value;
                mUpDownTs2.ReadOnly = value;
                mUpDownSyncJumpWidth.ReadOnly = value;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:Resize" /> event.
        /// </summary>
        /// <param name="e">
        /// An <see cref="EventArgs" /> that contains the event data.
        /// </param>
        protected override void OnResize( EventArgs e )
        {
            // The panel is resized before base.OnResize so that Resize subscribers already see the
            // new panel size.
            mPanel.Size = this.Size;
            base.OnResize( e );
        }

        /// <summary>
        /// Updates the current sample point.
        /// </summary>
        private void UpdateSamplePoint()
        {
            // "F" uses two decimals and the current culture's separator, e.g. 87.5 shows as
            // "87.50%" under an invariant culture.
            mTextBoxSamplePoint.Text = string.Format( "{0:F}%", this.Timing.SamplePoint );
        }

        /// <summary>
        /// Updates the synchronization jump width.
        /// </summary>
        private void UpdateTimeSegmentSync()
        {
            mUpDownSyncJumpWidth.Value = this.Timing.SynchronizationJumpWidth;
        }

        /// <summary>
        /// Updates the time segment 2.
        /// </summary>
        private void UpdateTimeSegmentTs2()
        {
            // Segment 2 must be refreshed before the jump width. Its value becomes the jump
            // width's Maximum, and NumericUpDown throws if Value is set outside Minimum..Maximum.
            // For example, with an old segment 2 of 4, a new jump width of 6 would fail unless
            // segment 2 (say 8) were applied first.
            mUpDownTs2.Value = ( (ICanBitTiming)this.Timing ).TimeSegment2;
            // Lowering Maximum below the current jump width makes NumericUpDown clamp Value to the
            // new Maximum. That raises ValueChanged, but the clamped value is written back to the
            // timing only if the jump width field has focus.
            mUpDownSyncJumpWidth.Maximum = ( (ICanBitTiming)this.Timing ).TimeSegment2;
        }

        /// <summary>
        /// Updates the time segment 1.
        /// </summary>
        private void UpdateTimeSegmentTs1()
        {
            mUpDownTs1.Value = this.Timing.TimeSegment1;
        }

        /// <summary>
        /// Updates the bits per second.
        /// </summary>
        private void UpdateBitsPerSecond()
        {
            mUpDownBitsPerSecond.Value = this.Timing.BitsPerSecond;
        }

        /// <summary>
        /// Stores the bits per second to the timing
        /// </summary>
        /// <param name="bitsPerSecond">Value to store</param>
        private void SetBitsPerSecond(uint bitsPerSecond)
        {
            this.Timing.BitsPerSecond = bitsPerSecond;
        }

        /// <summary>
        /// Stores time segment 1 to the timing
        /// </summary>
        /// <param name="ts1">Value to store</param>
        private void SetTimeSegment1(ushort ts1)
        {
            this.Timing.TimeSegment1 = ts1;
        }

        /// <summary>
        /// Stores time segment 2 to the timing.
        /// </summary>
        /// <param name="time2">Value to store</param>
        private void SetTimeSegment2(ushort time2)
        {
            ( (ICanBitTiming)this.Timing ).TimeSegment2 = time2;
        }

        /// <summary>
        /// Stores sync jump width to the timing.
        /// </summary>
        /// <param name="synchronizationJumpWidth">Value to store</param>
        private void SetTimeSegmentSync(ushort synchronizationJumpWidth)
        {
            this.Timing.SynchronizationJumpWidth = synchronizationJumpWidth;
        }

        #region Events
        /// <summary>
        /// Updates the controls when a property of the timing changes.
        /// </summary>
        /// <param name="sender">The sender object.At this point it is ICanBitTiming.</param>
        /// <param name="e">Holds the name of the changed property.</param>
        private void OnPropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            string prop = e.PropertyName;
            // Names are compared as exact strings and must match the property names raised by the
            // timing. Unknown names are ignored.
            if( prop == "BitsPerSecond" )
            {
                this.UpdateBitsPerSecond();
                return;
            }

            // Only the text is refreshed here. The sample point has no editable field.
            if( prop == "SamplePoint" )
            {
                this.UpdateSamplePoint();
                return;
            }

            if( prop == "TimeSegment1" )
            {
                this.UpdateTimeSegmentTs1();
                return;
            }

            // This also resets the jump width's Maximum, which may clamp the displayed jump width.
            if( prop == "TimeSegment2" )
            {
                this.UpdateTimeSegmentTs2();
                return;
            }

            if( prop == "SynchronizationJumpWidth" )
            {
                this.UpdateTimeSegmentSync();
            }
        }

        /// <summary>
        /// Stores the value of mUpDownTs1 (time segment1) while it has the focus.
        /// </summary>
        /// <param name="sender">The sender object.At this point it is mUpDownTs1.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnTs1UpDownValueChanged( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null )
            {
                return;
            }

            // The timing is written only when the user is editing this field. Programmatic changes
            // from the Timing setter or OnPropertyChanged also raise ValueChanged, and writing
            // those back would echo the change to the timing and to any linked control.
            if( !ControlFocused( updBtn ) )
            {
                return;
            }

            if( updBtn.ReadOnly )
            {
                this.UpdateTimeSegmentTs1();
                return;
            }

            this.SetTimeSegment1( (ushort)updBtn.Value );
        }

        /// <summary>
        /// Stores the value of mUpDownTs1 when it loses the focus.
        /// </summary>
        /// <param name="sender">The sender object.At this point it is mUpDownTs1.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnTs1UpDownLeaveCtrl( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null || updBtn.ReadOnly )
            {
                return;
            }

            // Leave writes without the focus check, so a value typed into the field is stored even
            // if ValueChanged fired while focus was already moving. The same value may be stored
            // again when nothing changed.
            this.SetTimeSegment1( (ushort)updBtn.Value );
        }

        /// <summary>
        /// Changes the value of mUpDownSyncJumpWidth (synchronization jump width).
        /// </summary>
        /// <param name="sender">The sender object.At this point it is mUpDownSyncJumpWidth.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnSyncJumpUpDownValueChanged( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null )
            {
                return;
            }

            // Same focus rule as for segment 1. Otherwise the clamp caused by a segment 2 change
            // would be stored as a new jump width.
            if( !ControlFocused( updBtn ) )
            {
                return;
            }

            if( updBtn.ReadOnly )
            {
                this.UpdateTimeSegmentSync();
                return;
            }

            this.SetTimeSegmentSync( (ushort)updBtn.Value );
        }

        /// <summary>
        /// Stores the value of mUpDownSyncJumpWidth when it loses the focus.
        /// </summary>
        /// <param name="sender">The sender object.At this point it is mUpDownSyncJumpWidth.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnSyncJumpUpDownLeaveCtrl( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null || updBtn.ReadOnly )
            {
                return;
            }

            // The value is stored on leaving even if unchanged, as for the other fields.
            this.SetTimeSegmentSync( (ushort)updBtn.Value );
        }

        /// <summary>
        /// Changes the value of time segment 2.
        /// </summary>
        /// <param name="sender">The sender object.At this point it is mUpDownTs2.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnTs2UpDownValueChanged( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null )
            {
                return;
            }

            if( !ControlFocused( updBtn ) )
            {
                return;
            }

            // Storing segment 2 typically makes the timing raise TimeSegment2 and SamplePoint
            // notifications, which refresh the jump width limit and the sample point text.
            if( updBtn.ReadOnly )
            {
                this.UpdateTimeSegmentTs2();
                return;
            }

            this.SetTimeSegment2( (ushort)updBtn.Value );
        }

        /// <summary>
        /// Stores the value of mUpDownTs2 when it loses the focus.
        /// </summary>
        /// <param name="sender">The sender object.At this point it is mUpDownTs2.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnTs2UpDownLeaveCtrl( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null || updBtn.ReadOnly )
            {
                return;
            }

            this.SetTimeSegment2( (ushort)updBtn.Value );
        }

        /// <summary>
        /// This method is called when the BitsPerSecond changes.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnBitsPerSecondUpDownValueChanged( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null )
            {
                return;
            }

            if( !ControlFocused( updBtn ) )
            {
                return;
            }

            if( updBtn.ReadOnly )
            {
                this.UpdateBitsPerSecond();
                return;
            }

            // The uint cast is safe because Maximum is 10,000,000.
            this.SetBitsPerSecond( (uint)updBtn.Value );
        }

        /// <summary>
        /// This method is called when the BitsPerSecond has lost the focus.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">Unused, needed for call form event.</param>
        private void OnUpDownBitsPerSecondLeaveCtrl( object sender, System.EventArgs e )
        {
            NumericUpDown updBtn = sender as NumericUpDown;
            if( updBtn == null || updBtn.ReadOnly )
            {
                return;
            }

            this.SetBitsPerSecond( (uint)updBtn.Value );
        }
        #endregion events

        #region Helper methods

        /// <summary>
        /// Connects or disconnects the property change notification of the timing.
        /// </summary>
        /// <param name="timing">The ICanBitTiming whose events are connected or disconnected.</param>
        /// <param name="assign">if set to <c>true</c> the events are connected; otherwise they are disconnected.</param>
        private void AssignTiming( ICanBitTimingGeneric timing, bool assign )
        {
            // A null timing is skipped, which the first call from the Timing setter relies on.
            if( timing == null )
            {
                return;
            }

            if( assign )
            {
                // Removing a newly created delegate works because delegates compare equal when
                // target and method match. The "-=" therefore removes the handler attached by
                // "+=".
                timing.PropertyChanged += new PropertyChangedEventHandler( this.OnPropertyChanged );
            }
            else
            {
                timing.PropertyChanged -= new PropertyChangedEventHandler( this.OnPropertyChanged );
            }
        }
        #endregion Helper methods

        #region Component Designer generated code

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">tells if managed resources were disposed.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                this.AssignTiming( m_Timing, false );
                if( components != null )
                {
                    // The container owns only the tooltip. The child controls are disposed by
                    // base.Dispose through the Controls collection.
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }

        /// <summary>Required method for the Controldesigner Activation.</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( CanBitTimingGenericCtrl ) );
            mPanel = new System.Windows.Forms.Panel();
            mTextBoxSamplePoint = new System.Windows.Forms.TextBox();
            mLabelSyncJumpWidth = new System.Windows.Forms.Label();
            mLabelSamplePoint = new System.Windows.Forms.Label();
            mLabelBitsPerSecond = new System.Windows.Forms.Label();
            mUpDownSyncJumpWidth = new System.Windows.Forms.NumericUpDown();
            mUpDownTs2 = new System.Windows.Forms.NumericUpDown();
            mUpDownTs1 = new System.Windows.Forms.NumericUpDown();
            mUpDownBitsPerSecond = new System.Windows.Forms.NumericUpDown();
            mTTip = new System.Windows.Forms.ToolTip( components );
            mPanel.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownSyncJumpWidth ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownTs2 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownTs1 ) ).BeginInit();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownBitsPerSecond ) ).BeginInit();

            SuspendLayout();

            // mPanel
            this.mPanel.Controls.Add( this.mTextBoxSamplePoint );
            this.mPanel.Controls.Add( this.mLabelSyncJumpWidth );
            this.mPanel.Controls.Add( this.mLabelSamplePoint );
            this.mPanel.Controls.Add( this.mLabelBitsPerSecond );
            this.mPanel.Controls.Add( this.mUpDownSyncJumpWidth );
            this.mPanel.Controls.Add( this.mUpDownTs2 );
            this.mPanel.Controls.Add( this.mUpDownTs1 );
            this.mPanel.Controls.Add( this.mUpDownBitsPerSecond );
            resources.ApplyResources( this.mPanel, "mPanel" );
            this.mPanel.Name = "mPanel";

            // mTextBoxSamplePoint
            resources.ApplyResources( this.mTextBoxSamplePoint, "mTextBoxSamplePoint" );
            this.mTextBoxSamplePoint.Name = "mTextBoxSamplePoint";
            this.mTextBoxSamplePoint.ReadOnly = true;
            this.mTextBoxSamplePoint.TabStop = false;

            // mLabelSyncJumpWidth
            resources.ApplyResources( this.mLabelSyncJumpWidth, "mLabelSyncJumpWidth" );
            this.mLabelSyncJumpWidth.Name = "mLabelSyncJumpWidth";

            // mLabelSamplePoint
            resources.ApplyResources( this.mLabelSamplePoint, "mLabelSamplePoint" );
            this.mLabelSamplePoint.Name = "mLabelSamplePoint";

            // mLabelBitsPerSecond
            resources.ApplyResources( this.mLabelBitsPerSecond, "mLabelBitsPerSecond" );
            this.mLabelBitsPerSecond.Name = "mLabelBitsPerSecond";

            // mUpDownSyncJumpWidth
            resources.ApplyResources( this.mUpDownSyncJumpWidth, "mUpDownSyncJumpWidth" );
            this.mUpDownSyncJumpWidth.Name = "mUpDownSyncJumpWidth";
            mTTip.SetToolTip( this.mUpDownSyncJumpWidth, resources.GetString( "mUpDownSyncJumpWidth.ToolTip" ) );
            mUpDownSyncJumpWidth.ValueChanged += new EventHandler( this.OnSyncJumpUpDownValueChanged );
            mUpDownSyncJumpWidth.Leave += new EventHandler( this.OnSyncJumpUpDownLeaveCtrl );

            // mUpDownTs2
            resources.ApplyResources( this.mUpDownTs2, "mUpDownTs2" );
            this.mUpDownTs2.Name = "mUpDownTs2";
            mTTip.SetToolTip( this.mUpDownTs2, resources.GetString( "mUpDownTs2.ToolTip" ) );
            mUpDownTs2.ValueChanged += new EventHandler( this.OnTs2UpDownValueChanged );
            mUpDownTs2.Leave += new EventHandler( this.OnTs2UpDownLeaveCtrl );

            // mUpDownTs1
            resources.ApplyResources( this.mUpDownTs1, "mUpDownTs1" );
            this.mUpDownTs1.Name = "mUpDownTs1";
            mTTip.SetToolTip( this.mUpDownTs1, resources.GetString( "mUpDownTs1.ToolTip" ) );
            mUpDownTs1.ValueChanged += new EventHandler( this.OnTs1UpDownValueChanged );
            mUpDownTs1.Leave += new EventHandler( this.OnTs1UpDownLeaveCtrl );

            // mUpDownBitsPerSecond
            resources.ApplyResources( this.mUpDownBitsPerSecond, "mUpDownBitsPerSecond" );
            this.mUpDownBitsPerSecond.Name = "mUpDownBitsPerSecond";
            mUpDownBitsPerSecond.ValueChanged += new EventHandler( this.OnBitsPerSecondUpDownValueChanged );
            mUpDownBitsPerSecond.Leave += new EventHandler( this.OnUpDownBitsPerSecondLeaveCtrl );

            // this
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.mPanel );
            this.Name = "CanBitTimingGenericCtrl";
            mPanel.ResumeLayout( false );
            mPanel.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownSyncJumpWidth ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownTs2 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownTs1 ) ).EndInit();
            ( (System.ComponentModel.ISupportInitialize)( mUpDownBitsPerSecond ) ).EndInit();
            ResumeLayout( false );
        }

        #endregion
    }
}
