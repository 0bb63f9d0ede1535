using System;

namespace Belrilor.Vci3.Bal {
  /// <summary>
  /// Provides the interface common to all resources of the bus access layer (BAL), such as a LIN
  /// socket or monitor.
  /// </summary>
  public interface IBalResource : IDisposable {
  }
}
