/*
 * Serves GARDEZO's logger factory by asking the WLCP factory for a logger with the same name and
 * debug flag and wrapping it in a LoggerAdapter.
 */
using global::GARDEZO.Core.Common.Logger;

namespace WLCP.Adapter.Device.GARDEZO.Logger
{
    public class LoggerFactoryAdapter : ILoggerFactory
    {
        private readonly WLCP.Core.Logger.ILoggerFactory _loggerFactory;

        public LoggerFactoryAdapter(WLCP.Core.Logger.ILoggerFactory loggerFactory)
        {
            _loggerFactory = loggerFactory;
        }

        /// <summary>
        /// Each call returns a new adapter, even for a name that was requested before.
        /// </summary>
        public global::GARDEZO.Core.Common.Logger.ILogger Create(string name, bool debug = true)
        {
            return new LoggerAdapter(_loggerFactory.Create(name, debug));
        }
    }
}
