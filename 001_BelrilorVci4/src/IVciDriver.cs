using System;

namespace Belrilor.Vci4 {
  /// <summary>
  /// DriverInfo object
  /// </summary>
  public interface IVciDriver : IDisposable {

    /// <summary>
    /// VCI driver object ID
    /// </summary>
    Int64 VciObjectId { get; }

    /// <summary>
    /// VCI driver class 
    /// </summary> 
    Guid DriverClass { get; }

    /// <summary>
    /// Version of driver 
    /// </summary>
    Version DriverVersion { get; }
  }
}
