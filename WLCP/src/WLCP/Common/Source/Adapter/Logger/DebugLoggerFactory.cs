using System.IO;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.Adapter.Logger
{
    /// <summary>
    /// Creates loggers that write to the debug output and, when asked, to the app's log file
    /// (wlcp.log in the temporary folder, shared by all loggers).
    /// </summary>
    public class DebugLoggerFactory : ILoggerFactory
    {
        /// <summary>
        /// Path of the shared log file.
        /// </summary>
        public static string LogFilePath { get; } = Path.Combine(Path.GetTempPath(), "wlcp.log");

        public ILogger Create(string name, bool createFile = true)
        {
            return new DebugLogger(name, createFile ? LogFilePath : null);
        }
    }
}
