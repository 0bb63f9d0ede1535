namespace Belrilor.Logging
{
    /// <summary>
    /// Receives the logging events.
    /// </summary>
    public interface IAppender
    {
        /// <summary>
        /// Gets or sets the name of the appender.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Closes the appender.
        /// </summary>
        void Close();

        /// <summary>
        /// Appends the logging event.
        /// </summary>
        /// <param name="logEvent">The log event.</param>
        void DoAppend(ILogEvent logEvent);
    }
}
