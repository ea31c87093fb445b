/*
 * Lets code that expects the GARDEZO library's logger interface write to a WLCP logger. Every
 * method and level flag forwards unchanged to the wrapped WLCP logger, with the same arguments and
 * overload, and adds no formatting, filtering or buffering of its own.
 */
using WLCP.Adapter.Device.GARDEZO.Core;

namespace WLCP.Adapter.Device.GARDEZO.Logger
{
    public class LoggerAdapter : global::GARDEZO.Core.Common.Logger.ILogger
    {
        private readonly WLCP.Core.Logger.ILogger _logger;

        /// <summary>
        /// The logger is stored without a null check, so a null argument only fails on the first
        /// logging call or flag read.
        /// </summary>
        public LoggerAdapter(WLCP.Core.Logger.ILogger logger)
        {
            _logger = logger;
        }

        public void Debug(object message)
        {
            _logger.Debug(message);
        }

        /// <summary>
        /// The params array is passed on as a single array, so the WLCP logger receives the same
        /// arguments in the same order.
        /// </summary>
        public void DebugWithFormat(string format, params object[] args)
        {
            _logger.DebugWithFormat(format, args);
        }

        public void Info(object message)
        {
            _logger.Info(message);
        }

        public void InfoWithFormat(string format, params object[] args)
        {
            _logger.InfoWithFormat(format, args);
        }

        public void Warning(object message)
        {
            _logger.Warning(message);
        }

        public void Warning(object message, System.Exception exception)
        {
            _logger.Warning(message, exception);
        }

        public void WarningWithFormat(string format, params object[] args)
        {
            _logger.WarningWithFormat(format, args);
        }

        public void Error(object message)
        {
            _logger.Error(message);
        }

        public void Error(object message, System.Exception exception)
        {
            _logger.Error(message, exception);
        }

        public void ErrorWithFormat(string format, params object[] args)
        {
            _logger.ErrorWithFormat(format, args);
        }

        public void FatalError(object message)
        {
            _logger.FatalError(message);
        }

        public void FatalError(object message, System.Exception exception)
        {
            _logger.FatalError(message, exception);
        }

        public void FatalErrorWithFormat(string format, params object[] args)
        {
            _logger.FatalErrorWithFormat(format, args);
        }

        /// <summary>
        /// Each flag is read from the wrapped logger on every access, so level changes made there
        /// show up at once.
        /// </summary>
        public bool IsDebugEnabled => _logger.IsDebugEnabled;
        public bool IsInfoEnabled => _logger.IsInfoEnabled;
        public bool IsWarningEnabled => _logger.IsWarningEnabled;
        public bool IsErrorEnabled => _logger.IsErrorEnabled;
        public bool IsFatalErrorEnabled => _logger.IsFatalErrorEnabled;
    }
}
