/*
 * Mirrors log4net's repositories as Belrilor repository wrappers, one for each log4net repository,
 * held in a map keyed by the log4net object. The constructor hooks the selector's creation event
 * and then enrolls each repository that already exists. Each newly enrolled repository gets a
 * shutdown handler that later drops its entry and unhooks itself. Both paths go through
 * GetOrAddRepository, so a repository reached twice still gets a single wrapper.
 */
using System;
using System.Collections.Generic;

namespace Belrilor.Logging.Log4Net
{
  public class Log4NetLogManager : ILogManager
  {
    /// <summary>
    /// Keyed by the log4net repository instance; the value is the wrapper handed out to callers.
    /// </summary>
    private readonly Dictionary<log4net.Repository.ILoggerRepository, Belrilor.Logging.ILoggerRepository> m_repositories;
    #region public constructors
    public Log4NetLogManager()
    {
      m_repositories = new Dictionary<log4net.Repository.ILoggerRepository, Belrilor.Logging.ILoggerRepository>();

      log4net.Core.IRepositorySelector selector = log4net.Core.LoggerManager.RepositorySelector;
      // Repositories created after this subscription are tracked through the event; ones that
      // already exist are added below.
      selector.LoggerRepositoryCreatedEvent += OnRepositoryCreated;
      foreach (log4net.Repository.ILoggerRepository existing in selector.GetAllRepositories())
      {
        GetOrAddRepository(existing);
      }
    }

    #endregion

    #region private functions
    private Belrilor.Logging.ILoggerRepository CreateLoggerRepository(log4net.Repository.ILoggerRepository repository)
    {
      return new Log4NetLoggerRepository(repository);
    }

    private Belrilor.Logging.ILoggerRepository GetOrAddRepository(log4net.Repository.ILoggerRepository repository)
    {
      Belrilor.Logging.ILoggerRepository result;
      // A repository already present keeps its wrapper, and its shutdown handler is not attached a
      // second time.
      if (m_repositories.TryGetValue(repository, out result))
      {
        return result;
      }

      repository.ShutdownEvent += OnRepositoryShutdown;
      result = CreateLoggerRepository(repository);
      m_repositories.Add(repository, result);
      return result;
    }

    private void RemoveRepository(log4net.Repository.ILoggerRepository repository)
    {
      repository.ShutdownEvent -= OnRepositoryShutdown;
      m_repositories.Remove(repository);
    }

    private void OnRepositoryShutdown(object sender, EventArgs e)
    {
      // Senders that are not log4net repositories are ignored.
      log4net.Repository.ILoggerRepository repository = sender as log4net.Repository.ILoggerRepository;
      if (repository != null)
      {
        RemoveRepository(repository);
      }
    }

    private void OnRepositoryCreated(object sender, log4net.Core.LoggerRepositoryCreationEventArgs e)
    {
      GetOrAddRepository(e.LoggerRepository);
    }
    #endregion

    #region public properties
    public System.Collections.Generic.IDictionary<string, Belrilor.Logging.ILoggerRepository> Repositories
    {
      get
      {
        // Built fresh on each read, so edits to the returned map do not change the tracked set; if
        // two repositories share a name, only the one enumerated last is kept.
        Dictionary<string, Belrilor.Logging.ILoggerRepository> result = new Dictionary<string, Belrilor.Logging.ILoggerRepository>();
        foreach (Belrilor.Logging.ILoggerRepository repository in m_repositories.Values)
        {
          result[repository.Name] = repository;
        }

        return result;
      }
    }

    #endregion

    #region public functions
    public Belrilor.Logging.ILoggerRepository CreateRepository(string name)
    {
      log4net.Repository.ILoggerRepository repository = log4net.Core.LoggerManager.CreateRepository(name);
      // If the creation event already enrolled this repository, the lookup returns that wrapper
      // rather than making another.
      Belrilor.Logging.ILoggerRepository result = GetOrAddRepository(repository);
      return result;
    }

    public void Shutdown()
    {
      log4net.Core.LoggerManager.Shutdown();
    }

    #endregion
  }
}
