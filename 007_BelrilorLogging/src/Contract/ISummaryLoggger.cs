namespace Belrilor.Logging
{
    /// <summary>
    /// Collects repeated logging events and writes each of them once, with its number of occurrences.
    /// </summary>
    public interface ISummaryLoggger
    {
        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        ILogger Logger { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to bypass the summary and forward the log events to the logging system.
        /// </summary>
        bool Bypass { get; set; }

        /// <summary>
        /// Adds the event.
        /// </summary>
        void AddEvent(int eventIdentifier, ILogEvent logEvent);

        /// <summary>
        /// Logs the specified event.
        /// </summary>
        void Log(int eventIdentifier, ILogEvent logEvent);

        /// <summary>
        /// Writes all collected events to the logging system.
        /// </summary>
        void Flush();

        /// <summary>
        /// Logs the message at debug level.
        /// </summary>
        void Debug(int eventIdentifier, object message);

        /// <summary>
        /// Logs a formatted message at debug level.
        /// </summary>
        void DebugFormat(int eventIdentifier, string format, params object[] args);

        /// <summary>
        /// Logs a formatted message at debug level.
        /// </summary>
        void DebugFormat(int eventIdentifier, string format, object arg0);

        /// <summary>
        /// Logs a formatted message at debug level.
        /// </summary>
        void DebugFormat(int eventIdentifier, string format, object arg0, object arg1);

        /// <summary>
        /// Logs a formatted message at debug level.
        /// </summary>
        void DebugFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Logs the message at info level.
        /// </summary>
        void Info(int eventIdentifier, object message);

        /// <summary>
        /// Logs a formatted message at info level.
        /// </summary>
        void InfoFormat(int eventIdentifier, string format, params object[] args);

        /// <summary>
        /// Logs a formatted message at info level.
        /// </summary>
        void InfoFormat(int eventIdentifier, string format, object arg0);

        /// <summary>
        /// Logs a formatted message at info level.
        /// </summary>
        void InfoFormat(int eventIdentifier, string format, object arg0, object arg1);

        /// <summary>
        /// Logs a formatted message at info level.
        /// </summary>
        void InfoFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Logs the message at warn level.
        /// </summary>
        void Warn(int eventIdentifier, object message);

        /// <summary>
        /// Logs a formatted message at warn level.
        /// </summary>
        void WarnFormat(int eventIdentifier, string format, params object[] args);

        /// <summary>
        /// Logs a formatted message at warn level.
        /// </summary>
        void WarnFormat(int eventIdentifier, string format, object arg0);

        /// <summary>
        /// Logs a formatted message at warn level.
        /// </summary>
        void WarnFormat(int eventIdentifier, string format, object arg0, object arg1);

        /// <summary>
        /// Logs a formatted message at warn level.
        /// </summary>
        void WarnFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Logs the message at error level.
        /// </summary>
        void Error(int eventIdentifier, object message);

        /// <summary>
        /// Logs a formatted message at error level.
        /// </summary>
        void ErrorFormat(int eventIdentifier, string format, params object[] args);

        /// <summary>
        /// Logs a formatted message at error level.
        /// </summary>
        void ErrorFormat(int eventIdentifier, string format, object arg0);

        /// <summary>
        /// Logs a formatted message at error level.
        /// </summary>
        void ErrorFormat(int eventIdentifier, string format, object arg0, object arg1);

        /// <summary>
        /// Logs a formatted message at error level.
        /// </summary>
        void ErrorFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2);

        /// <summary>
        /// Logs the message at fatal level.
        /// </summary>
        void Fatal(int eventIdentifier, object message);

        /// <summary>
        /// Logs a formatted message at fatal level.
        /// </summary>
        void FatalFormat(int eventIdentifier, string format, params object[] args);

        /// <summary>
        /// Logs a formatted message at fatal level.
        /// </summary>
        void FatalFormat(int eventIdentifier, string format, object arg0);

        /// <summary>
        /// Logs a formatted message at fatal level.
        /// </summary>
        void FatalFormat(int eventIdentifier, string format, object arg0, object arg1);

        /// <summary>
        /// Logs a formatted message at fatal level.
        /// </summary>
        void FatalFormat(int eventIdentifier, string format, object arg0, object arg1, object arg2);
    }
}
