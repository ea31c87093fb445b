using System;
using System.Threading;
using Drive.Stub.Hmi;
using Drive.Stub.Hmi.V100;
using GARDEZO.API;
using GARDEZO.Core.Drive;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// One stand-in V100 drive per test class, each on its own TCP port from the drive's port up, so
    /// no class reaches another's drive. The classes join the HMI collection, since they share the
    /// API's single connector with the HMI tests.
    /// </summary>
    public class V100DriveFixture : IDisposable
    {
        private static int _nextPort = V100Profile.TcpPort;

        public V100DriveFixture()
        {
            Port = Interlocked.Increment(ref _nextPort) - 1;
            Profile = new V100Profile();
            Server = new HmiTcpServer(Profile.Model, "127.0.0.1", Port);
            Server.Start();
        }

        public int Port { get; }

        public V100Profile Profile { get; }

        public HmiTcpServer Server { get; }

        /// <summary>
        /// Connects API1 over HMI/TCP to the drive's port.
        /// </summary>
        public IDrive Connect()
        {
            return API1.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.HmiOverTcp, Port, ping: false);
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
