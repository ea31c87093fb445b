/*
 * Creates a new socket wrapper on every call. TCP clients receive the shared current-task helper,
 * which they use to pause after connecting; UDP and shared UDP clients are built with no
 * dependencies.
 */
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.Platform.Sockets
{
    public class SocketFactory : ISocketFactory
    {
        private readonly ICurrentTask _currentTask;

        public SocketFactory(ICurrentTask currentTask)
        {
            _currentTask = currentTask;
        }

        public ITcpClient CreateTcpSocket()
        {
            return new TcpClient(_currentTask);
        }

        public IUdpClient CreateUdpSocket()
        {
            return new UdpClient();
        }

        public ISharedUdpClient CreateSharedUdpSocket()
        {
            return new SharedUdpClient();
        }
    }
}
