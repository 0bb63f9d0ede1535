using System.Collections.Generic;

namespace Belrilor.Logging
{
    /// <summary>
    /// Creates and tracks the logger repositories.
    /// </summary>
    public interface ILogManager
    {
        /// <summary>
        /// Gets the repositories, by name.
        /// </summary>
        IDictionary<string, ILoggerRepository> Repositories { get; }

        /// <summary>
        /// Creates a repository.
        /// </summary>
        /// <param name="name">The name of the repository.</param>
        /// <returns>The repository.</returns>
        ILoggerRepository CreateRepository(string name);

        /// <summary>
        /// Shuts the logging system down.
        /// </summary>
        void Shutdown();
    }
}
