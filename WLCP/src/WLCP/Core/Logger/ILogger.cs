/*
 * Offers five levels, Debug, Info, Warning, Error and FatalError. Each level has a plain message
 * call and a format call, and the three upper levels also take an exception. Each level has an
 * Is…Enabled flag, so a caller can check it before building a costly message.
 */
using System;

namespace WLCP.Core.Logger
{
    /// <summary>
    /// Logger of the app's device layer; same shape as the GARDEZO logger that LoggerAdapter forwards to.
    /// </summary>
    public interface ILogger
    {
        bool IsDebugEnabled { get; }

        bool IsInfoEnabled { get; }

        bool IsWarningEnabled { get; }

        bool IsErrorEnabled { get; }

        bool IsFatalErrorEnabled { get; }

        void Debug(object message);

        /// <summary>
        /// Takes a format string and its arguments, so the text is built only by the logger.
        /// </summary>
        void DebugWithFormat(string format, params object[] args);

        void Info(object message);

        void InfoWithFormat(string format, params object[] args);

        void Warning(object message);

        void Warning(object message, Exception exception);

        void WarningWithFormat(string format, params object[] args);

        void Error(object message);

        void Error(object message, Exception exception);

        void ErrorWithFormat(string format, params object[] args);

        void FatalError(object message);

        void FatalError(object message, Exception exception);

        void FatalErrorWithFormat(string format, params object[] args);
    }
}
