using System;

namespace Belrilor.StandaloneDevice.Contract
{
  /// <summary>
  /// Event data naming the configuration session that raised the event.
  /// </summary>
  public class StandaloneConfigEventArgs : EventArgs
  {
    private readonly IStandaloneConfig m_StandaloneConfig;

    /// <summary>
    /// Initializes a new instance of the <see cref="StandaloneConfigEventArgs"/> class.
    /// </summary>
    public StandaloneConfigEventArgs(IStandaloneConfig standaloneConfig)
    {
      m_StandaloneConfig = standaloneConfig;
    }

    /// <summary>
    /// Gets the configuration session.
    /// </summary>
    public IStandaloneConfig StandaloneConfig
    {
      get { return m_StandaloneConfig; }
    }
  }

  /// <summary>
  /// Event data asking for the licenses to install on the device.
  /// </summary>
  public class LicenseEventArgs : StandaloneConfigEventArgs
  {
    private readonly bool m_IncludeUserDefined;

    /// <summary>
    /// Initializes a new instance of the <see cref="LicenseEventArgs"/> class.
    /// </summary>
    public LicenseEventArgs(IStandaloneConfig standaloneConfig, bool includeUserDefined)
      : base(standaloneConfig)
    {
      m_IncludeUserDefined = includeUserDefined;
    }

    /// <summary>
    /// Gets a value indicating whether the user defined licenses are asked for too.
    /// </summary>
    public bool IncludeUserDefined
    {
      get { return m_IncludeUserDefined; }
    }

    /// <summary>
    /// Gets or sets the licenses, as the text of a license file; null if there are none.
    /// </summary>
    public string Licenses { get; set; }
  }

  /// <summary>
  /// Event data telling of a missing prerequisite; the handler may cancel.
  /// </summary>
  public class PrerequisiteMissingEventArgs : StandaloneConfigEventArgs
  {
    private readonly string m_Message;

    /// <summary>
    /// Initializes a new instance of the <see cref="PrerequisiteMissingEventArgs"/> class.
    /// </summary>
    public PrerequisiteMissingEventArgs(IStandaloneConfig standaloneConfig, string message, bool ignorable)
      : base(standaloneConfig)
    {
      m_Message = message;
      Ignorable = ignorable;
    }

    /// <summary>
    /// Gets the message telling what is missing.
    /// </summary>
    public string Message
    {
      get { return m_Message; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the missing prerequisite may be ignored.
    /// </summary>
    public bool Ignorable { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the operation is to be canceled.
    /// </summary>
    public bool Cancel { get; set; }
  }

  /// <summary>
  /// Event data telling that the device was not identified when entering the update.
  /// </summary>
  public class UpdateUnidentifiedDeviceEventArgs : StandaloneConfigEventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateUnidentifiedDeviceEventArgs"/> class.
    /// </summary>
    public UpdateUnidentifiedDeviceEventArgs(IStandaloneConfig standaloneConfig)
      : base(standaloneConfig)
    {
    }
  }
}
