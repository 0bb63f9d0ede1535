using System.ComponentModel;

namespace Belrilor.Lin.Contract
{
    /// <summary>
    /// Represents a LIN bus speed that raises PropertyChanged when it changes.
    /// </summary>
    public interface ILinSpeed : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the display name of the speed.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the bitrate in bits/s.
        /// </summary>
        ushort Bitrate { get; set; }

        /// <summary>
        /// Gets a value indicating whether the speed can be changed.
        /// </summary>
        bool IsReadOnly { get; }
    }
}
