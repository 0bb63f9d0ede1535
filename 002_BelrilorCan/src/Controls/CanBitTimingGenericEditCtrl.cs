using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using Belrilor.Can.Contract;
using Belrilor.Can.Localization;

namespace Belrilor.Can.Controls
{
	/// <summary>
	/// Control for bit timing parameter generic template editing purpose.
	/// </summary>
	public class CanBitTimingGenericEditCtrl : UserControl, INotifyPropertyChanged
	{
	  /// <summary>
    /// Create instance of CAN bit timing parameter editing control.
    /// </summary>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    public CanBitTimingGenericEditCtrl ()
      : this (null)
    {
    }

    /// <summary>
    /// Create instance of CAN bit timing parameter editing control.
    /// </summary>
	  /// <param name="controlFocused">Function that checks if control has a focus. Default is
	  /// used if it is not provided.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    public CanBitTimingGenericEditCtrl (Predicate<Control> controlFocused = null)
    {
      // The focus predicate separates user edits from programmatic updates. UpdateControls sets
      // the name text and the check box, which raises TextChanged and CheckedChanged, and only a
      // focused control may write back into the selected timing.
      m_controlFocused = controlFocused ?? ControlFocusedHelper.ControlFocused;
      //
      // The InitializeComponent function call is required for Windows Forms designers support.
      //
      Template = (ICanBitTimingGeneric)PredefinedCanBitTimings.Instance.Cia500KBit;
      InitializeComponent ();
      //
      mTimingCtrl.Timing = CreateTiming ();
    }

    /// <summary>
    /// Occurs when a property value changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Called when property value has been changed.
    /// </summary>
    /// <param name="propertyName">Property name.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    protected virtual void OnPropertyChanged ([CallerMemberName] string propertyName = null)
    {
      // The handler is copied to a local so an unsubscribe between the null check and the call
      // cannot cause a null invocation.
      PropertyChangedEventHandler onPropertyChanged = PropertyChanged;
      if (onPropertyChanged != null)
        onPropertyChanged (this, new PropertyChangedEventArgs (propertyName));
    }

    /// <summary>
    /// List of CAN bit timing parameters.
    /// </summary>
    public IList<ICanBitTimingGeneric> Timings
    {
      get { return m_timings; }
      //
      set
      {
        m_timings = value;
        // The binding list wraps the caller's list, so entries added or removed through the
        // buttons change that list itself. A null list leaves the control without data, and
        // UpdateStates disables the combo and both buttons.
        m_bindingList = m_timings == null ? null : new BindingList<ICanBitTimingGeneric> (m_timings);
        // A new data source can change the selection. The refresh calls below cover the case where
        // no selection event fires, including a null list.
        mComboTimings.DataSource = m_bindingList;
        //
        UpdateControls ();
        UpdateStates ();
      }
    }

    /// <summary>
    /// Template bit timing parameters that are used as defaults when
    /// new timing is added to the list.
    /// </summary>
		[Browsable (false)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		public ICanBitTimingGeneric Template
	  {
	    get
	    {
		    return m_template;
	    }
      //
	    set
	    {
	      // Null is rejected because CreateTiming dereferences the template without checking.
	      ParamAssert.ParameterNotNull ("Template", value);
		    m_template = value;
	    }
	  }

    /// <summary>
    /// Get of set CAN-FD compatibility support. When support is enabled
    /// edit control displays check box for editing timing parameters
    /// of being compatible with CAN-FD.
    /// </summary>
    public bool CanFdCompatibilitySupported
    {
      get { return m_canFdCompatibilitySupported; }
      set
      {
        if (value == m_canFdCompatibilitySupported)
          return;
        //
        m_canFdCompatibilitySupported = value;
        mCanFdCompatibleCheckBox.Visible = value;
        // Toggling visibility always clears the tick. Whether the selected timing's flag changes
        // depends on the focus predicate, because the handler only writes back when the box counts
        // as focused.
        mCanFdCompatibleCheckBox.Checked = false;
      }
    }

    /// <summary>
    /// Last selected or added bit timing parameters.
    /// </summary>
    public ICanBitTimingGeneric SelectedTiming
    {
      // Returns null when the list is null, empty, or has no selection.
      get { return mComboTimings.SelectedItem as ICanBitTimingGeneric; }
    }

	  #region Event handling section

	  /// <summary>
	  /// Called when button delete clicked.
	  /// </summary>
	  /// <param name="sender">Event sender object.</param>
	  /// <param name="e">Event arguments.</param>
	  [MethodImplAttribute (MethodImplOptions.NoInlining)]
	  private void mButtonDelete_Click (object sender, EventArgs e)
	  {
	    ICanBitTimingGeneric item = SelectedTiming;
	    if (null != item)
      {
	      // Removing through the binding list also removes the entry from the list given to
	      // Timings and from the combo.
	      m_bindingList.Remove (item);
	    }
    }

    /// <summary>
    ///  Called when button new clicked.
    /// </summary>
    /// <param name="sender">Event sender object.</param>
    /// <param name="e">Event arguments.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private void mButtonNew_Click (object sender, EventArgs e)
		{
			ICanBitTimingGeneric newTiming = CreateTiming ();
			m_bindingList.Add (newTiming);
			// The new entry is selected explicitly so the name box and timing editor show it and
			// become editable. The refresh below runs even if no selection event fires.
			mComboTimings.SelectedItem = newTiming;
			UpdateControls ();
			UpdateStates ();
			OnPropertyChanged ("SelectedTiming");
		}

		/// <summary>
    /// Called when timing selection changed.
    /// </summary>
    /// <param name="sender">Event sender object.</param>
    /// <param name="e">Event arguments.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private void mComboTimings_SelectedIndexChanged (object sender, EventArgs e)
    {
	    UpdateControls ();
	    UpdateStates ();
			OnPropertyChanged ("SelectedTiming");
    }

    /// <summary>
    /// Called when name text changed.
    /// </summary>
    /// <param name="sender">Event sender object.</param>
    /// <param name="e">Event arguments.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private void mNameTextBox_TextChanged (object sender, EventArgs e)
    {
      TextBox textBox = sender as TextBox;
      // Text set by UpdateControls arrives while the text box is usually unfocused and is ignored
      // here, so switching the selection does not rename the newly selected entry.
      if (null == textBox || !m_controlFocused (textBox))
        return;
      //
      OnTimingNameChanged (textBox.Text);
    }

    /// <summary>
    /// Called when check box CAN-FD compatible changed.
    /// </summary>
    /// <param name="sender">Event sender object.</param>
    /// <param name="e">Event arguments.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private void mCanFdCompatibleCheckBox_CheckedChanged (object sender, EventArgs e)
    {
      CheckBox checkBox = sender as CheckBox;
      // Same rule as the name box: only a focused check box is treated as a user decision, so
      // programmatic Checked updates never change the timing.
      if (null == checkBox || !m_controlFocused (checkBox))
        return;
      //
      OnCanFdCompatibleCheckChanged (checkBox.Checked);
    }
    #endregion

    /// <summary>
    /// Create additional timings to start editing or when requested.
    /// </summary>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private ICanBitTimingGeneric CreateTiming ()
    {
      // A new timing copies the template's bit rate, segments, jump width and CAN-FD flag. It is
      // always created editable (the false argument) and gets the localized default name.
      return new CanBitTimingGeneric (
        Template.BitsPerSecond,
        Template.TimeSegment1,
        Template.TimeSegment2,
        Template.SynchronizationJumpWidth,
        false,
        Template.IsCanFdCompatible,
        CanBitrateTimingGenericEditCtrl_user.TimingName_NewTiming
			);
	  }

    /// <summary>
    /// Called when user changes timing name.
    /// </summary>
    /// <param name="name"></param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
	  private void OnTimingNameChanged (string name)
    {
      // Nothing happens when no entry is selected, so typing into an empty control is discarded.
      ICanBitTimingGeneric selected = SelectedTiming;
      if (null != selected)
        selected.Name = name;
    }

    /// <summary>
    /// Called when users accepts CAN-FD compatibility for selected CAN bit timing parameter.
    /// </summary>
    /// <param name="isCompatibleWithCanFd"></param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
	  private void OnCanFdCompatibleCheckChanged (bool isCompatibleWithCanFd)
    {
      ICanBitTimingGeneric selected = SelectedTiming;
      if (null != selected)
        selected.IsCanFdCompatible = isCompatibleWithCanFd;
    }

    /// <summary>
    /// Update all readonly and enabled states.
    /// </summary>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private void UpdateStates ()
    {
      ICanBitTimingGeneric selected = mComboTimings.SelectedItem as ICanBitTimingGeneric;
      bool hasSelection = m_bindingList != null && selected != null;
      // With no selection the entry is treated as read-only, so nothing can be edited without a
      // target.
      bool selectedReadOnly = selected == null || selected.IsReadOnly;
      //
      mComboTimings.Enabled = m_bindingList != null;
      mButtonNew.Enabled = m_bindingList != null;
      // Delete depends only on a list and a selection, not on IsReadOnly.
      mButtonDelete.Enabled = m_bindingList != null && mComboTimings.SelectedItem != null;
      //
      mTextBoxName.ReadOnly = !hasSelection || selectedReadOnly;
      mTimingCtrl.ReadOnly = !hasSelection || selectedReadOnly;
      //
      mCanFdCompatibleCheckBox.Enabled = hasSelection && !selectedReadOnly;
    }

    /// <summary>
    /// Update all controls when the list of bit timings selections has changed.
    /// </summary>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
		private void UpdateControls ()
    {
      ICanBitTimingGeneric selected = SelectedTiming;
      // A null name clears the text box when nothing is selected.
      mTextBoxName.Text = selected != null ? selected.Name : null;
      // With no selection the timing editor shows a fresh template copy that is not added to the
      // list. It stays read-only because UpdateStates finds no selection.
      mTimingCtrl.Timing = selected != null ? selected : CreateTiming ();
      mCanFdCompatibleCheckBox.Checked = selected != null && selected.IsCanFdCompatible;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">Disposing explicitly or not.</param>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    protected override void Dispose (bool disposing)
    {
      if (disposing)
      {
        // Disposing the container also disposes the tool tip registered with it.
        if (components != null)
          components.Dispose ();
      }
      //
      base.Dispose (disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for designer support.
    /// </summary>
    [MethodImplAttribute (MethodImplOptions.NoInlining)]
    private void InitializeComponent ()
    {
      this.components = new System.ComponentModel.Container ();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (CanBitTimingGenericEditCtrl));
      this.mPanel = new System.Windows.Forms.Panel ();
      this.mButtonNew = new System.Windows.Forms.Button ();
      this.mButtonDelete = new System.Windows.Forms.Button ();
      this.mComboTimings = new System.Windows.Forms.ComboBox ();
      this.mCanFdCompatibleCheckBox = new System.Windows.Forms.CheckBox ();
      this.mTextBoxName = new System.Windows.Forms.TextBox ();
      this.mTimingCtrl = new CanBitTimingGenericCtrl ();
      this.mLabelName = new System.Windows.Forms.Label ();
      this.mToolTip = new System.Windows.Forms.ToolTip (this.components);
      this.mPanel.SuspendLayout ();
      this.SuspendLayout ();
      //
      // mPanel
      //
      this.mPanel.Controls.Add (this.mButtonNew);
      this.mPanel.Controls.Add (this.mButtonDelete);
      this.mPanel.Controls.Add (this.mComboTimings);
      this.mPanel.Controls.Add (this.mCanFdCompatibleCheckBox);
      this.mPanel.Controls.Add (this.mTextBoxName);
      this.mPanel.Controls.Add (this.mTimingCtrl);
      this.mPanel.Controls.Add (this.mLabelName);
      resources.ApplyResources (this.mPanel, "mPanel");
      this.mPanel.Name = "mPanel";
      //
      // mButtonNew
      //
      resources.ApplyResources (this.mButtonNew, "mButtonNew");
      this.mButtonNew.Image = Properties.Resources.Create_16x;
      this.mButtonNew.Name = "mButtonNew";
      this.mButtonNew.UseVisualStyleBackColor = true;
      this.mButtonNew.Click += new System.EventHandler (this.mButtonNew_Click);
      //
      // mButtonDelete
      //
      resources.ApplyResources (this.mButtonDelete, "mButtonDelete");
      this.mButtonDelete.Image = Properties.Resources.Cancel_16x;
      this.mButtonDelete.Name = "mButtonDelete";
      this.mButtonDelete.UseVisualStyleBackColor = true;
      this.mButtonDelete.Click += new System.EventHandler (this.mButtonDelete_Click);
      //
      // mComboTimings
      //
      resources.ApplyResources (this.mComboTimings, "mComboTimings");
      // The combo shows each entry's Name, so entries with equal names look identical in the list.
      this.mComboTimings.DisplayMember = "Name";
      this.mComboTimings.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.mComboTimings.FormattingEnabled = true;
      this.mComboTimings.Name = "mComboTimings";
      this.mComboTimings.ValueMember = "Name";
      this.mComboTimings.SelectedIndexChanged += new System.EventHandler (this.mComboTimings_SelectedIndexChanged);
      //
      // mCanFdCompatibleCheckBox
      //
      resources.ApplyResources (this.mCanFdCompatibleCheckBox, "mCanFdCompatibleCheckBox");
      this.mCanFdCompatibleCheckBox.Name = "mCanFdCompatibleCheckBox";
      this.mCanFdCompatibleCheckBox.UseVisualStyleBackColor = true;
      this.mCanFdCompatibleCheckBox.CheckedChanged += new System.EventHandler (this.mCanFdCompatibleCheckBox_CheckedChanged);
      //
      // mNameTextBox
      //
      resources.ApplyResources (this.mTextBoxName, "mNameTextBox");
      this.mTextBoxName.Name = "mNameTextBox";
      // The name box starts read-only until a list with an editable selection is assigned.
      this.mTextBoxName.ReadOnly = true;
      this.mTextBoxName.TextChanged += new System.EventHandler (this.mNameTextBox_TextChanged);
      //
      // mCanBitTimingGenericCtrl
      //
      resources.ApplyResources (this.mTimingCtrl, "mCanBitTimingGenericCtrl");
      this.mTimingCtrl.Name = "mCanBitTimingGenericCtrl";
      // The timing editor starts read-only for the same reason as the name box.
      this.mTimingCtrl.ReadOnly = true;
      //
      // mLabelName
      //
      resources.ApplyResources (this.mLabelName, "mLabelName");
      this.mLabelName.Name = "mLabelName";
      //
      // CanBitTimingGenericEditCtrl
      //
      resources.ApplyResources (this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add (this.mPanel);
      this.Name = "CanBitTimingGenericEditCtrl";
      this.mPanel.ResumeLayout (false);
      this.mPanel.PerformLayout ();
      this.ResumeLayout (false);
    }

    #endregion

    // =================
    // Private storage
    // =================
    /// <summary>
    /// List of timings on which bind.
    /// </summary>
    private IList<ICanBitTimingGeneric> m_timings;
    /// <summary>
    /// Created binding list from timings.
    /// </summary>
    private BindingList<ICanBitTimingGeneric> m_bindingList;
    /// <summary>
    /// Function that checks whether control has a focus.
    /// </summary>
    private readonly Predicate<Control> m_controlFocused;
    /// <summary>
    /// Template to default to.
    /// </summary>
    private ICanBitTimingGeneric m_template;
    /// <summary>
    /// Whether CAN-FD compatibility editing is supported.
    /// </summary>
    private bool m_canFdCompatibilitySupported = true;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel mPanel;
    private System.Windows.Forms.ToolTip mToolTip;
    private System.Windows.Forms.Label mLabelName;
    private CanBitTimingGenericCtrl mTimingCtrl;
    private System.Windows.Forms.TextBox mTextBoxName;
    private System.Windows.Forms.CheckBox mCanFdCompatibleCheckBox;
    private System.Windows.Forms.ComboBox mComboTimings;
    private System.Windows.Forms.Button mButtonNew;
    private System.Windows.Forms.Button mButtonDelete;
  }
}
