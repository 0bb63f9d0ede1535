using System;
using System.Collections.Generic;
using System.Threading;

namespace Belrilor.Vci4 {
  /// <summary>
  /// List of driver information objects 
  /// </summary>
  public interface IVciDriverList : System.Collections.IEnumerable, IDisposable {

    /// <summary>
    /// Assign a change event to the driver info list
    /// This function can only be called once for one instance of this interface
    /// The event will be set if the list was changed by a plug and play event or by calling IVciDeviceManager.UpdateDeviceList manually
    /// </summary>
    /// <param name="changeEvent">change event</param>
    void AssignEvent(AutoResetEvent changeEvent);

    /// <summary>
    /// Assign a change event to the driver info list
    /// This function can only be called once for one instance of this interface
    /// The event will be set if the list was changed by a plug and play event or by calling IVciDeviceManager.UpdateDeviceList manually
    /// </summary>
    /// <param name="changeEvent">change event</param>
    void AssignEvent(ManualResetEvent changeEvent);
  }
}
