using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Controllers;
using Belrilor.Can.Localization;

namespace Belrilor.Can.Controls
{
  public class CanBitTimingRawCtrl : UserControl
  {
    private readonly Predicate<Control> mControlFocused;
    private ICanBitTimingRaw mTiming;

    /// <summary>
    /// Designer variable used to keep track of non-visual components.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel mPanel;
    private System.Windows.Forms.TextBox mTextBoxSamplePoint;
    private System.Windows.Forms.ComboBox mComboSampling;
    private System.Windows.Forms.Label mLabelSampling;
    private System.Windows.Forms.Label mLabelSyncJumpWidth;
    private System.Windows.Forms.Label mLabelSamplePoint;
    private System.Windows.Forms.Label mLabelPrescaler;
    private System.Windows.Forms.NumericUpDown mUpDownSyncJumpWidth;
    private System.Windows.Forms.NumericUpDown mUpDownTs2;
    private System.Windows.Forms.NumericUpDown mUpDownTs1;
    private System.Windows.Forms.NumericUpDown mUpDownPrescaler;
    private System.Windows.Forms.ToolTip mToolTip;
    private System.Windows.Forms.TextBox mTextBoxBitsPerSecond;
    private System.Windows.Forms.Label mLabelBitsPerSecond;
    private System.Windows.Forms.Label mLabelTdo;
    private System.Windows.Forms.NumericUpDown mUpDownTdo;
    private System.Windows.Forms.TextBox mTextBoxClock;
    private System.Windows.Forms.TextBox mTextBoxCtrl;
    private System.Windows.Forms.Label mLabelController;
    private System.Windows.Forms.TrackBar mTrackBarSamplePoint;

    /// <summary>
    /// Gets the timing capabilities of the controller that match the
    /// current timing (fast data timing or standard timing).
    /// </summary>
    private ICanBitTimingRawCapabilities TimingCapabilities
    {
      get
      {
        if (((ICanBitTiming)Timing).IsFastDataTiming)
        {
          return (ICanBitTimingRawCapabilities)Timing.ControllerProperties.FastTimingCapabilities;
        }
        return (ICanBitTimingRawCapabilities)Timing.ControllerProperties.StandardTimingCapabilities;
      }
    }

    /// <summary>
    /// Gets or sets the timing object edited by this control.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ICanBitTimingRaw Timing
    {
      get
      {
        return mTiming;
      }
      set
      {
        ParamAssert.ParameterNotNull("Timing", value);
        AttachTiming(Timing, false);
        mTiming = value;
        DeviceCtrl();
        ClockCtrl();
        PrescalerCtrl();
        TimeSegment1Ctrl();
        TimeSegment2Ctrl();
        BitsPerSecondCtrl();
        SamplingCtrl();
        SynchronizationJumpWidthCtrl();
        SamplePointCtrl();
        SamplePointTrackBarCtrl();
        TdoCtrl();
        AttachTiming(Timing, true);
      }
    }

    public CanBitTimingRawCtrl(Predicate<Control> controlFocused = null)
    {
      mControlFocused = controlFocused ?? new Predicate<Control>(ControlFocusedHelper.ControlFocused);
      InitializeComponent();
      mUpDownPrescaler.Minimum = 1;
      mUpDownPrescaler.Maximum = 10000000;
      mUpDownTs1.Minimum = 1;
      mUpDownTs1.Maximum = 65535;
      mUpDownTs2.Minimum = 1;
      mUpDownTs2.Maximum = 65535;
      mComboSampling.DataSource = Enum.GetValues(typeof(BusSampling)).Cast<BusSampling>().ToList();
      mUpDownSyncJumpWidth.Minimum = 1;
      mUpDownSyncJumpWidth.Maximum = 65535;
      mUpDownTdo.Minimum = 1;
      mUpDownTdo.Maximum = 65535;
      ICanControllerProperties properties = IfiCan.Instance;
      Timing = new CanBitTimingRaw(properties, false,
        properties.StandardTimingCapabilities.PrescalerMin,
        properties.StandardTimingCapabilities.TimeSegment1Min,
        properties.StandardTimingCapabilities.TimeSegment2Min,
        properties.StandardTimingCapabilities.SynchronizationJumpWidthMin,
        properties.StandardTimingCapabilities.TransceiverDelayCompensationOffsetMin,
        false, default(BusSampling), "User Defined");
    }

    public CanBitTimingRawCtrl() : this(null)
    {
    }

    /// <summary>
    /// Formats a clock frequency in Hz as MHz.
    /// </summary>
    private static string FormatClockFrequency(uint frequency)
    {
      return string.Format("{0}MHz", frequency / 1000000u);
    }

    protected override void OnResize(EventArgs e)
    {
      mPanel.Size = Size;
      base.OnResize(e);
    }

    /// <summary>
    /// Disposes resources used by the control.
    /// </summary>
    /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        AttachTiming(mTiming, false);
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CanBitTimingRawCtrl));
        this.mPanel = new System.Windows.Forms.Panel();
        this.mTrackBarSamplePoint = new System.Windows.Forms.TrackBar();
        this.mTextBoxClock = new System.Windows.Forms.TextBox();
        this.mTextBoxCtrl = new System.Windows.Forms.TextBox();
        this.mTextBoxBitsPerSecond = new System.Windows.Forms.TextBox();
        this.mTextBoxSamplePoint = new System.Windows.Forms.TextBox();
        this.mComboSampling = new System.Windows.Forms.ComboBox();
        this.mLabelSampling = new System.Windows.Forms.Label();
        this.mLabelBitsPerSecond = new System.Windows.Forms.Label();
        this.mLabelTdo = new System.Windows.Forms.Label();
        this.mLabelSyncJumpWidth = new System.Windows.Forms.Label();
        this.mLabelController = new System.Windows.Forms.Label();
        this.mLabelSamplePoint = new System.Windows.Forms.Label();
        this.mLabelPrescaler = new System.Windows.Forms.Label();
        this.mUpDownTdo = new System.Windows.Forms.NumericUpDown();
        this.mUpDownSyncJumpWidth = new System.Windows.Forms.NumericUpDown();
        this.mUpDownTs2 = new System.Windows.Forms.NumericUpDown();
        this.mUpDownTs1 = new System.Windows.Forms.NumericUpDown();
        this.mUpDownPrescaler = new System.Windows.Forms.NumericUpDown();
        this.mToolTip = new System.Windows.Forms.ToolTip(this.components);
        this.mPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mTrackBarSamplePoint)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownTdo)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownSyncJumpWidth)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownTs2)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownTs1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownPrescaler)).BeginInit();
        this.SuspendLayout();
        // 
        // mPanel
        // 
        resources.ApplyResources(this.mPanel, "mPanel");
        this.mPanel.Controls.Add(this.mTrackBarSamplePoint);
        this.mPanel.Controls.Add(this.mTextBoxClock);
        this.mPanel.Controls.Add(this.mTextBoxCtrl);
        this.mPanel.Controls.Add(this.mTextBoxBitsPerSecond);
        this.mPanel.Controls.Add(this.mTextBoxSamplePoint);
        this.mPanel.Controls.Add(this.mComboSampling);
        this.mPanel.Controls.Add(this.mLabelSampling);
        this.mPanel.Controls.Add(this.mLabelBitsPerSecond);
        this.mPanel.Controls.Add(this.mLabelTdo);
        this.mPanel.Controls.Add(this.mLabelSyncJumpWidth);
        this.mPanel.Controls.Add(this.mLabelController);
        this.mPanel.Controls.Add(this.mLabelSamplePoint);
        this.mPanel.Controls.Add(this.mLabelPrescaler);
        this.mPanel.Controls.Add(this.mUpDownTdo);
        this.mPanel.Controls.Add(this.mUpDownSyncJumpWidth);
        this.mPanel.Controls.Add(this.mUpDownTs2);
        this.mPanel.Controls.Add(this.mUpDownTs1);
        this.mPanel.Controls.Add(this.mUpDownPrescaler);
        this.mPanel.Name = "mPanel";
        this.mToolTip.SetToolTip(this.mPanel, resources.GetString("mPanel.ToolTip"));
        // 
        // mTrackBarSamplePoint
        // 
        resources.ApplyResources(this.mTrackBarSamplePoint, "mTrackBarSamplePoint");
        this.mTrackBarSamplePoint.Maximum = 95;
        this.mTrackBarSamplePoint.Minimum = 5;
        this.mTrackBarSamplePoint.Name = "mTrackBarSamplePoint";
        this.mTrackBarSamplePoint.TickStyle = System.Windows.Forms.TickStyle.None;
        this.mToolTip.SetToolTip(this.mTrackBarSamplePoint, resources.GetString("mTrackBarSamplePoint.ToolTip"));
        this.mTrackBarSamplePoint.Value = 50;
        this.mTrackBarSamplePoint.Scroll += new System.EventHandler(this.On_mTrackBarSamplePoint_Scroll);
        // 
        // mTextBoxClock
        // 
        resources.ApplyResources(this.mTextBoxClock, "mTextBoxClock");
        this.mTextBoxClock.Name = "mTextBoxClock";
        this.mTextBoxClock.ReadOnly = true;
        this.mTextBoxClock.TabStop = false;
        this.mToolTip.SetToolTip(this.mTextBoxClock, resources.GetString("mTextBoxClock.ToolTip"));
        // 
        // mTextBoxCtrl
        // 
        resources.ApplyResources(this.mTextBoxCtrl, "mTextBoxCtrl");
        this.mTextBoxCtrl.Name = "mTextBoxCtrl";
        this.mTextBoxCtrl.ReadOnly = true;
        this.mTextBoxCtrl.TabStop = false;
        this.mToolTip.SetToolTip(this.mTextBoxCtrl, resources.GetString("mTextBoxCtrl.ToolTip"));
        // 
        // mTextBoxBitsPerSecond
        // 
        resources.ApplyResources(this.mTextBoxBitsPerSecond, "mTextBoxBitsPerSecond");
        this.mTextBoxBitsPerSecond.Name = "mTextBoxBitsPerSecond";
        this.mTextBoxBitsPerSecond.ReadOnly = true;
        this.mTextBoxBitsPerSecond.TabStop = false;
        this.mToolTip.SetToolTip(this.mTextBoxBitsPerSecond, resources.GetString("mTextBoxBitsPerSecond.ToolTip"));
        // 
        // mTextBoxSamplePoint
        // 
        resources.ApplyResources(this.mTextBoxSamplePoint, "mTextBoxSamplePoint");
        this.mTextBoxSamplePoint.Name = "mTextBoxSamplePoint";
        this.mTextBoxSamplePoint.ReadOnly = true;
        this.mTextBoxSamplePoint.TabStop = false;
        this.mToolTip.SetToolTip(this.mTextBoxSamplePoint, resources.GetString("mTextBoxSamplePoint.ToolTip"));
        // 
        // mComboSampling
        // 
        resources.ApplyResources(this.mComboSampling, "mComboSampling");
        this.mComboSampling.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.mComboSampling.FormattingEnabled = true;
        this.mComboSampling.Name = "mComboSampling";
        this.mToolTip.SetToolTip(this.mComboSampling, resources.GetString("mComboSampling.ToolTip"));
        this.mComboSampling.SelectedIndexChanged += new System.EventHandler(this.On_mComboSampling_SelectedIndexChanged);
        // 
        // mLabelSampling
        // 
        resources.ApplyResources(this.mLabelSampling, "mLabelSampling");
        this.mLabelSampling.Name = "mLabelSampling";
        this.mToolTip.SetToolTip(this.mLabelSampling, resources.GetString("mLabelSampling.ToolTip"));
        // 
        // mLabelBitsPerSecond
        // 
        resources.ApplyResources(this.mLabelBitsPerSecond, "mLabelBitsPerSecond");
        this.mLabelBitsPerSecond.Name = "mLabelBitsPerSecond";
        this.mToolTip.SetToolTip(this.mLabelBitsPerSecond, resources.GetString("mLabelBitsPerSecond.ToolTip"));
        // 
        // mLabelTdo
        // 
        resources.ApplyResources(this.mLabelTdo, "mLabelTdo");
        this.mLabelTdo.Name = "mLabelTdo";
        this.mToolTip.SetToolTip(this.mLabelTdo, resources.GetString("mLabelTdo.ToolTip"));
        // 
        // mLabelSyncJumpWidth
        // 
        resources.ApplyResources(this.mLabelSyncJumpWidth, "mLabelSyncJumpWidth");
        this.mLabelSyncJumpWidth.Name = "mLabelSyncJumpWidth";
        this.mToolTip.SetToolTip(this.mLabelSyncJumpWidth, resources.GetString("mLabelSyncJumpWidth.ToolTip"));
        // 
        // mLabelController
        // 
        resources.ApplyResources(this.mLabelController, "mLabelController");
        this.mLabelController.Name = "mLabelController";
        this.mToolTip.SetToolTip(this.mLabelController, resources.GetString("mLabelController.ToolTip"));
        // 
        // mLabelSamplePoint
        // 
        resources.ApplyResources(this.mLabelSamplePoint, "mLabelSamplePoint");
        this.mLabelSamplePoint.Name = "mLabelSamplePoint";
        this.mToolTip.SetToolTip(this.mLabelSamplePoint, resources.GetString("mLabelSamplePoint.ToolTip"));
        // 
        // mLabelPrescaler
        // 
        resources.ApplyResources(this.mLabelPrescaler, "mLabelPrescaler");
        this.mLabelPrescaler.Name = "mLabelPrescaler";
        this.mToolTip.SetToolTip(this.mLabelPrescaler, resources.GetString("mLabelPrescaler.ToolTip"));
        // 
        // mUpDownTdo
        // 
        resources.ApplyResources(this.mUpDownTdo, "mUpDownTdo");
        this.mUpDownTdo.Name = "mUpDownTdo";
        this.mToolTip.SetToolTip(this.mUpDownTdo, resources.GetString("mUpDownTdo.ToolTip"));
        this.mUpDownTdo.ValueChanged += new System.EventHandler(this.On_mUpDownTdo_ValueChanged);
        this.mUpDownTdo.Leave += new System.EventHandler(this.On_mUpDownTdo_Leave);
        // 
        // mUpDownSyncJumpWidth
        // 
        resources.ApplyResources(this.mUpDownSyncJumpWidth, "mUpDownSyncJumpWidth");
        this.mUpDownSyncJumpWidth.Name = "mUpDownSyncJumpWidth";
        this.mToolTip.SetToolTip(this.mUpDownSyncJumpWidth, resources.GetString("mUpDownSyncJumpWidth.ToolTip"));
        this.mUpDownSyncJumpWidth.ValueChanged += new System.EventHandler(this.On_mUpDownSjw_ValueChanged);
        this.mUpDownSyncJumpWidth.Leave += new System.EventHandler(this.On_mUpDownSjw_Leave);
        // 
        // mUpDownTs2
        // 
        resources.ApplyResources(this.mUpDownTs2, "mUpDownTs2");
        this.mUpDownTs2.Name = "mUpDownTs2";
        this.mToolTip.SetToolTip(this.mUpDownTs2, resources.GetString("mUpDownTs2.ToolTip"));
        this.mUpDownTs2.ValueChanged += new System.EventHandler(this.On_mUpDownTs2_ValueChanged);
        this.mUpDownTs2.Leave += new System.EventHandler(this.On_mUpDownTs2_Leave);
        // 
        // mUpDownTs1
        // 
        resources.ApplyResources(this.mUpDownTs1, "mUpDownTs1");
        this.mUpDownTs1.Name = "mUpDownTs1";
        this.mToolTip.SetToolTip(this.mUpDownTs1, resources.GetString("mUpDownTs1.ToolTip"));
        this.mUpDownTs1.ValueChanged += new System.EventHandler(this.On_mUpDownTs1_ValueChanged);
        this.mUpDownTs1.Leave += new System.EventHandler(this.On_mUpDownTs1_Leave);
        // 
        // mUpDownPrescaler
        // 
        resources.ApplyResources(this.mUpDownPrescaler, "mUpDownPrescaler");
        this.mUpDownPrescaler.Name = "mUpDownPrescaler";
        this.mToolTip.SetToolTip(this.mUpDownPrescaler, resources.GetString("mUpDownPrescaler.ToolTip"));
        this.mUpDownPrescaler.ValueChanged += new System.EventHandler(this.On_mUpDownPrescaler_ValueChanged);
        this.mUpDownPrescaler.Leave += new System.EventHandler(this.On_mUpDownPrescaler_Leave);
        // 
        // CanBitTimingRawCtrl
        // 
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.mPanel);
        this.Name = "CanBitTimingRawCtrl";
        this.mToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
        this.mPanel.ResumeLayout(false);
        this.mPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.mTrackBarSamplePoint)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownTdo)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownSyncJumpWidth)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownTs2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownTs1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.mUpDownPrescaler)).EndInit();
        this.ResumeLayout(false);

    }

    #endregion


    #region Timing update

    /// <summary>
    /// Attaches to or detaches from the property change notifications of the timing object.
    /// </summary>
    /// <param name="timing">The timing object.</param>
    /// <param name="attach">true to attach; false to detach.</param>
    private void AttachTiming(ICanBitTimingRaw timing, bool attach)
    {
      if (timing == null)
      {
        return;
      }
      if (attach)
      {
        ((INotifyPropertyChanged)timing).PropertyChanged += new PropertyChangedEventHandler(On_TimingProperty_Changed);
      }
      else
      {
        ((INotifyPropertyChanged)timing).PropertyChanged -= new PropertyChangedEventHandler(On_TimingProperty_Changed);
      }
    }

    private void SetPrescaler(uint value)
    {
      Timing.Prescaler = value;
    }

    /// <summary>
    /// Moves the sample point by shifting time quanta between
    /// time segment 1 and time segment 2.
    /// </summary>
    /// <param name="timeSegment1">The new value of time segment 1.</param>
    private void SetSamplePoint(ushort timeSegment1)
    {
      int timeSegments = ((ICanBitTiming)Timing).TimeSegment1 + ((ICanBitTiming)Timing).TimeSegment2;
      ((ICanBitTiming)Timing).TimeSegment1 = timeSegment1;
      ((ICanBitTiming)Timing).TimeSegment2 = (ushort)(timeSegments - timeSegment1);
    }

    private void SetTimeSegment1(ushort value)
    {
      ((ICanBitTiming)Timing).TimeSegment1 = value;
    }

    private void SetTimeSegment2(ushort value)
    {
      ((ICanBitTiming)Timing).TimeSegment2 = value;
    }

    private void SetSynchronizationJumpWidth(ushort value)
    {
      ((ICanBitTiming)Timing).SynchronizationJumpWidth = value;
    }

    private void SetTransceiverDelayCompensationOffset(ushort value)
    {
      Timing.TransceiverDelayCompensationOffset = value;
    }

    #endregion


    #region Event handling

    private void On_mUpDownPrescaler_ValueChanged(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        SetPrescaler((uint)ctrl.Value);
      }
    }

    private void On_mUpDownPrescaler_Leave(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if (ctrl != null)
      {
        SetPrescaler((uint)ctrl.Value);
      }
    }

    private void On_mTrackBarSamplePoint_Scroll(object sender, System.EventArgs e)
    {
      TrackBar ctrl = sender as TrackBar;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        SetSamplePoint((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownTs1_ValueChanged(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        SetTimeSegment1((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownTs1_Leave(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if (ctrl != null)
      {
        SetTimeSegment1((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownTs2_ValueChanged(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        SetTimeSegment2((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownTs2_Leave(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if (ctrl != null)
      {
        SetTimeSegment2((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownSjw_ValueChanged(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        SetSynchronizationJumpWidth((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownSjw_Leave(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if (ctrl != null)
      {
        SetSynchronizationJumpWidth((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownTdo_ValueChanged(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        SetTransceiverDelayCompensationOffset((ushort)ctrl.Value);
      }
    }

    private void On_mUpDownTdo_Leave(object sender, System.EventArgs e)
    {
      NumericUpDown ctrl = sender as NumericUpDown;
      if (ctrl != null)
      {
        SetTransceiverDelayCompensationOffset((ushort)ctrl.Value);
      }
    }

    void On_mComboSampling_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      var ctrl = sender as ComboBox;
      if ((ctrl != null) && mControlFocused(ctrl))
      {
        Timing.Sampling = (BusSampling)ctrl.SelectedItem;
      }
    }

    #endregion


    #region GUI update

    /// <summary>
    /// Event invoked when the underlying timing object has been changed.
    /// This event invokes an GUI update to update the attribute values
    /// of each control to reflect the current timing attributes.
    /// </summary>
    /// <param name="sender">The timing object.</param>
    /// <param name="e">The event object, containing the property name.</param>
    private void On_TimingProperty_Changed(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "SamplePoint":
          SamplePointCtrl();
          return;
        case "TimeSegment2":
          TimeSegment2Ctrl();
          SamplePointTrackBarCtrl();
          return;
        case "TimeSegment1":
          TimeSegment1Ctrl();
          SamplePointTrackBarCtrl();
          return;
        case "CalculatedBitsPerSecond":
          BitsPerSecondCtrl();
          return;
        case "Sampling":
          SamplingCtrl();
          return;
        case "SynchronizationJumpWidth":
          SynchronizationJumpWidthCtrl();
          return;
        case "TransceiverDelayCompensationOffset":
          TdoCtrl();
          return;
        case "Prescaler":
          PrescalerCtrl();
          return;
        default:
          return;
      }
    }

    #endregion
    #region Control update

    /// <summary>
    /// Updates the controller GUI.
    /// </summary>
    void DeviceCtrl()
    {
      mTextBoxCtrl.Text = Timing.ControllerProperties.Name;
    }

    /// <summary>
    /// Updates the clock frequency GUI.
    /// </summary>
    void ClockCtrl()
    {
      mTextBoxClock.Text = FormatClockFrequency(Timing.ControllerProperties.ClockFrequency);
      string tooltip = string.Format(CanBitTimingRawCtrl_user.TooltipClockFrequency, Timing.ControllerProperties.ClockCycle);
      mToolTip.SetToolTip(mTextBoxClock, tooltip);
    }

    /// <summary>
    /// Updates the Prescaler control GUI.
    /// </summary>
    void PrescalerCtrl()
    {
      mUpDownPrescaler.Minimum = TimingCapabilities.PrescalerMin;
      mUpDownPrescaler.Maximum = TimingCapabilities.PrescalerMax;
      mUpDownPrescaler.Value = Timing.Prescaler;
      string tooltip = String.Format(CanBitTimingRawCtrl_user.TooltipPrescaler, Timing.Prescaler, Timing.TimeQuanta);
      mToolTip.SetToolTip(mUpDownPrescaler, tooltip);
    }

    /// <summary>
    /// Updates the TimeSegment1 control GUI.
    /// </summary>
    void TimeSegment1Ctrl()
    {
      mUpDownTs1.Minimum = TimingCapabilities.TimeSegment1Min;
      mUpDownTs1.Maximum = TimingCapabilities.TimeSegment1Max;
      mUpDownTs1.Value = ((ICanBitTiming)Timing).TimeSegment1;
      string tooltip = String.Format(CanBitTimingRawCtrl_user.TooltipTimeSegment1, ((ICanBitTiming)Timing).TimeSegment1, Timing.TimeQuanta * ((ICanBitTiming)Timing).TimeSegment1);
      mToolTip.SetToolTip(mUpDownTs1, tooltip);
    }

    /// <summary>
    /// Updates the TimeSegment2 control GUI and the upper limit
    /// of the SynchronizationJumpWidth control.
    /// </summary>
    void TimeSegment2Ctrl()
    {
      mUpDownTs2.Minimum = TimingCapabilities.TimeSegment2Min;
      mUpDownTs2.Maximum = TimingCapabilities.TimeSegment2Max;
      mUpDownTs2.Value = ((ICanBitTiming)Timing).TimeSegment2;
      mUpDownSyncJumpWidth.Maximum = Math.Min(((ICanBitTiming)Timing).TimeSegment2, TimingCapabilities.SynchronizationJumpWidthMax);
      string tooltip = String.Format(CanBitTimingRawCtrl_user.TooltipTimeSegment2, ((ICanBitTiming)Timing).TimeSegment2, Timing.TimeQuanta * ((ICanBitTiming)Timing).TimeSegment2);
      mToolTip.SetToolTip(mUpDownTs2, tooltip);
    }

    /// <summary>
    /// Updates the bits per second GUI.
    /// </summary>
    void BitsPerSecondCtrl()
    {
      mTextBoxBitsPerSecond.Text = string.Format("{0:F}", ((ICanBitTiming)Timing).CalculatedBitsPerSecond);
    }

    /// <summary>
    /// Updates the Sampling control GUI.
    /// </summary>
    void SamplingCtrl()
    {
      mComboSampling.Enabled = TimingCapabilities.TrippleSamplingSupported;
      mComboSampling.SelectedItem = Timing.Sampling;
    }

    /// <summary>
    /// Updates the SynchronizationJumpWidth control GUI.
    /// </summary>
    void SynchronizationJumpWidthCtrl()
    {
      mUpDownSyncJumpWidth.Minimum = TimingCapabilities.SynchronizationJumpWidthMin;
      mUpDownSyncJumpWidth.Maximum = Math.Min(((ICanBitTiming)Timing).TimeSegment2, TimingCapabilities.SynchronizationJumpWidthMax);
      mUpDownSyncJumpWidth.Value = ((ICanBitTiming)Timing).SynchronizationJumpWidth;
      string tooltip = String.Format(CanBitTimingRawCtrl_user.TooltipSychronizationJumpWidth, ((ICanBitTiming)Timing).SynchronizationJumpWidth, Timing.TimeQuanta * ((ICanBitTiming)Timing).SynchronizationJumpWidth);
      mToolTip.SetToolTip(mUpDownSyncJumpWidth, tooltip);
    }

    /// <summary>
    /// Updates the SamplePoint text GUI.
    /// </summary>
    void SamplePointCtrl()
    {
      mTextBoxSamplePoint.Text = string.Format("{0:F}%", ((ICanBitTiming)Timing).SamplePoint);
    }

    /// <summary>
    /// Updates the SamplePoint track bar GUI.
    /// </summary>
    void SamplePointTrackBarCtrl()
    {
      var xvalue = ((ICanBitTiming)Timing).TimeSegment1 + ((ICanBitTiming)Timing).TimeSegment2;
      var xpos = Math.Max(TimingCapabilities.TimeSegment1Min, xvalue - TimingCapabilities.TimeSegment2Max);
      var xmax = Math.Min(xvalue - TimingCapabilities.TimeSegment2Min, TimingCapabilities.TimeSegment1Max);
      mTrackBarSamplePoint.Minimum = xpos;
      mTrackBarSamplePoint.Maximum = xmax;
      mTrackBarSamplePoint.Value = ((ICanBitTiming)Timing).TimeSegment1;
    }

    /// <summary>
    /// Updates the Tdo control GUI.
    /// </summary>
    void TdoCtrl()
    {
      mUpDownTdo.Visible = ((ICanBitTiming)Timing).IsFastDataTiming;
      mLabelTdo.Visible = ((ICanBitTiming)Timing).IsFastDataTiming;
      mUpDownTdo.Minimum = TimingCapabilities.TransceiverDelayCompensationOffsetMin;
      mUpDownTdo.Maximum = TimingCapabilities.TransceiverDelayCompensationOffsetMax;
      mUpDownTdo.Value = Timing.TransceiverDelayCompensationOffset;
      string tooltip = String.Format(CanBitTimingRawCtrl_user.TooltipTransceiverDelayCompensationOffset, Timing.TransceiverDelayCompensationOffset, Timing.ControllerProperties.ClockCycle * Timing.TransceiverDelayCompensationOffset);
      mToolTip.SetToolTip(mUpDownTdo, tooltip);
    }

    #endregion
  }
}
