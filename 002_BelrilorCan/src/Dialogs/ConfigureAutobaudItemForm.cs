/*
 * A Windows Forms dialog for editing one autobaud item's CAN FD bit timing, with a validation
 * hints panel beneath it. Setting ControllerCapabilities passes it to the embedded bit timing
 * control and then copies its auto-detect support and timeout limits into that control. Timing is
 * cloned on set, so the caller's object stays unchanged until the caller reads the edited timing
 * back. Setting ValidationSettings moves the property change subscription to the new object,
 * pushes the current timing into it and shows it in the hints control. The OK and Cancel buttons
 * close the dialog through their DialogResult values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Dialogs;
using Belrilor.Can.Controls;

namespace Belrilor.Can.Dialogs
{
  /// <summary>
  /// Represents the autobaud item configuration dialog.
  /// </summary>
  public class ConfigureAutobaudItemForm : Form
  {
    /// <summary>
    /// Stays null until the ControllerCapabilities setter runs, and InitCapabilities does nothing
    /// while it is null.
    /// </summary>
    private ICanControllerCapabilities mCapabilities;
    private bool mFlexibleDataRateSwitchReadOnly;
    /// <summary>
    /// The settings object whose PropertyChanged event this form is subscribed to. It is null until
    /// the first assignment.
    /// </summary>
    private ICanFdSettings mValidationSettings;

    private IContainer components;
    private CanFdBitTimingCtrl mCanCtrlBitTiming;
    private Button mButtonOK;
    private Button mButtonCancel;
    private GroupBox mGroupBoxBitTiming;
    private GroupBox mGroupBoxHints;
    private CanFdSettingsValidationControl mValidationResultsCtrl;

    ///<summary>
    /// Gets or sets the (CAN FD) bit timing
    ///</summary>
    public ICanFdBitTiming Timing
    {
      get { return mCanCtrlBitTiming.Timing; }
      // The clone is what the bit timing control edits. A null value throws here because Clone is
      // called on it.
      set { mCanCtrlBitTiming.Timing = (ICanFdBitTiming)(value.Clone()); }
    }

    ///<summary>
    /// Gets or sets the controller capabilities
    ///</summary>
    public ICanControllerCapabilities ControllerCapabilities
    {
      get { return mCapabilities; }
      set 
      { 
        mCapabilities = value; 
        // InitCapabilities runs after this line and overwrites the control's ControllerProperties
        // with the ones from the capabilities, so the ControllerProperties setter loses to a later
        // capabilities assignment.
        mCanCtrlBitTiming.ControllerCapabilities = mCapabilities;
        InitCapabilities();
      }
    }

    ///<summary>
    /// Gets or sets the controller properties
    ///</summary>
    public ICanControllerProperties ControllerProperties
    {
      get { return mCanCtrlBitTiming.ControllerProperties; }
      set { mCanCtrlBitTiming.ControllerProperties = value; }
    }

    ///<summary>
    /// Gets or sets the read only flag for flexible data rate switch
    ///</summary>
    public bool FlexibleDataRateSwitchReadOnly
    {
      get { return mFlexibleDataRateSwitchReadOnly; }
      set 
      {
        // Forwards only on a real change. The initial false matches the designer value that
        // InitializeComponent gives the control.
        if (mFlexibleDataRateSwitchReadOnly != value)
        {
          mFlexibleDataRateSwitchReadOnly = value;
          mCanCtrlBitTiming.FlexibleDataRateSwitchReadOnly = mFlexibleDataRateSwitchReadOnly;
        }
      }
    }

    ///<summary>
    /// Gets or sets the validation settings.
    ///</summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ICanFdSettings ValidationSettings
    {
      get { return mValidationSettings; }
      set
      {
        ParamAssert.ParameterNotNull("ValidationSettings", value);
        // Assigning the same instance again is skipped, so OnPropertyChanged is never attached
        // twice to one object.
        if (mValidationSettings != value)
        {
          DoSubscribing(ValidationSettings, false);
          mValidationSettings = value;
          DoSubscribing(ValidationSettings, true);
        }
      }
    }

    ///<summary>
    /// Default c'tor
    ///</summary>
    public ConfigureAutobaudItemForm()
    {
      InitializeComponent();

      // Replaces the Standard view mode that InitializeComponent set, so it must come after that
      // call.
      mCanCtrlBitTiming.ViewMode = CanBitTimingViewMode.AutobaudConfigure;

      mCanCtrlBitTiming.AutobaudTimings = new List<ICanFdBitTiming>();

      // At construction ControllerCapabilities is still null, so this applies nothing; the
      // designer defaults from InitializeComponent stay until capabilities are set.
      InitCapabilities();
    }

    // initialize controller capabilities
    private void InitCapabilities()
    {
      if (ControllerCapabilities != null)
      {
        mCanCtrlBitTiming.ControllerProperties = ControllerCapabilities.ControllerProperties;
        mCanCtrlBitTiming.AutoDetectSupported = ControllerCapabilities.AutoDetectSupported;
        mCanCtrlBitTiming.AutoDetectTimeoutMin = ControllerCapabilities.AutoDetectTimeoutMin;
        mCanCtrlBitTiming.AutoDetectTimeoutMax = ControllerCapabilities.AutoDetectTimeoutMax;
        mCanCtrlBitTiming.AutoDetectTimeoutGranularity = ControllerCapabilities.AutoDetectTimeoutGranularity;
      }
    }

    // subscribe to or unsubscribe from changes of the validation settings
    private void DoSubscribing(ICanFdSettings pValidationSettings, bool pSubscribe)
    {
      if (pValidationSettings == null)
      {
        return;
      }

      if (pSubscribe)
      {
        ((INotifyPropertyChanged)pValidationSettings).PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

        // The handler is attached before this assignment, so a Timing change notification raised
        // here already reaches OnPropertyChanged.
        pValidationSettings.Timing = Timing;
        mValidationResultsCtrl.Settings = pValidationSettings;
      }
      else
      {
        // Detaches the hints display before unhooking, so the control no longer shows settings
        // this form stops tracking.
        mValidationResultsCtrl.Settings = null;
        ((INotifyPropertyChanged)pValidationSettings).PropertyChanged -= new PropertyChangedEventHandler(OnPropertyChanged);
      }
    }

    // re-applies the controller capabilities when timing or operation mode change
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      string name = e.PropertyName;

      // Timing and OperationMode take the same action; all other property names are ignored.
      if (name == "Timing")
      {
        InitCapabilities();
        return;
      }

      if (name == "OperationMode")
      {
        InitCapabilities();
        return;
      }
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. ApplyResources loads each control's localized text, size and position
    /// from the form's resources.
    /// </summary>
    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureAutobaudItemForm));
      mButtonOK = new Button();
      mButtonCancel = new Button();
      mGroupBoxBitTiming = new GroupBox();
      mCanCtrlBitTiming = new CanFdBitTimingCtrl();
      mGroupBoxHints = new GroupBox();
      mValidationResultsCtrl = new CanFdSettingsValidationControl();
      mGroupBoxBitTiming.SuspendLayout();
      mGroupBoxHints.SuspendLayout();
      SuspendLayout();
      // 
      // mButtonOK
      // 
      resources.ApplyResources(mButtonOK, "mButtonOK");
      mButtonOK.DialogResult = DialogResult.OK;
      mButtonOK.Name = "mButtonOK";
      mButtonOK.UseVisualStyleBackColor = true;
      // 
      // mButtonCancel
      // 
      resources.ApplyResources(mButtonCancel, "mButtonCancel");
      mButtonCancel.DialogResult = DialogResult.Cancel;
      mButtonCancel.Name = "mButtonCancel";
      mButtonCancel.UseVisualStyleBackColor = true;
      // 
      // mGroupBoxBitTiming
      // 
      resources.ApplyResources(mGroupBoxBitTiming, "mGroupBoxBitTiming");
      mGroupBoxBitTiming.Controls.Add(mCanCtrlBitTiming);
      mGroupBoxBitTiming.Name = "mGroupBoxBitTiming";
      mGroupBoxBitTiming.TabStop = false;
      // 
      // mCanFdBitTimingCtrl
      // 
      resources.ApplyResources(mCanCtrlBitTiming, "mCanFdBitTimingCtrl");
      mCanCtrlBitTiming.AutoDetectSupported = true;
      mCanCtrlBitTiming.AutoDetectTimeoutGranularity = TimeSpan.Parse("00:00:00.0010000");
      mCanCtrlBitTiming.AutoDetectTimeoutMax = TimeSpan.Parse("00:00:10");
      mCanCtrlBitTiming.AutoDetectTimeoutMin = TimeSpan.Parse("00:00:00.0010000");
      mCanCtrlBitTiming.ControllerCapabilities = null;
      mCanCtrlBitTiming.ControllerProperties = null;
      mCanCtrlBitTiming.FlexibleDataRateSwitchReadOnly = false;
      mCanCtrlBitTiming.Name = "mCanFdBitTimingCtrl";
      mCanCtrlBitTiming.OnlyLowSpeed = false;
      mCanCtrlBitTiming.ViewMode = CanBitTimingViewMode.Standard;
      // 
      // mGroupBoxHints
      // 
      resources.ApplyResources(mGroupBoxHints, "mGroupBoxHints");
      mGroupBoxHints.Controls.Add(mValidationResultsCtrl);
      mGroupBoxHints.Name = "mGroupBoxHints";
      mGroupBoxHints.TabStop = false;
      // 
      // mValidationResultsCtrl
      // 
      resources.ApplyResources(mValidationResultsCtrl, "mValidationResultsCtrl");
      mValidationResultsCtrl.BackColor = SystemColors.Control;
      mValidationResultsCtrl.BorderStyle = BorderStyle.None;
      mValidationResultsCtrl.Name = "mValidationResultsCtrl";
      mValidationResultsCtrl.Settings = null;
      // 
      // ConfigureAutobaudItemForm
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(mGroupBoxHints);
      Controls.Add(mGroupBoxBitTiming);
      Controls.Add(mButtonOK);
      Controls.Add(mButtonCancel);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ConfigureAutobaudItemForm";
      ShowIcon = false;
      ShowInTaskbar = false;
      mGroupBoxBitTiming.ResumeLayout(false);
      mGroupBoxHints.ResumeLayout(false);
      ResumeLayout(false);
    }
  }
}
