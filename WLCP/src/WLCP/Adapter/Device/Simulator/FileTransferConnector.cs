/*
 * Simulated connector that hands back a new MockFileTransferProtocol on every call without opening
 * a connection; disposal only waits about 100 ms.
 */
using System.Threading.Tasks;
using WLCP.Adapter.Device.GARDEZO.FileTransfer;
using WLCP.Core.Connection;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator
{
    public class FileTransferConnector : IFileTransferConnector
    {
        public Task<IFileTransferProtocol> CreateConnectionAsync(int timeout = 5000, string address = "simulation")
        {
            return Task.FromResult<IFileTransferProtocol>(new MockFileTransferProtocol());
        }

        public async Task DisposeConnection()
        {
           await Task.Delay(100);
        }
    }
}
