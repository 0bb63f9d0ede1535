namespace Belrilor.Logging
{
    /// <summary>
    /// A repository of loggers.
    /// </summary>
    public interface ILoggerRepository
    {
        /// <summary>
        /// Gets the name of the repository.
        /// </summary>
        string Name { get; }
    }
}
