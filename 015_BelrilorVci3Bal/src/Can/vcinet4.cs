using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using Belrilor.Vci3.Bal.Can;
using Belrilor.Vci3.Bal.Lin;

namespace Belrilor.Vci3.Bal.Can {
  /// <summary>
  /// This structure contains the elements of the line status object.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307", Justification = "Reviewed. Suppression is OK here.")]
  internal struct mngtCANLINESTATUS {
    /// <summary>
    /// With Pack = 1 these four bytes and the following UInt32 form an 8-byte block with no
    /// padding; reordering or resizing any field shifts dwStatus and breaks the native layout.
    /// </summary>
    public Byte bOpMode;
    public Byte bBtReg0;
    public Byte bBtReg1;
    public Byte bBusLoad;
    /// <summary>
    /// Four-byte status word at offset 4, directly after the four single-byte fields; its bits are
    /// read as flags, so keep it UInt32 to match the native size.
    /// </summary>
    public UInt32 dwStatus;
  }

  /// <summary>
  /// This structure contains the message information object properties.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Auto)]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307", Justification = "Reviewed. Suppression is OK here.")]
  internal struct mngtCANMSGINFO {
    /// <summary>
    /// Pack = 1 keeps this at exactly four bytes, one per field in declared order; the reserved
    /// byte must stay so bFlags and bAccept keep offsets 2 and 3.
    /// </summary>
    public Byte bType;
    public Byte bReserved;
    public Byte bFlags;
    public Byte bAccept;
  }
}

namespace Belrilor.Vci3.Bal.Lin {
  /// <summary>
  /// Provides an interface for reading messages that were written on the LIN bus during monitoring.
  /// </summary>
  public interface ILinMessageReader : IDisposable {
    /// <summary>
    /// Gets the size of the reception FIFO in count of messages.
    /// </summary>
    UInt16 Capacity { get; }
    /// <summary>
    /// Gets the number of messages in the reception FIFO.
    /// </summary>
    UInt16 FillCount { get; }
    /// <summary>
    /// Gets/sets the signal state of the FIFO event.
    /// </summary>
    UInt16 Threshold { get; set; }

    /// <summary>
    /// Assign an event which will be set when the reception FIFO fill count reaches
    /// the count specified by the <i>Threshold</i> property or when the connection is closed.
    /// To deselect the event, pass null.
    /// </summary>
    /// <param name="fifoEvent">Event to be set when the FIFO fill count reaches the threshold value.</param>
    void AssignEvent(ManualResetEvent fifoEvent);

    /// <summary>
    /// Assign an event which will be set when the reception FIFO fill count reaches
    /// the count specified by the <i>Threshold</i> property or when the connection is closed.
    /// To deselect the event, pass null.
    /// </summary>
    /// <param name="fifoEvent">Event to be set when the FIFO fill count reaches the threshold value.</param>
    /// <remarks>
    /// This method (using the <i>AutoResetEvent</i>) is not supported by VCI 4 for C#.
    /// </remarks>
    void AssignEvent(AutoResetEvent fifoEvent);

    /// <summary>
    /// Reads one message from the reception FIFO.
    /// </summary>
    /// <param name="message">Contains the message read from the reception FIFO.</param>
    /// <returns>True if a message is available, false if reception FIFO is empty.</returns>
    /// <example>
    /// <code source="..\examples\vcinet4.cs" region="Monitor.MonitorSimpleTransmit"/>
    /// </example>
    Boolean ReadMessage(out LinMessage message);

    /// <summary>
    /// Reads multiple messages from the reception FIFO (up to <i>Limit</i> messages).
    /// </summary>
    /// <param name="messages">Receives messages read from the reception FIFO.</param>
    /// <returns>The number of messages read from the the reception FIFO.</returns>
    /// <remarks>
    /// This method is usually more efficient than using multiple Read methods
    /// especially when waiting for each single message requires more time afterwards.
    /// <p/>
    /// Throws an exception in case of an error.
    /// </remarks>
    Int32 ReadMessages(LinMessage[] messages);
  }

  /// <summary>
  /// Provides an interface for accessing a LIN monitor.
  /// </summary>
  public interface ILinMonitor : ILinSocket {
    /// <summary>
    /// Gets the monitor status.
    /// </summary>
    LinMonitorStatus MonitorStatus { get; }

    /// <summary>
    /// Gets an interface for reading messages from the FIFO.
    /// </summary>
    /// <returns>Reads messages from the FIFO.</returns>
    ILinMessageReader GetMessageReader();

    /// <summary>
    /// Initializes the LIN monitor.
    /// </summary>
    /// <param name="receiveFifoSize">Number of messages in the FIFO.</param>
    /// <param name="exclusive">If true, exclusive access will be established, i.e. only one client can access the LIN module (read and write commands).</param>
    void Initialize(UInt16 receiveFifoSize, Boolean exclusive);

    /// <summary>
    /// Activates the monitor, messages will now be received.
    /// </summary>
    /// <remarks>
    /// Throws an exception in case of an error.
    /// </remarks>
    void Activate();

    /// <summary>
    /// Deactivates the monitor, no more messages will be received.
    /// </summary>
    /// <remarks>
    /// Throws an exception in case of an error.
    /// </remarks>
    void Deactivate();
  }

  /// <summary>
  /// Provides an interface for accessing LIN resources.
  /// </summary>
  public interface ILinSocket : IBalResource {
    /// <summary>
    /// Gets line status.
    /// </summary>
    LinLineStatus LineStatus { get; }
    /// <summary>
    /// Gets supported LIN features.
    /// </summary>
    LinFeatures Features { get; }
    /// <summary>
    /// Gets supported operating modes.
    /// </summary>
    /// <remarks>
    /// The property is <i>true</i> if <i>Master</i> is available in the <i>Features</i> property.
    /// </remarks>
    Boolean SupportsMasterMode { get; }
    /// <summary>
    /// Gets supported operating modes.
    /// </summary>
    /// <remarks>
    /// The property is <i>true</i> if <i>Autorate</i> is available in the <i>Features</i> property.
    /// </remarks>
    Boolean SupportsAutorate { get; }
    /// <summary>
    /// Gets supported operating modes.
    /// </summary>
    /// <remarks>
    /// The property is <i>true</i> if <i>ErrFrame</i> is available in the <i>Features</i> property.
    /// </remarks>
    Boolean SupportsErrorFrames { get; }
    /// <summary>
    /// Gets supported operating modes.
    /// </summary>
    /// <remarks>
    /// The property is <i>true</i> if <i>Busload</i> is available in the <i>Features</i> property.
    /// </remarks>
    Boolean SupportsBusLoadComputation { get; }
    /// <summary>
    /// Gets the clock frequency.
    /// </summary>
    UInt32 ClockFrequency { get; }
    /// <summary>
    /// Gets the timestamp counter divisor.
    /// </summary>
    UInt32 TimeStampCounterDivisor { get; }
  }

  /// <summary>
  /// LIN controller status (line status extension).
  /// </summary>
  /// <remarks>
  /// These flags apply only for some interfaces.
  /// </remarks>
  [Flags]
  public enum LinCtrlStatus : long {
    /// <summary>
    /// Set in case of reception lost.
    /// </summary>
    Overrun = 0x00000001,
    /// <summary>
    /// Set if interface is in inialization mode.
    /// </summary>
    InInit = 0x00000010,
  }

  /// <summary>
  /// Type to transport LIN features.
  /// </summary>
  [Flags]
  public enum LinFeatures {
    /// <summary>
    /// Bus load computation available.
    /// </summary>
    Busload = 0x00000008,
    /// <summary>
    /// Error frame support available.
    /// </summary>
    ErrFrame = 0x00000004,
    /// <summary>
    /// Autorate is available.
    /// </summary>
    Autorate = 0x00000002,
    /// <summary>
    /// Master mode is available.
    /// </summary>
    Master = 0x00000001
  }

  /// <summary>
  /// Type to transport LIN bus line initialisation mode and bitrate.
  /// </summary>
  /// <remarks>
  /// Valid LIN bitrates: 1000, 900, 800, 700, 600, 500, 400, 300 and 200 [kBit/s].
  /// </remarks>
  public struct LinInitLine {
    /// <summary>
    /// Eight-bit mask with L2OM flags.
    /// </summary>
    public LinOperatingModes OperatingMode;
    /// <summary>
    /// Bit rate code (0 for autorate).
    /// </summary>
    public LinBitrate Bitrate;
  }

  /// <summary>
  /// Type to transport LIN message types.
  /// </summary>
  [SuppressMessage("Microsoft.Naming", "CA1717:OnlyFlagsEnumsShouldHavePluralNames")]
  public enum LinMessageType {
    /// <summary>
    /// These values are compared with a raw message type byte, so they must not be renumbered; the
    /// member order here differs from the numeric order and carries no meaning.
    /// </summary>
    Data = 0x00000000,
    TimeOverrun = 0x00000006,
    Wakeup = 0x00000004,
    Error = 0x00000002,
    Info = 0x00000001,
    Sleep = 0x00000005,
    Status = 0x00000003
  }

  /// <summary>
  /// Type to transport LIN error event error code.
  /// </summary>
  public enum LinMsgError {
    /// <summary>
    /// Values are error codes carried in error messages and must stay exact; they are not flags and
    /// must not be combined.
    /// </summary>
    Parity = 3,
    Other = 7,
    Crc = 2,
    Bit = 1,
    NoBus = 6,
    Sync = 5,
    SlaveNoResponse = 4
  }

  /// <summary>
  /// Type to transport LIN information event info code.
  /// </summary>
  public enum LinMsgInfoValue {
    /// <summary>
    /// Info codes from 1 to 3 taken from info messages; zero has no member here, so a zero code
    /// does not map to a named value.
    /// </summary>
    Reset = 3,
    Stop = 2,
    Start = 1
  }

  /// <summary>
  /// Type to transport LIN bus line operating modes.
  /// </summary>
  [Flags]
  public enum LinOperatingModes {
    /// <summary>
    /// Enables error frames.
    /// </summary>
    Errors = 0x00000002,
    /// <summary>
    /// Enables master function.
    /// </summary>
    Master = 0x00000001,
    /// <summary>
    /// Enables slave operation.
    /// </summary>
    Slave = 0x00000000
  }

  /// <summary>
  /// Type to transport LIN bus line status.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307", Justification = "Reviewed. Suppression is OK here.")]
  internal struct mngtLINLINESTATUS {
    /// <summary>
    /// Unlike the CAN layouts this struct uses default packing, but the fields already align
    /// naturally: two bytes, a UInt16 at offset 2, a UInt32 at offset 4, 8 bytes in total.
    /// </summary>
    public Byte bOpMode;
    /// <summary>
    /// Padding byte that keeps wBitrate at an even offset; removing it moves every later field.
    /// </summary>
    public Byte bReserved;
    /// <summary>
    /// Sixteen bits only, so the bitrate value must fit in 0 to 65535.
    /// </summary>
    public UInt16 wBitrate;
    public UInt32 dwStatus;
  }

  /// <summary>
  /// Type combining LIN bus line status with monitor buffer state information.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307", Justification = "Reviewed. Suppression is OK here.")]
  internal struct mngtLINMONITORSTATUS {
    /// <summary>
    /// Embedded by value, so the monitor status begins with the full 8-byte line status and the
    /// monitor fields follow at offset 8.
    /// </summary>
    public mngtLINLINESTATUS sLineStatus;
    /// <summary>
    /// Int32 rather than Boolean so the field stays four bytes wide; treat any nonzero value as
    /// set.
    /// </summary>
    public Int32 fActivated;
    public Int32 fRxOverrun;
    /// <summary>
    /// With default packing the struct is padded after this byte to a multiple of four, giving 20
    /// bytes in all, so Marshal.SizeOf reports more than the sum of the fields.
    /// </summary>
    public Byte bRxFifoLoad;
  }

  /// <summary>
  /// Type to transport LIN message information.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed. Suppression is OK here.")]
  [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1307", Justification = "Reviewed. Suppression is OK here.")]
  internal struct mngtLINMSGINFO {
    /// <summary>
    /// Four single bytes in declared order, 4 bytes in total; field order is the byte order of the
    /// native message info.
    /// </summary>
    public Byte bPid;
    public Byte bType;
    public Byte bDlen;
    public Byte bFlags;
  }
}
