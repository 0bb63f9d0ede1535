using System;

namespace Belrilor.Vci4 {
  /// <summary>
  /// VCI driver manager object
  /// </summary>
  public interface IVciDriverManager : IDisposable {

    /// <summary>
    /// Get the driver info list
    /// </summary> 
    IVciDriverList GetDriverList();
  }
}
