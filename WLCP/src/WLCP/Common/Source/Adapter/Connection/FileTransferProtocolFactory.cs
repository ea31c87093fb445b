/*
 * Opens file transfer connections through one of two connectors. The connector is picked on each
 * CreateAsync call by ISettings.IsDemoMode. The factory remembers which connector it used, so
 * DisposeAsync closes the connection on that same one. CreateAsync first disposes any earlier
 * connection, so at most one connector is open through this factory at a time.
 */
using System.Threading.Tasks;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Core.Connection;

namespace WLCP.Common.Source.Adapter.Connection
{
    /// <summary>
    /// Picks the simulated file transfer in demo mode (ISettings.IsDemoMode) and the real one
    /// otherwise.
    /// </summary>
    public class FileTransferProtocolFactory : IFileTransferProtocolFactory
    {
        /// <summary>
        /// Connect timeout in milliseconds.
        /// </summary>
        private const int Timeout = 5000;

        private readonly IFileTransferConnector _deviceConnector;
        private readonly IFileTransferConnector _simulationConnector;
        private readonly ISettings _settings;
        /// <summary>
        /// This is null while nothing is open. CreateAsync sets it before connecting, so even after
        /// a failed attempt, DisposeAsync still tells that connector to dispose.
        /// </summary>
        private IFileTransferConnector _openConnector;

        public FileTransferProtocolFactory(IFileTransferConnector device, IFileTransferConnector simulation, ISettings settings)
        {
            _deviceConnector = device;
            _simulationConnector = simulation;
            _settings = settings;
        }

        public async Task<IFileTransferProtocol> CreateAsync(string address)
        {
            await DisposeAsync();
            _openConnector = _settings.IsDemoMode ? _simulationConnector : _deviceConnector;
            return await _openConnector.CreateConnectionAsync(Timeout, address);
        }

        public async Task DisposeAsync()
        {
            // The field is cleared before the await, so a call that starts while disposal is
            // pending finds null and does nothing.
            var connector = _openConnector;
            _openConnector = null;
            if (connector != null)
            {
                await connector.DisposeConnection();
            }
        }
    }
}
