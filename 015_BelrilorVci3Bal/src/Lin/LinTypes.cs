using System;

namespace Belrilor.Vci3.Bal.Lin {
  /// <summary>
  /// Type to transport a LIN bitrate (0 for autorate).
  /// </summary>
  public struct LinBitrate {
  }

  /// <summary>
  /// Type to transport a LIN message read from a reception FIFO.
  /// </summary>
  public struct LinMessage {
  }

  /// <summary>
  /// Type to transport the LIN bus line status.
  /// </summary>
  public struct LinLineStatus {
  }

  /// <summary>
  /// Type combining the LIN bus line status with the monitor buffer state.
  /// </summary>
  public struct LinMonitorStatus {
  }
}
