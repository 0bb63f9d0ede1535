using System;

namespace Belrilor.Lin.Contract
{
    /// <summary>
    /// Event data that carries a LIN speed.
    /// </summary>
    public class LinSpeedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LinSpeedEventArgs"/> class.
        /// </summary>
        /// <param name="speed">The speed.</param>
        public LinSpeedEventArgs(ILinSpeed speed)
        {
            Speed = speed;
        }

        /// <summary>
        /// Gets the speed.
        /// </summary>
        public ILinSpeed Speed { get; private set; }
    }
}
