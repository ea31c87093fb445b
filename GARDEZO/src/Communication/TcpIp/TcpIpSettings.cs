/*
 * Holds a TCP/IP link's host, port, connect timeout and receive buffer size, fixed at
 * construction.
 */
namespace GARDEZO.Communication.TcpIp
{
    public class TcpIpSettings
    {
        public string HostName { get; private set; }
        public int Port { get; private set; }
        public int OpenConnectionTimeout { get; private set; }
        public int MaxFrameSize { get; private set; }

        public TcpIpSettings(string hostName, int port = 0, int openConnectionTimeout = 1000)
        {
            HostName = hostName;
            Port = port;
            OpenConnectionTimeout = openConnectionTimeout;
            // Always 2048; each receiver read takes at most this many bytes.
            MaxFrameSize = 2048;
        }

        public string Name => $"TCP/IP({HostName}:{Port})";
    }
}
