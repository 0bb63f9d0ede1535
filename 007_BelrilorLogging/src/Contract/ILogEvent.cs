using System;

namespace Belrilor.Logging
{
    /// <summary>
    /// A logging event.
    /// </summary>
    public interface ILogEvent
    {
        /// <summary>
        /// Gets the name of the logger.
        /// </summary>
        string LoggerName { get; }

        /// <summary>
        /// Gets the level.
        /// </summary>
        Level Level { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Gets the time stamp.
        /// </summary>
        DateTime TimeStamp { get; }
    }
}
