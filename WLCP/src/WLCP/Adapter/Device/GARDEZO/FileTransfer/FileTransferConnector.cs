/*
 * Opens TCP connections to a drive for file transfer and hands back a ready protocol object. The
 * constructor builds one TCP client from the platform's socket and task services, wraps it in a
 * single FileTransferProtocol, and keeps that instance for the connector's lifetime. Each
 * CreateConnectionAsync call disposes that instance and then connects it again on a worker thread,
 * so every caller receives the same object.
 */
using System;
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Adapter.Device.GARDEZO.FileTransfer
{
    public class FileTransferConnector : IFileTransferConnector
    {
        private readonly ILogger _logger;

        /// <summary>
        /// Both arguments are required, and a null one throws ArgumentNullException naming it.
        /// </summary>
        public FileTransferConnector(ILogger logger, global::GARDEZO.Core.Platform.IPlatform platform)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            if (platform == null)
            {
                throw new ArgumentNullException(nameof(platform));
            }

            _logger = logger;

            var tcpIpClient = new TcpIpClient(platform.Sockets, platform.Tasks, _logger);
            _fileTransferProtocol = new FileTransferProtocol(tcpIpClient, logger, true, 32000);
        }

        private readonly IFileTransferProtocol _fileTransferProtocol;

        public async Task<IFileTransferProtocol> CreateConnectionAsync(int timeout = 5000, string address = "192.168.1.1")
        {
            return await Task.Run(() =>
            {
                try
                {
                    // DisposeConnection contains no awaits, so it finishes synchronously before
                    // Connect runs, even though its task is not awaited here.
                    DisposeConnection();
                    // The port is fixed at 5002, and only the address and timeout vary per call.
                    _fileTransferProtocol.Connect(address, 5002, timeout);
                }
                catch (Exception ex)
                {
                    // The failure is logged and rethrown, so the awaited task faults with the
                    // original exception.
                    _logger.Error("Could not create TcpIp connection!", ex);
                    throw;
                }

                return _fileTransferProtocol;
            });
        }

        public async Task DisposeConnection()
        {
            _logger.Debug("Disposing file transfer connection.");
            _fileTransferProtocol?.Dispose();
        }
    }
}
