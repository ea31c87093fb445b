/*
 * Logs a byte array at debug level as the message, its length and each byte in two-digit uppercase
 * hex. Null data logs nothing.
 */
using System.IO;

namespace GARDEZO.Core.Common.Logger
{
    public static class LoggerDataEventExtension
    {
        public static void LogDataEvent(this ILogger logger, string message, byte[] data)
        {
            if (data == null) return;
            using (var stringWriter = new StringWriter())
            {
                // For message "Rx" and bytes 0A FF, the output is "Rx [2]:  0A FF", with two
                // spaces after the colon.
                stringWriter.Write("{0} [" + data.Length + "]: ", message);

                foreach (var b in data)
                    stringWriter.Write(" " + b.ToString("X2"));
                logger.Debug(stringWriter.ToString());
            }
        }
    }
}
