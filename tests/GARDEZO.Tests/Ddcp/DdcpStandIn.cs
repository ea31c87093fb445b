using System;
using Drive.Stub.Ddcp;
using GARDEZO.API;
using GARDEZO.Core.Drive;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// A stand-in drive on a free loopback port and a drive connected to it through API1.
    /// </summary>
    internal sealed class DdcpStandIn : IDisposable
    {
        /// <summary>
        /// The DDCP test classes run one after another: each blocks on drive replies, and the
        /// library's 1000 ms TCP connect waits on the thread pool.
        /// </summary>
        public const string Collection = "DDCP stand-in";

        public readonly VltDrive Drive = new VltDrive();
        public readonly DdcpServer Server;
        public readonly IDrive Device;

        public DdcpStandIn()
        {
            Server = new DdcpServer(Drive, "127.0.0.1", 0).Start();
            Device = API1.DeviceConnector.ConnectToDevice("127.0.0.1", TransportLayer.DdcpOverTcp, Server.Port, ping: false);
        }

        public void Dispose()
        {
            API1.DeviceConnector.DisposeDevice(Device);
            Server.Dispose();
        }
    }
}
