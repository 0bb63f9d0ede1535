/*
 * A WinForms control for choosing a LIN bitrate from a drop-down of speeds, with a numeric box
 * that shows and edits the bitrate of the chosen entry. Picking an item copies its bitrate into
 * the box, enables the box only for editable entries, and raises SelectionChanged. Editing the box
 * writes the new bitrate back into the selected editable speed and raises the event again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Belrilor.Lin.Contract;
using Belrilor.Lin.Resources;


namespace Belrilor.Lin.Controls
{
  [DefaultEvent("SelectionChanged")]
  [Category("LIN")]
  public class LinSpeedControl : UserControl
  {
    private IContainer components;
    private ComboBox mComboBox;
    private Label mLableBitrate;
    private NumericUpDown mUpDown;
    private Label mLableBits;
    private Panel mPanel;

    public LinSpeedControl()
    {
      InitializeComponent();
      InitComboBoxData();
    }

    //
    //  inherited virtual functions
    //
    #region virtual functions

    #region OnSelectionChanged
    [Category("LIN")]
    public event EventHandler<LinSpeedEventArgs> SelectionChanged;

    protected virtual void OnSelectionChanged(ILinSpeed speed)
    {
      var eventHandler = this.SelectionChanged;
      if (eventHandler != null)
      {         
        eventHandler(this, new LinSpeedEventArgs(speed));
      }
    }
    #endregion

    protected override void OnResize(EventArgs e)
    {
      // The inner panel tracks the control's size so its docked or anchored children follow
      // resizing.
      mPanel.Size = Size;
      base.OnResize(e);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    //
    //  private functions
    //
    #region private functions

    #region InitComboBoxData
    private void InitComboBoxData()
    {
      List<LinSpeed> speeds = new List<LinSpeed>();

      // The standard speeds are always available
      speeds.AddRange(LinSpeed.StandardSpeeds);

      // The extra entry is added after the standard speeds, so it appears last in the list.
      speeds.Add(new LinSpeed(1000, LinSpeedControlStrings.GetUserDefined(), false));

      mComboBox.DataSource = speeds;
    }
    #endregion

    #region OnSelectedSpeedChanged
    private void OnSelectedSpeedChanged(object sender, EventArgs e)
    {
      var selected = SelectedSpeed;
      // Detached so that setting Value here does not run OnValueChanged, write the value back and
      // raise the event twice.
      mUpDown.ValueChanged -= OnValueChanged;
      if (selected != null)
      {
        mUpDown.Enabled = !selected.IsReadOnly;
        // NumericUpDown throws if the value lies outside its range of 1 to 20000.
        mUpDown.Value = selected.Bitrate;
      }
      else
      {
        mUpDown.Enabled = false;
        // 1 is the Minimum, so this assignment stays in range.
        mUpDown.Value = 1;
      }
      mUpDown.ValueChanged += OnValueChanged;
      OnSelectionChanged(selected);
    }
    #endregion

    #region OnValueChanged
    private void OnValueChanged(object sender, EventArgs e)
    {
      var speed = SelectedSpeed;
      if (speed != null)
      {
        if (!speed.IsReadOnly)
        {
          // The Maximum of 20000 fits in a ushort, so this cast cannot overflow.
          speed.Bitrate = (ushort)mUpDown.Value;
          OnSelectionChanged(speed);
          return;
        }
      }
    }
    #endregion

    #region InitializeComponent
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(LinSpeedControl));
      this.mComboBox = new ComboBox();
      this.mLableBitrate = new Label();
      this.mUpDown = new NumericUpDown();
      this.mLableBits = new Label();
      this.mPanel = new Panel();
      ((ISupportInitialize)(this.mUpDown)).BeginInit();
      this.mPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // mComboBox
      // 
      resources.ApplyResources(this.mComboBox, "mComboBox");
      this.mComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.mComboBox.FormattingEnabled = true;
      this.mComboBox.Name = "mComboBox";
      this.mComboBox.SelectedIndexChanged += new EventHandler(this.OnSelectedSpeedChanged);
      // 
      // mLableBitrate
      // 
      resources.ApplyResources(this.mLableBitrate, "mLableBitrate");
      this.mLableBitrate.Name = "mLableBitrate";
      // 
      // mUpDown
      // 
      resources.ApplyResources(this.mUpDown, "mUpDown");
      this.mUpDown.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
      this.mUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.mUpDown.Name = "mUpDown";
      this.mUpDown.Value = new decimal(new int[] { 19200, 0, 0, 0 });
      // 
      // mLableBits
      // 
      resources.ApplyResources(this.mLableBits, "mLableBits");
      this.mLableBits.Name = "mLableBits";
      // 
      // mPanel
      // 
      resources.ApplyResources(this.mPanel, "mPanel");
      this.mPanel.Controls.Add(this.mComboBox);
      this.mPanel.Controls.Add(this.mLableBits);
      this.mPanel.Controls.Add(this.mUpDown);
      this.mPanel.Controls.Add(this.mLableBitrate);
      this.mPanel.Name = "mPanel";
      // 
      // LinSpeedControl
      // 
      this.AutoScaleMode = AutoScaleMode.None;
      this.Controls.Add(this.mPanel);
      resources.ApplyResources(this, "$this");
      this.Name = "LinSpeedControl";
      ((ISupportInitialize)(this.mUpDown)).EndInit();
      this.mPanel.ResumeLayout(false);
      this.mPanel.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    #endregion
    
    #region Public functions

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ILinSpeed SelectedSpeed
    {
      get
      {
        return mComboBox.SelectedItem as ILinSpeed;
      }
      set
      {
        // Nulls and speeds not in the list are ignored, so the current selection stays.
        if (value != null
          && mComboBox.Items.Contains(value))
        {
          mComboBox.SelectedItem = value;
        }
      }
    }

    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IList<ILinSpeed> Speeds
    {
      get
      {
        // A new list is returned, so changing it does not change the drop-down.
        return mComboBox.Items.OfType<ILinSpeed>().ToList();
      }
      set
      {
        var selected = SelectedSpeed;
        // Rebinding resets the selection, so the previous speed is restored if the new list
        // contains it.
        mComboBox.DataSource = value;
        SelectedSpeed = selected;
      }
    }
    #endregion
  }
}
