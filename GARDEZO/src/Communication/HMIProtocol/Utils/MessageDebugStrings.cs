/*
 * Maps each message type to a short code for log output: R, W, WA or A.
 */
using System.Collections.Generic;

namespace GARDEZO.Communication.HMIProtocol.Utils
{
    internal static class MessageDebugStrings
    {
        public static Dictionary<MessageType, string> Type = new Dictionary<MessageType, string>
        {
            {MessageType.READ, "R" },
            {MessageType.WRITE, "W" },
            {MessageType.WRITE_WITH_ANSWER, "WA" },
            {MessageType.ANSWER, "A" }
        };
    }
}
