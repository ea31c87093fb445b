/*
 * Sends ICMP echo requests through one reused System ping object and copies the round-trip time
 * and status into the platform's PingReply.
 */
using GARDEZO.Core.Platform.NetworkInformation;

namespace GARDEZO.Platform.NetworkInformation
{
    public class Ping : IPing
    {
        private readonly System.Net.NetworkInformation.Ping _ping = new System.Net.NetworkInformation.Ping();

        public PingReply Send(string hostNameOrAddress, int timeout)
        {
            var nativeReply = _ping.Send(hostNameOrAddress, timeout);
            if (nativeReply != null)
            {
                return new PingReply
                {
                     RoundtripTime = nativeReply.RoundtripTime,
                     Status = (PingStatus) nativeReply.Status
                };
            }
            return null;
        }
    }
}
