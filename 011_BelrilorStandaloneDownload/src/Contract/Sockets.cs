using System;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;

namespace Belrilor.StandaloneDevice.Contract
{
  /// <summary>
  /// The bus protocol of a socket.
  /// </summary>
  public enum BusProtocol
  {
    /// <summary>
    /// CAN or CAN FD.
    /// </summary>
    Can,

    /// <summary>
    /// FlexRay.
    /// </summary>
    FlexRay,

    /// <summary>
    /// The IEM.
    /// </summary>
    Iem,
  }

  /// <summary>
  /// A bus socket of the device.
  /// </summary>
  public class BusSocket
  {
    private readonly BusProtocol m_Protocol;
    private readonly int m_ControllerIndex;
    private readonly string m_Name;

    /// <summary>
    /// Initializes a new instance of the <see cref="BusSocket"/> class.
    /// </summary>
    /// <param name="protocol">The bus protocol.</param>
    /// <param name="controllerIndex">The 1-based index of the controller.</param>
    /// <param name="name">The name of the socket.</param>
    public BusSocket(BusProtocol protocol, int controllerIndex, string name)
    {
      m_Protocol = protocol;
      m_ControllerIndex = controllerIndex;
      m_Name = name;
    }

    /// <summary>
    /// Gets the bus protocol.
    /// </summary>
    public BusProtocol Protocol
    {
      get { return m_Protocol; }
    }

    /// <summary>
    /// Gets the 1-based index of the controller.
    /// </summary>
    public int ControllerIndex
    {
      get { return m_ControllerIndex; }
    }

    /// <summary>
    /// Gets the name of the socket.
    /// </summary>
    public string Name
    {
      get { return m_Name; }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the socket is configured on the device.
    /// </summary>
    public bool Enabled { get; set; }
  }

  /// <summary>
  /// A CAN socket of the device.
  /// </summary>
  public class CanSocket : BusSocket
  {
    private readonly ICanControllerCapabilities m_Capabilities;

    /// <summary>
    /// Initializes a new instance of the <see cref="CanSocket"/> class.
    /// </summary>
    /// <param name="controllerIndex">The 1-based index of the controller.</param>
    /// <param name="capabilities">The capabilities of the controller.</param>
    public CanSocket(int controllerIndex, ICanControllerCapabilities capabilities)
      : base(BusProtocol.Can, controllerIndex, "CAN-" + controllerIndex)
    {
      m_Capabilities = capabilities;
    }

    /// <summary>
    /// Gets the capabilities of the controller.
    /// </summary>
    public ICanControllerCapabilities Capabilities
    {
      get { return m_Capabilities; }
    }

    /// <summary>
    /// Gets or sets the settings of the controller.
    /// </summary>
    public ICanFdSettings Settings { get; set; }
  }

  /// <summary>
  /// A FlexRay socket of the device.
  /// </summary>
  public class FlexRaySocket : BusSocket
  {
    private readonly string m_ControllerType;

    /// <summary>
    /// Initializes a new instance of the <see cref="FlexRaySocket"/> class.
    /// </summary>
    /// <param name="controllerIndex">The 1-based index of the controller.</param>
    /// <param name="controllerType">The type of the controller.</param>
    public FlexRaySocket(int controllerIndex, string controllerType)
      : base(BusProtocol.FlexRay, controllerIndex, "FlexRay-" + controllerIndex)
    {
      m_ControllerType = controllerType;
    }

    /// <summary>
    /// Gets the type of the controller.
    /// </summary>
    public string ControllerType
    {
      get { return m_ControllerType; }
    }

    /// <summary>
    /// Gets or sets the path of the controller's INI file.
    /// </summary>
    public string IniPath { get; set; }
  }
}
