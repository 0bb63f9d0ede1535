using System;

namespace Belrilor.Logging
{
    /// <summary>
    /// An logging class which does nothing. Useful to be passed
    /// when we want to not create logs but have to log in a logger whatever.
    /// </summary>
    public class NullLogger : ILogger
    {
        /// <summary>
        /// Gets the name of the logger.
        /// </summary>
        public string Name { get; private set; }

        private static NullLogger singleton_ = null;

        /// <summary>
        /// Gets the singleton.
        /// </summary>
        public static NullLogger Instance
        {
            // The shared instance is created on first access and the same one is returned
            // afterwards.
            get { return NullLogger.singleton_ ?? (NullLogger.singleton_ = new NullLogger("NullLogger")); }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="NullLogger"/> class from being created.
        /// </summary>
        private NullLogger(string name)
        {
            // Every instance comes from Instance, so the name is always "NullLogger".
            this.Name = name;
        }

        /// <summary>
        /// Logs a predefined logging event.
        /// </summary>
        /// <param name="logEvent">The log event.</param>
        public void Log(ILogEvent logEvent){ }

        #region Logging at debug level

        /// <summary>
        /// Logs a message object with the <see cref="Level.Debug"/> level.
        /// </summary>
        public void Debug (object message){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        public void DebugFormat (string format, params object [] args){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        public void DebugFormat (string format, Object arg0){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        public void DebugFormat (string format, Object arg0, Object arg1){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Debug"/> level.
        /// </summary>
        public void DebugFormat(string format, Object arg0, Object arg1, Object arg2){ }

        #endregion

        #region Logging at info level

        /// <summary>
        /// Logs a message object with the <see cref="Level.Info"/> level.
        /// </summary>
        public void Info(object message){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        public void InfoFormat(string format, params object[] args){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        public void InfoFormat(string format, Object arg0){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        public void InfoFormat(string format, Object arg0, Object arg1){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Info"/> level.
        /// </summary>
        public void InfoFormat(string format, Object arg0, Object arg1, Object arg2){ }

        #endregion

        #region Logging at warning level

        /// <summary>
        /// Logs a message object with the <see cref="Level.Warning"/> level.
        /// </summary>
        public void Warn(object message){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warning"/> level.
        /// </summary>
        public void WarnFormat(string format, params object[] args){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warning"/> level.
        /// </summary>
        public void WarnFormat(string format, Object arg0){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warning"/> level.
        /// </summary>
        public void WarnFormat(string format, Object arg0, Object arg1){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Warning"/> level.
        /// </summary>
        public void WarnFormat(string format, Object arg0, Object arg1, Object arg2){ }

        #endregion

        #region Logging at error level

        /// <summary>
        /// Logs a message object with the <see cref="Level.Error"/> level.
        /// </summary>
        public void Error(object message){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        public void ErrorFormat(string format, params object[] args){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        public void ErrorFormat(string format, Object arg0){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        public void ErrorFormat(string format, Object arg0, Object arg1){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Error"/> level.
        /// </summary>
        public void ErrorFormat(string format, Object arg0, Object arg1, Object arg2){ }

        #endregion

        #region Logging at fatal level

        /// <summary>
        /// Logs a message object with the <see cref="Level.Fatal"/> level.
        /// </summary>
        public void Fatal(object message){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        public void FatalFormat(string format, params object[] args){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        public void FatalFormat(string format, Object arg0){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        public void FatalFormat(string format, Object arg0, Object arg1){ }

        /// <summary>
        /// Logs a formatted message with the <see cref="Level.Fatal"/> level.
        /// </summary>
        public void FatalFormat(string format, Object arg0, Object arg1, Object arg2){ }

        #endregion

        /// <summary>
        /// Gets the repository for this logger.
        /// </summary>
        public ILoggerRepository Repository
        {
            // There is no repository behind this logger, so callers reading this property must
            // handle null.
            get { return null; }
        }

    }
}
