/*
 * A mutable ping result holding round-trip time and status, marked ComVisible for COM callers.
 */
using System.Runtime.InteropServices;

namespace GARDEZO.Core.Platform.NetworkInformation
{
    [ComVisible(true)]
    public class PingReply
    {
        #region Properties

        public long RoundtripTime { get; set; }
        public PingStatus Status { get; set; }

        #endregion
    }
}
