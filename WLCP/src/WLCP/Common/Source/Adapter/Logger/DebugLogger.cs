/*
 * Writes every log call, at any level, as one line to the debug output, and also appends it to a
 * file when a path was given. Each public method only chooses a level tag, and the WithFormat
 * forms format their text first. All of them go through Write, which builds the line, appends any
 * exception after it and writes the result. The lock is static and shared by every instance, so
 * loggers in this process that write to the same file never append at the same time.
 */
using System;
using System.Globalization;
using System.IO;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.Adapter.Logger
{
    /// <summary>
    /// Logger of DebugLoggerFactory: every level is on; each line carries time, level and the
    /// logger's name.
    /// </summary>
    public class DebugLogger : ILogger
    {
        private static readonly object FileLock = new object();

        private readonly string _name;
        private readonly string _filePath;

        public DebugLogger(string name, string filePath)
        {
            _name = name;
            _filePath = filePath;
        }

        public bool IsDebugEnabled => true;

        public bool IsInfoEnabled => true;

        public bool IsWarningEnabled => true;

        public bool IsErrorEnabled => true;

        public bool IsFatalErrorEnabled => true;

        public void Debug(object message) => Write("DEBUG", message, null);

        public void DebugWithFormat(string format, params object[] args) => Write("DEBUG", Format(format, args), null);

        public void Info(object message) => Write("INFO", message, null);

        public void InfoWithFormat(string format, params object[] args) => Write("INFO", Format(format, args), null);

        public void Warning(object message) => Write("WARN", message, null);

        public void Warning(object message, Exception exception) => Write("WARN", message, exception);

        public void WarningWithFormat(string format, params object[] args) => Write("WARN", Format(format, args), null);

        public void Error(object message) => Write("ERROR", message, null);

        public void Error(object message, Exception exception) => Write("ERROR", message, exception);

        public void ErrorWithFormat(string format, params object[] args) => Write("ERROR", Format(format, args), null);

        public void FatalError(object message) => Write("FATAL", message, null);

        public void FatalError(object message, Exception exception) => Write("FATAL", message, exception);

        public void FatalErrorWithFormat(string format, params object[] args) => Write("FATAL", Format(format, args), null);

        private static string Format(string format, object[] args)
        {
            // InvariantCulture keeps the output independent of the phone's locale; for example,
            // 1.5 stays "1.5" and does not become "1,5". A format that refers to a missing
            // argument throws FormatException to the caller, before anything is logged.
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }

        private void Write(string level, object message, Exception exception)
        {
            // The timestamp is local time with no date, so a line reads like "14:03:07.215 WARN
            // Name: text".
            var line = $"{DateTime.Now:HH:mm:ss.fff} {level} {_name}: {message}";
            if (exception != null)
            {
                // The exception's ToString adds its type, message and stack trace below the line.
                line += Environment.NewLine + exception;
            }

            System.Diagnostics.Debug.WriteLine(line);

            // A null path means the line goes to the debug output only.
            if (_filePath == null)
            {
                return;
            }

            // Only IOException is caught here; any other exception from the append reaches the
            // caller.
            try
            {
                lock (FileLock)
                {
                    File.AppendAllText(_filePath, line + Environment.NewLine);
                }
            }
            catch (IOException)
            {
                // A log line that cannot be written is dropped rather than failing the caller.
            }
        }
    }
}
