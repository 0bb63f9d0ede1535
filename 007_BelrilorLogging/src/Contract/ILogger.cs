using System;

namespace Belrilor.Logging
{
    /// <summary>
    /// A logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Gets the name of the logger.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the repository for this logger.
        /// </summary>
        ILoggerRepository Repository { get; }

        /// <summary>
        /// Logs a predefined logging event.
        /// </summary>
        /// <param name="logEvent">The log event.</param>
        void Log(ILogEvent logEvent);

        /// <summary>
        /// Logs a message object with the <see cref="Level.Debug"/> level.
        /// </summary>
        void Debug(object message);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        void DebugFormat(string format, params object[] args);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        void DebugFormat(string format, Object arg0);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        void DebugFormat(string format, Object arg0, Object arg1);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        void DebugFormat(string format, Object arg0, Object arg1, Object arg2);

        /// <summary>
        /// Logs a message object with the <see cref="Level.Info"/> level.
        /// </summary>
        void Info(object message);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        void InfoFormat(string format, params object[] args);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        void InfoFormat(string format, Object arg0);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        void InfoFormat(string format, Object arg0, Object arg1);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        void InfoFormat(string format, Object arg0, Object arg1, Object arg2);

        /// <summary>
        /// Logs a message object with the <see cref="Level.Warn"/> level.
        /// </summary>
        void Warn(object message);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warn"/> level.
        /// </summary>
        void WarnFormat(string format, params object[] args);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warn"/> level.
        /// </summary>
        void WarnFormat(string format, Object arg0);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warn"/> level.
        /// </summary>
        void WarnFormat(string format, Object arg0, Object arg1);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warn"/> level.
        /// </summary>
        void WarnFormat(string format, Object arg0, Object arg1, Object arg2);

        /// <summary>
        /// Logs a message object with the <see cref="Level.Error"/> level.
        /// </summary>
        void Error(object message);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        void ErrorFormat(string format, params object[] args);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        void ErrorFormat(string format, Object arg0);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        void ErrorFormat(string format, Object arg0, Object arg1);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        void ErrorFormat(string format, Object arg0, Object arg1, Object arg2);

        /// <summary>
        /// Logs a message object with the <see cref="Level.Fatal"/> level.
        /// </summary>
        void Fatal(object message);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        void FatalFormat(string format, params object[] args);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        void FatalFormat(string format, Object arg0);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        void FatalFormat(string format, Object arg0, Object arg1);

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        void FatalFormat(string format, Object arg0, Object arg1, Object arg2);
    }
}
