/*
 * Implements a WinForms bitrate picker: a combo box of CanBitrate entries, two hex boxes showing
 * the selected entry's bit timing registers, and a timeout up-down shown only while the
 * auto-detect entry is selected. UpdateBitrateList rebuilds the list from user-added entries, the
 * optional auto-detect entry and the CiA or predefined table, and restores the old selection where
 * it can. OnListChanged is the refresh path: it redraws the register boxes first, then the timeout
 * panel, and most setters and handlers end by calling it. The up-down stores its value back into
 * mAutoDetectTimeout, snapped to the Min/Increment grid, and raises AutoDetectTimeoutChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Belrilor.Can;

namespace Belrilor.Can.Controls
{
	/// <summary>
	/// A user control providing a bitrate editor.
	/// </summary>
    public partial class CanBitrateCtrl : UserControl
    {
        #region member variables
        /// <summary>
        /// Read only by SortBitrateIntoList, so a change takes effect only through the list rebuild
        /// that its setter starts.
        /// </summary>
        private bool mOnlyLowSpeed = false;

        private int mClockFrequency = 16000000; //16MHz default clock frequency

        private bool mAutoDetectEnabled = false;
        /// <summary>
        /// Up-down range and step: 3 s to 30 s in 3 s steps, and the default of 15 s lies on that
        /// grid (3 + 4 × 3).
        /// </summary>
        private TimeSpan mAutoDetectTimeoutMin = new TimeSpan(0, 0, 3);
        private TimeSpan mAutoDetectTimeoutMax = new TimeSpan(0, 0, 30);
        private TimeSpan mAutoDetectTimeoutIncrement = new TimeSpan(0, 0, 3);
        private TimeSpan mAutoDetectTimeout = new TimeSpan(0, 0, 15);
        /// <summary>
        /// Selecting an entry equal to this value hides the register boxes and shows the timeout
        /// panel instead.
        /// </summary>
        private CanBitrate mAutoDetectBitrate;

        /// <summary>
        /// Backing delegates for the two events, changed only through InterlockedAdd and
        /// InterlockedRemove.
        /// </summary>
        private EventHandler mAutoDetectTimeoutChanged = null;
        private EventHandler mSelectedChanged = null;

        private bool mEditBtrValueEnabled = false;
        private bool mOnlyCiaBitrate = false;
        #endregion

        #region public properties

        /// <summary>
        /// Event raised when the selected bitrate changes.
        /// </summary>
        public event EventHandler SelectedChanged
        {
            // Subscribers are called after a combo selection change, before the control refreshes
            // its child controls.
            add { InterlockedAdd(ref mSelectedChanged, value); }
            remove { InterlockedRemove(ref mSelectedChanged, value); }
        }

        /// <summary>
        /// Event raised when the Auto Detect Timeout changes.
        /// </summary>
        public event EventHandler AutoDetectTimeoutChanged
        {
            add { InterlockedAdd(ref mAutoDetectTimeoutChanged, value); }
            remove { InterlockedRemove(ref mAutoDetectTimeoutChanged, value); }
        }


        /// <summary>
        /// The bitrate that is currently selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CanBitrate SelectedBitrate
        {
            // Reading this property can change the selection. With items present and none selected
            // it selects index 0, which raises SelectedIndexChanged and therefore SelectedChanged.
            get
            {
                if (!this.DesignMode)
                {
                    if (mCbBitrates.SelectedItem == null && 0 < mCbBitrates.Items.Count)
                    {
                        mCbBitrates.SelectedIndex = 0;
                    }

                    return (CanBitrate)mCbBitrates.SelectedItem;
                }

                // In the designer the combo box has no items, so a fixed default is returned
                // instead.
                return CanBitrate.Cia125KBit;
            }
            set
            {
                if (!DesignMode)
                {
                    // Assigning to the combo raises SelectedIndexChanged when the index changes.
                    // The explicit OnListChanged still refreshes the child controls when it
                    // doesn't.
                    mCbBitrates.SelectedItem = value;
                    OnListChanged();
                }
            }
        }

        /// <summary>
        /// The clock frequency in Hz.
        /// </summary>
        [Description("The clock frequency in Hz.")]
        [Category("CAN")]
        public int ClockFrequency
        {
            get { return mClockFrequency; }
            set
            {
                // Rejects zero and negative values, so IsLowSpeed always receives a positive
                // clock.
                if (0 >= value)
                {
                    throw new ArgumentOutOfRangeException("ClockFrequency", "ClockFrequency must be a possitive value greater than zero.");
                }

                mClockFrequency = value;
                // The low-speed filter depends on the clock, so the list is rebuilt against the
                // new frequency.
                UpdateBitrateList();
            }
        }

        /// <summary>
        /// A value indicating if the if bitrate detection is enabled.
        /// </summary>
        [Category("CAN")]
        [Description("A value indicating if the if bitrate detection is enabled.")]
        public bool AutoDetectEnabled
        {
            get { return mAutoDetectEnabled; }
            set
            {
                mAutoDetectEnabled = value;
                // The rebuild adds or drops the auto-detect entry from the list.
                UpdateBitrateList();
            }
        }



        /// <summary>
        /// The minimum value for bitrate detection timeout.
        /// </summary>
        [Description("The minimum value for bitrate detection timeout.")]
        [Category("CAN")]
        public TimeSpan AutoDetectTimeoutMin
        {
            get { return mAutoDetectTimeoutMin; }
            set
            {
                mAutoDetectTimeoutMin = value;
                // These setters only refresh the up-down; the new range takes effect while the
                // auto-detect entry is selected.
                OnListChanged();
            }
        }

        /// <summary>
        /// The maximum value for bitrate detection timeout.
        /// </summary>
        [Category("CAN")]
        [Description("The maximum value for bitrate detection timeout.")]
        public TimeSpan AutoDetectTimeoutMax
        {
            get { return mAutoDetectTimeoutMax; }
            set
            {
                mAutoDetectTimeoutMax = value;
                OnListChanged();
            }
        }

        /// <summary>
        /// The increment value for bitrate detection timeout.
        /// </summary>
        [Description("The increment value for bitrate detection timeout.")]
        [Category("CAN")]
        public TimeSpan AutoDetectTimeoutIncrement
        {
            get { return mAutoDetectTimeoutIncrement; }
            set
            {
                mAutoDetectTimeoutIncrement = value;
                OnListChanged();
            }
        }

        /// <summary>
        /// The bitrate detection timeout.
        /// </summary>
        [Description("The bitrate detection timeout.")]
        [Category("CAN")]
        public TimeSpan AutoDetectTimeout
        {
            get { return mAutoDetectTimeout; }
            set
            {
                mAutoDetectTimeout = value;
                // The refresh writes this value into the up-down. If that changes its Value,
                // ValueChanged snaps the value to the grid and raises AutoDetectTimeoutChanged.
                OnListChanged();
            }
        }

        /// <summary>
        /// The bitrate that would have been set by the detection mechanism.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CanBitrate AutoDetectBitrate
        {
            get { return mAutoDetectBitrate; }
            private set
            {
                mAutoDetectBitrate = value;
            }
        }

        /// <summary>
        /// A value indicating if only low speed bitrates should be available
        /// </summary>
        [Category("CAN")]
        [Description("A value indicating if only low speed bitrates should be available")]
        public bool OnlyLowSpeed
        {
            get { return mOnlyLowSpeed; }
            set
            {
                mOnlyLowSpeed = value;
                UpdateBitrateList();
            }
        }

        /// <summary>
        /// A value indicating if the bit timing register values are editable
        /// </summary>
        [Description("A value indicating if the bit timing register values are editable")]
        [Category("CAN")]
        public bool EditBtrValueEnabled
        {
            get { return mEditBtrValueEnabled; }
            set
            {
                // Not applied at once; the register boxes read it at the next OnListChanged.
                mEditBtrValueEnabled = value;
            }
        }

        /// <summary>
        /// A value indicating if the control should be automatically 
        /// initialized only with CiA bit rates or wiht all predefined bit rates
        /// </summary>
        [Category("CAN")]
        [Description("A value indicating if the control should be automatically initialized only with CiA bit rates or wiht all predefined bit rates")]
        public bool OnlyCiaBitrates
        {
            get { return mOnlyCiaBitrate; }
            set
            {
                // Only UpdateBitrateList reads this, and this setter doesn't call it. It takes
                // effect at Load, ClearBitrates, or a rebuild started by another setter.
                mOnlyCiaBitrate = value;
            }
        }

        /// <summary>
        /// All bitrates currently displayed.
        /// </summary>
        [Browsable(false)]
        public CanBitrate[] Bitrates
        {
            get
            {
                // Returns a snapshot in the combo's display order; later list changes don't affect
                // the array.
                CanBitrate[] bitrates = new CanBitrate[mCbBitrates.Items.Count];

                for (int cr = 0; cr < mCbBitrates.Items.Count; cr++)
                {
                    bitrates[cr] = (CanBitrate)(mCbBitrates.Items)[cr];
                }

                return bitrates;
            }
        }

        #endregion

        #region private methods
        // Adds a handler to an event field in a thread safe way.
        private static void InterlockedAdd(ref EventHandler handler, EventHandler value)
        {
            // Compare-and-swap loop: if another thread replaced the delegate between the read and
            // the exchange, CompareExchange returns that newer delegate and the combine is retried
            // on it.
            EventHandler current = handler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref handler, combined, previous);
            }
            while (current != previous);
        }

        // Removes a handler from an event field in a thread safe way.
        private static void InterlockedRemove(ref EventHandler handler, EventHandler value)
        {
            // Same retry loop as InterlockedAdd, using Delegate.Remove; removing a handler that
            // isn't subscribed leaves the list as it was.
            EventHandler current = handler;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
                current = System.Threading.Interlocked.CompareExchange(ref handler, reduced, previous);
            }
            while (current != previous);
        }

        // Rebuilds the bitrate list, keeping user defined bitrates and the current selection.
        private void UpdateBitrateList()
        {
            CanBitrate? oldBitrateValue = null;
            // The guard keeps SelectedBitrate from being read while the combo box is empty.
            if (0 < mCbBitrates.Items.Count)
            {
                oldBitrateValue = SelectedBitrate;
            }

            List<CanBitrate> userDefinedCanBitrates = new List<CanBitrate>();

            foreach (CanBitrate i in mCbBitrates.Items)
            {
                // The predefined rates and the auto-detect entry are added again below, so keeping
                // them here would duplicate them. An entry with the register values of
                // AutoDetectBitrate is treated as the auto-detect entry.
                if (!CanBitrate.PredefinedBitrates.Contains(i) && !i.Equals(AutoDetectBitrate))
                {
                    userDefinedCanBitrates.Add(i);
                }
            }

            // Rebuild order: user-defined entries first, then the auto-detect entry, then the CiA
            // or predefined table.
            mCbBitrates.Items.Clear();

            foreach (CanBitrate i in userDefinedCanBitrates)
            {
                // AddBitrate refreshes the child controls once for each re-added entry.
                AddBitrate(i);
            }

            if (AutoDetectEnabled)
            {
                mCbBitrates.Items.Add(AutoDetectBitrate);
            }

            if (OnlyCiaBitrates)
            {
                foreach (CanBitrate i in CanBitrate.CiaBitrates)
                {
                    SortBitrateIntoList(i);
                }
            }
            else
            {
                foreach (CanBitrate i in CanBitrate.PredefinedBitrates)
                {
                    SortBitrateIntoList(i);
                }
            }

            // Items.Contains compares by Equals, so an equal value rebuilt from the tables
            // restores the selection. For example, an entry removed by the low-speed filter falls
            // back to Cia125KBit.
            if (oldBitrateValue.HasValue && mCbBitrates.Items.Contains(oldBitrateValue.Value))
            {
                mCbBitrates.SelectedItem = oldBitrateValue.Value;
            }
            else
            {
                mCbBitrates.SelectedItem = CanBitrate.Cia125KBit;
            }
        }

        /// <summary>
        /// Appends e to the end of the list; nothing is sorted. With OnlyLowSpeed set, entries that
        /// fail IsLowSpeed for the current ClockFrequency are skipped.
        /// </summary>
        private void SortBitrateIntoList(CanBitrate e)
        {
            if (OnlyLowSpeed == true)
            {
                if (e.IsLowSpeed(ClockFrequency) == false)
                {
                    return;
                }
            }

            mCbBitrates.Items.Add(e);
        }

        // Updates the bit timing register controls and tooltips for the selected bitrate.
        private void UpdatePredefinedBitrateBtrControls()
        {
            string sTemp = string.Empty;
            string sBitrate = string.Empty;
            string sTooltip = string.Empty;

            // Boxes are cleared and locked first, so they stay empty and read-only if no entry can
            // be selected.
            mPnlBtrRegister.Visible = true;

            mTextBoxBt0.Text = string.Empty;
            mTextBoxBt1.Text = string.Empty;
            mTextBoxBt0.ReadOnly = true;
            mTextBoxBt1.ReadOnly = true;

            if (mCbBitrates.SelectedItem == null)
            {
                mCbBitrates.SelectedItem = CanBitrate.Cia125KBit;
            }

            // Checked again because Cia125KBit may not be in the list, for example after
            // ClearBitrates with the low-speed filter on.
            if (mCbBitrates.SelectedItem != null)
            {
                CanBitrate e = SelectedBitrate;

                mPnlBtrRegister.Visible = !AutoDetectBitrate.Equals(e);
                // Two uppercase hex digits per register; a value of 5 is shown as "05".
                mTextBoxBt0.Text = e.Btr0.ToString("X02");
                mTextBoxBt1.Text = e.Btr1.ToString("X02");

                bool isEditable = false;
                if (EditBtrValueEnabled)
                {
                    // Only entries outside the predefined table can be edited, and only when
                    // EditBtrValueEnabled is set.
                    isEditable = !CanBitrate.PredefinedBitrates.Contains(e);
                }

                mTextBoxBt0.ReadOnly = !isEditable;
                mTextBoxBt1.ReadOnly = !isEditable;

                // For the auto-detect entry the three strings stay empty, so the tooltips set
                // below are cleared.
                if (!AutoDetectBitrate.Equals(e))
                {
                    sTemp = string.Format("SWJ:\t{0}\nBRP:\t{1}", e.SynchronizationJumpWidth, e.BaudRatePrescaler);
                    sBitrate = string.Format("SAM:\t{0}\nTSEG1:\t{1}\nTSEG2:\t{2}", e.Sampling, e.TimeSegment1, e.TimeSegment2);
                    sTooltip = string.Format("{0}\n{1}", sTemp, sBitrate);
                }
            }

            // The BT0 box gets SJW and BRP, the BT1 box gets SAM and the time segments, and the
            // combo gets all five.
            mMyToolTip.SetToolTip(mTextBoxBt0, sTemp);
            mMyToolTip.SetToolTip(mTextBoxBt1, sBitrate);
            mMyToolTip.SetToolTip(mCbBitrates, sTooltip);
        }


        // Updates the up down control to reflect the values of: AutoDetectTimeoutMin, AutoDetectTimeoutMax,
        // AutoDetectTimeoutIncrement, AutoDetectTimeout.
        private void UpdateUpDownControl()
        {
            String sDesc = string.Empty;

            // Hidden by default, so the panel shows only while the auto-detect entry is selected.
            this.mPnlTimeout.Visible = false;

            if (mCbBitrates.SelectedItem != null && AutoDetectBitrate.Equals(SelectedBitrate))
            {
                this.mPnlTimeout.Visible = true;

                // The timeout is read before the range is set, as setting the range clamps the
                // up-down's value and its ValueChanged handler stores that value.
                // The range and step are set before Value because a NumericUpDown value outside
                // Minimum and Maximum throws.
                TimeSpan autoDetectTimeout = AutoDetectTimeout;
                mUpDownTimeout.Minimum = (decimal)AutoDetectTimeoutMin.TotalMilliseconds;
                mUpDownTimeout.Maximum = (decimal)AutoDetectTimeoutMax.TotalMilliseconds;
                mUpDownTimeout.Increment = (decimal)AutoDetectTimeoutIncrement.TotalMilliseconds;

                try
                {
                    mUpDownTimeout.Value = (decimal)autoDetectTimeout.TotalMilliseconds;
                }
                catch (Exception)
                {
                    // A stored timeout outside the range is shown as the minimum.
                    // The ValueChanged handler then stores that minimum in mAutoDetectTimeout.
                    mUpDownTimeout.Value = mUpDownTimeout.Minimum;
                }

                // Format placeholders 0, 1 and 2 receive the minimum, the maximum and the
                // increment.
                sDesc = string.Format(Localization.CanBirateCtrl_user.UpDown_AutoDetect_ToolTip,
                    AutoDetectTimeoutMin, AutoDetectTimeoutMax, AutoDetectTimeoutIncrement);
            }

            // Turns the two-character sequences backslash-t and backslash-n into a real tab and
            // newline.
            sDesc = sDesc.Replace(@"\t", "\t");
            sDesc = sDesc.Replace(@"\n", "\n");

            mMyToolTip.SetToolTip(
                mUpDownTimeout, sDesc);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Adds a bitrate to the control.
        /// </summary>
        public void AddBitrate(CanBitrate bitrate)
        {
            // Items are appended without a duplicate check.
            mCbBitrates.Items.Add(bitrate);
            OnListChanged();
        }

        /// <summary>
        /// Removes all bitrates from the control.
        /// </summary>
        public void ClearBitrates()
        {
            // The list is emptied before the rebuild, so no entry counts as user-defined and only
            // the auto-detect and table entries return, with Cia125KBit selected.
            do
            {
                mCbBitrates.Items.Clear();
                break;
            }
            while (false);
            UpdateBitrateList();
            OnListChanged();
        }

        /// <summary>
        /// Removes the given bitrate from the control.
        /// </summary>
        public void RemoveBitrate(CanBitrate bitrate)
        {
            do
            {
                if (!mCbBitrates.Items.Contains(bitrate))
                {
                    break;
                }

                // CiA entries are kept. Other predefined entries can be removed, but the next
                // UpdateBitrateList adds them back.
                if (CanBitrate.CiaBitrates.Contains(bitrate))
                {
                    break;
                }

                mCbBitrates.Items.Remove(bitrate);
            }
            while (false);

            OnListChanged();
        }


        #endregion

        #region protected methods
        /// <summary>
        /// Raises SelectedChanged with empty event args when anyone is subscribed.
        /// </summary>
        private void NotifyValueChanged()
        {
            do
            {
                if (mSelectedChanged == null)
                {
                    break;
                }

                mSelectedChanged(this, new EventArgs());
            }
            while (false);
        }

        /// <summary>
        /// Raises AutoDetectTimeoutChanged with empty event args when anyone is subscribed.
        /// </summary>
        private void OnTimeoutChanged()
        {
            do
            {
                if (mAutoDetectTimeoutChanged == null)
                {
                    break;
                }

                mAutoDetectTimeoutChanged(this, new EventArgs());
            }
            while (false);
        }
        /// <summary>
        /// Register controls come first because they may select Cia125KBit. The up-down refresh
        /// then sees that final selection.
        /// </summary>
        private void OnListChanged()
        {
            do
            {
                UpdatePredefinedBitrateBtrControls();
                UpdateUpDownControl();
                break;
            }
            while (false);
        }

        /// <summary>
        /// Converts the up-down's milliseconds to ticks (×10,000) and snaps the result down onto
        /// the Min + k × Increment grid, capped at Max. Example with 3 s steps: 16,000 ms gives
        /// 160,000,000 ticks; (160,000,000 − 30,000,000) / 30,000,000 = 4, so the stored value is
        /// 30,000,000 + 4 × 30,000,000 ticks = 15 s. The up-down's own Value isn't changed.
        /// </summary>
        private void UpdateAutoDetectTimeout()
        {
            long temp = 0;

            // Need to compute initial x value. forumnla: val = min + step*x.
            // the only possible x is the floor of x=(val-min)/step
            temp = ((long)(mUpDownTimeout.Value * 10000) - AutoDetectTimeoutMin.Ticks) /
                AutoDetectTimeoutIncrement.Ticks;

            mAutoDetectTimeout = new TimeSpan(
                Math.Min(
                    AutoDetectTimeoutMin.Ticks + temp * AutoDetectTimeoutIncrement.Ticks,
                    AutoDetectTimeoutMax.Ticks));
        }
        #endregion

        #region overrides
        protected override void OnResize(EventArgs e)
        {
            // Keeps the outer panel the same size as the control.
            this.mPgBitratePnl.Size = this.Size;

            base.OnResize(e);
        }

        #endregion

        #region private event handler
        void CanBitrateCtrl_Load(object sender, System.EventArgs e)
        {
            do
            {
                // The first list build happens here, once the designer properties have been
                // applied.
                UpdateBitrateList();
                OnListChanged();
                // Stores the snapped timeout even if filling the up-down raised no ValueChanged.
                if (mCbBitrates.SelectedItem != null && AutoDetectBitrate.Equals(SelectedBitrate))
                {
                    UpdateAutoDetectTimeout();
                }
                break;
            }
            while (false);
        }

        void CanBitrateCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            do
            {
                // Subscribers are told before the child controls are refreshed.
                NotifyValueChanged();
                OnListChanged();
                break;
            }
            while (false);
        }

        void mTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox me = sender as TextBox;

            // Read-only boxes skip parsing but still reach the refresh at the end.
            if (me != null && !me.ReadOnly)
            {
                try
                {
                    // CanBitrate is a value type, so newValue is a copy. The edited copy has to
                    // replace the list entry.
                    CanBitrate newValue = SelectedBitrate;

                    // Parses one hex byte: "1C" gives 28. Text that isn't hex, or is above FF,
                    // throws and is handled in the catch below.
                    byte value = byte.Parse(me.Text, NumberStyles.HexNumber);
                    if (me == mTextBoxBt0)
                    {
                        newValue.Btr0 = value;
                    }
                    else
                    {
                        newValue.Btr1 = value;
                    }

                    int index = mCbBitrates.SelectedIndex;
                    // Inserting at index pushes the old entry to index + 1, where it is removed.
                    // The new entry is then selected at the same position.
                    mCbBitrates.Items.Insert(index, newValue);
                    mCbBitrates.Items.RemoveAt(index + 1);
                    mCbBitrates.SelectedIndex = index;
                }
                catch (Exception)
                {
                    // Cancelling keeps focus in the box until the text parses.
                    e.Cancel = true;

                    MessageBox.Show(string.Format(Localization.CanBirateCtrl_user.NoValidBtrRegisterValue, me.Text), "Error",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
            }

            // Runs on every path, so the boxes are redrawn from the selected entry; text that
            // failed to parse is replaced.
            OnListChanged();
        }

        void mUpDown_ValueChanged(object sender, EventArgs e)
        {
            do
            {
                // Snaps and stores first, so AutoDetectTimeoutChanged handlers see the new
                // AutoDetectTimeout.
                UpdateAutoDetectTimeout();
                OnTimeoutChanged();
                break;
            }
            while (false);
        }

        void CanBitrateCtrl_LostFocus(object sender, EventArgs e)
        {
            bool found = false;
            // Matches the typed text against each item's ToString. If several match, the last one
            // stays selected.
            string text = this.mCbBitrates.Text;

            foreach (object i in this.mCbBitrates.Items)
            {
                if (i.ToString() == text)
                {
                    found = true;
                    this.mCbBitrates.SelectedItem = i;
                }
            }

            // An empty list leaves the text as typed.
            if (found || 0 >= this.mCbBitrates.Items.Count)
            {
                return;
            }

            if (this.mCbBitrates.SelectedItem != null)
            {
                // Text that matches no item is replaced by the selected item's name. With no
                // selection, the first item is selected.
                this.mCbBitrates.Text = this.mCbBitrates.SelectedItem.ToString();
            }
            else
            {
                this.mCbBitrates.SelectedItem = this.mCbBitrates.Items[0];
            }
        }
        #endregion

        #region constructor/destructor
        /// <summary>
        /// Creates a new instance of CanBitrateCtrl.
        /// </summary>
        public CanBitrateCtrl()
        {
            // Builds the child controls and wires their handlers. The list stays empty until Load.
            this.InitializeComponent();
        }


        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            do
            {
                if (!disposing)
                {
                    break;
                }

                // components owns the ToolTip, so it is disposed here when disposing is true.
                if (components != null)
                {
                    components.Dispose();
                }

                break;
            }
            while (false);

            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanBitrateCtrl));
            this.mPgBitratePnl = new System.Windows.Forms.Panel();
            this.mPnlBtrRegister = new System.Windows.Forms.Panel();
            this.mTextBoxBt1 = new System.Windows.Forms.TextBox();
            this.mTextBoxBt0 = new System.Windows.Forms.TextBox();
            this.mCbBitrates = new System.Windows.Forms.ComboBox();
            this.mPnlTimeout = new System.Windows.Forms.Panel();
            this.mUpDownTimeout = new System.Windows.Forms.NumericUpDown();
            this.mLabelAutoDetect = new System.Windows.Forms.Label();
            this.mMyToolTip = new System.Windows.Forms.ToolTip(this.components);
            System.Windows.Forms.Label labelBt0 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelBt1 = new System.Windows.Forms.Label();
            this.mPgBitratePnl.SuspendLayout();
            this.mPnlBtrRegister.SuspendLayout();
            this.mPnlTimeout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mUpDownTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // mLabelBt0
            // 
            resources.ApplyResources(labelBt0, "mLabelBt0");
            labelBt0.Name = "mLabelBt0";
            // 
            // mLabelBt1
            // 
            resources.ApplyResources(labelBt1, "mLabelBt1");
            labelBt1.Name = "mLabelBt1";
            // 
            // mPanelOuter
            // 
            this.mPgBitratePnl.Controls.Add(this.mPnlBtrRegister);
            this.mPgBitratePnl.Controls.Add(this.mCbBitrates);
            this.mPgBitratePnl.Controls.Add(this.mPnlTimeout);
            resources.ApplyResources(this.mPgBitratePnl, "mPanelOuter");
            this.mPgBitratePnl.Name = "mPanelOuter";
            // 
            // mPanelBtrRegister
            // 
            resources.ApplyResources(this.mPnlBtrRegister, "mPanelBtrRegister");
            this.mPnlBtrRegister.Controls.Add(labelBt0);
            this.mPnlBtrRegister.Controls.Add(this.mTextBoxBt1);
            this.mPnlBtrRegister.Controls.Add(labelBt1);
            this.mPnlBtrRegister.Controls.Add(this.mTextBoxBt0);
            this.mPnlBtrRegister.Name = "mPanelBtrRegister";
            // 
            // mTextBoxBt1
            // 
            resources.ApplyResources(this.mTextBoxBt1, "mTextBoxBt1");
            this.mTextBoxBt1.Name = "mTextBoxBt1";
            this.mTextBoxBt1.Validating += new System.ComponentModel.CancelEventHandler(this.mTextBox_Validating);
            // 
            // mTextBoxBt0
            // 
            resources.ApplyResources(this.mTextBoxBt0, "mTextBoxBt0");
            this.mTextBoxBt0.Name = "mTextBoxBt0";
            this.mTextBoxBt0.Validating += new System.ComponentModel.CancelEventHandler(this.mTextBox_Validating);
            // 
            // mComboBitrates
            // 
            resources.ApplyResources(this.mCbBitrates, "mComboBitrates");
            this.mCbBitrates.FormattingEnabled = true;
            this.mCbBitrates.Name = "mComboBitrates";
            this.mCbBitrates.SelectedIndexChanged += new System.EventHandler(this.CanBitrateCtrl_SelectedIndexChanged);
            this.mCbBitrates.LostFocus += new System.EventHandler(this.CanBitrateCtrl_LostFocus);
            // 
            // mPanelAutoDetect
            // 
            resources.ApplyResources(this.mPnlTimeout, "mPanelAutoDetect");
            this.mPnlTimeout.Controls.Add(this.mUpDownTimeout);
            this.mPnlTimeout.Controls.Add(this.mLabelAutoDetect);
            this.mPnlTimeout.Name = "mPanelAutoDetect";
            // 
            // mUpDownTimeout
            // 
            resources.ApplyResources(this.mUpDownTimeout, "mUpDownTimeout");
            this.mUpDownTimeout.Name = "mUpDownTimeout";
            this.mUpDownTimeout.ValueChanged += new System.EventHandler(this.mUpDown_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.mLabelAutoDetect, "label1");
            this.mLabelAutoDetect.Name = "label1";
            // 
            // CanBitrateCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mPgBitratePnl);
            this.Name = "CanBitrateCtrl";
            this.Load += new System.EventHandler(this.CanBitrateCtrl_Load);
            this.mPgBitratePnl.ResumeLayout(false);
            this.mPnlBtrRegister.ResumeLayout(false);
            this.mPnlBtrRegister.PerformLayout();
            this.mPnlTimeout.ResumeLayout(false);
            this.mPnlTimeout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mUpDownTimeout)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
