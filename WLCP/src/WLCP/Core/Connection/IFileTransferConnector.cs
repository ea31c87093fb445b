using System.Threading.Tasks;

namespace WLCP.Core.Connection
{
    /// <summary>
    /// Opens and closes the file transfer connection.
    /// </summary>
    public interface IFileTransferConnector
    {
        Task<IFileTransferProtocol> CreateConnectionAsync(int timeout = 5000, string address = "192.168.1.1");

        Task DisposeConnection();
    }
}
