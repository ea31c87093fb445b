namespace WLCP.Core.Logger
{
    /// <summary>
    /// Creates named loggers.
    /// </summary>
    public interface ILoggerFactory
    {
        /// <summary>
        /// Creates a logger with the given name; createFile asks for a log file as well.
        /// </summary>
        ILogger Create(string name, bool createFile = true);
    }
}
