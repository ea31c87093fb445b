using System.Threading.Tasks;
using WLCP.Core.Connection;

namespace WLCP.Common.Source.Adapter.Connection
{
    /// <summary>
    /// Opens the file transfer connection (LCP copy) to the connected drive, real or simulated.
    /// </summary>
    public interface IFileTransferProtocolFactory
    {
        /// <summary>
        /// Opens the file transfer connection to the drive at the address.
        /// </summary>
        Task<IFileTransferProtocol> CreateAsync(string address);

        /// <summary>
        /// Closes the connection that CreateAsync opened last.
        /// </summary>
        Task DisposeAsync();
    }
}
