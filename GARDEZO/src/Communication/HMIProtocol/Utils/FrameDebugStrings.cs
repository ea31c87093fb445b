/*
 * Maps frame types to readable names for debug output; each of the seven listed frame types maps
 * to its own name.
 */
using System.Collections.Generic;

namespace GARDEZO.Communication.HMIProtocol.Utils
{
    internal static class FrameDebugStrings
    {
        public static Dictionary<FrameType, string> Type = new Dictionary<FrameType, string>
        {
            {FrameType.UNKNOWN, "UNKNOWN" },
            {FrameType.ACK, "ACK" },
            {FrameType.NAK, "NAK" },
            {FrameType.NULL_M, "NULL_M" },
            {FrameType.NULL_NX, "NULL_NX" },
            {FrameType.BLOCK, "BLOCK" },
            {FrameType.LAST_BLOCK, "LAST_BLOCK" }
        };
    }
}
