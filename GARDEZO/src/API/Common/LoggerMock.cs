/*
 * A do-nothing logger that acts as both logger factory and logger, so code that needs an
 * ILoggerFactory can run without producing output; DeviceConnector.Init falls back to it when no
 * factory is given.
 */
using System;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.API.Common
{
    internal class LoggerMock : ILoggerFactory, ILogger
    {
        /// <summary>
        /// Ignores both arguments and returns a new LoggerMock on each call, so created loggers
        /// share nothing.
        /// </summary>
        public ILogger Create(string name, bool debug = true)
        {
            return new LoggerMock();
        }

        public void Debug(object message)
        {

        }

        public void DebugWithFormat(string format, params object[] args)
        {
           
        }

        public void Info(object message)
        {
           
        }

        public void InfoWithFormat(string format, params object[] args)
        {
            
        }

        public void Warning(object message)
        {
           
        }

        public void Warning(object message, Exception exception)
        {
           
        }

        public void WarningWithFormat(string format, params object[] args)
        {
           
        }

        public void Error(object message)
        {
            
        }

        public void Error(object message, Exception exception)
        {
           
        }

        public void ErrorWithFormat(string format, params object[] args)
        {
            
        }

        public void FatalError(object message)
        {
           
        }

        public void FatalError(object message, Exception exception)
        {
           
        }

        public void FatalErrorWithFormat(string format, params object[] args)
        {
            
        }

        /// <summary>
        /// These flags are never assigned in this class, so each one stays false; callers that
        /// check them before building a message skip that work.
        /// </summary>
        public bool IsDebugEnabled { get; private set; }
        public bool IsInfoEnabled { get; private set; }
        public bool IsWarningEnabled { get; private set; }
        public bool IsErrorEnabled { get; private set; }
        public bool IsFatalErrorEnabled { get; private set; }
    }
}
