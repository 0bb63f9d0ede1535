namespace Belrilor.Logging.Log4Net
{
  /// <summary>
  /// A <see cref="Belrilor.Logging.ILoggerRepository"/> over a log4net repository.
  /// </summary>
  public class Log4NetLoggerRepository : Belrilor.Logging.ILoggerRepository
  {
    private readonly log4net.Repository.ILoggerRepository m_repository;

    /// <summary>
    /// Initializes a new instance of the <see cref="Log4NetLoggerRepository"/> class.
    /// </summary>
    /// <param name="repository">The log4net repository.</param>
    public Log4NetLoggerRepository(log4net.Repository.ILoggerRepository repository)
    {
      m_repository = repository;
    }

    /// <summary>
    /// Gets the name of the repository.
    /// </summary>
    public string Name
    {
      get { return m_repository.Name; }
    }
  }
}
