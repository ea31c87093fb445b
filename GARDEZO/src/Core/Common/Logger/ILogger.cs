/*
 * Logging contract with five levels: Debug, Info, Warning, Error and FatalError. Each level takes
 * either a plain object message or a format string with args. Only Warning, Error and FatalError
 * add an overload that also takes an exception.
 */
using System;

namespace GARDEZO.Core.Common.Logger
{
  /// <summary>
  /// Rajapinta loggerille
  /// </summary>
  public interface ILogger
  {
    #region PUBLIC FUNCTIONS

    void Debug(object message);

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

    #endregion

    #region PUBLIC PROPERTIES

    /// <summary>
    /// These IsXxxEnabled flags let a caller check a level before building a message for it.
    /// </summary>
    bool IsDebugEnabled { get; }

    bool IsInfoEnabled { get; }

    bool IsWarningEnabled { get; }

    bool IsErrorEnabled { get; }

    bool IsFatalErrorEnabled { get; }

    #endregion
  }
}
