using System.ComponentModel;

namespace Belrilor.Lin.Contract
{
    /// <summary>
    /// Represents the settings of a LIN bus that raise PropertyChanged when they change.
    /// </summary>
    public interface ILinSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the bus speed.
        /// </summary>
        ILinSpeed Speed { get; set; }

        /// <summary>
        /// Gets or sets whether the bus is coupled as master or slave.
        /// </summary>
        LinBusCoupling BusCoupling { get; set; }
    }
}
