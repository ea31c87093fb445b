/*
 * Provides the TCP message channel the file-transfer protocol talks through. Connect drops any
 * earlier socket and receiver, opens a socket from the factory and starts a named background task.
 * That task reads the stream and raises DataReceived with each chunk read. Transmit writes and
 * flushes a whole message on the caller's thread, and logs write errors rather than throwing them.
 * Both directions dump frames as hex when debug logging is on.
 */
using System;
using System.IO;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Adapter.Device.GARDEZO.FileTransfer
{
    public class TcpIpClient : IMessageChannel
    {
        private readonly ITcpClientFactory _tcpClientFactory;
        private readonly ITaskFactory _taskFactory;
        private readonly ILogger _logger;
        private ITcpClient _tcpClient;
        private string _name;
        private ITask _receiver;

        public TcpIpClient(ITcpClientFactory tcpClientFactory, ITaskFactory taskFactory, ILogger logger)
        {
            _tcpClientFactory = tcpClientFactory;
            _taskFactory = taskFactory;
            _logger = logger;
        }

        public event DataReceived DataReceived;

        /// <summary>
        /// Calling again replaces the previous connection. The receiver starts only after the
        /// socket connects, so a failed connect throws before any task exists.
        /// </summary>
        public void Connect(string ip, int port, int timeout)
        {
            Disconnect();
            _name = "FileTransfer(" + ip + ")";
            _tcpClient = _tcpClientFactory.CreateTcpSocket();
            _tcpClient.Connect(ip, port, timeout);
            _receiver = _taskFactory.Create(_name);
            _receiver.Run(ReceiverTask);
        }

        private void Disconnect()
        {
            if (_tcpClient != null)
            {
                _tcpClient.Dispose();
                _tcpClient = null;
            }

            if (_receiver != null)
            {
                _receiver.Abort();
                _receiver.Dispose();
                _receiver = null;
            }
        }

        public void Transmit(byte[] message)
        {
            try
            {
                _tcpClient.WriteStream.Write(message, 0, message.Length);
                _tcpClient.WriteStream.Flush();
                LogDebugInfo("Sent", message);
            }
            catch (Exception e)
            {
                _logger.Error("Transmitting failed! " + e.Message);
            }
        }

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Each Read fills at most 2048 bytes, so a delivered chunk need not match one telegram. A
        /// 0-byte read, meaning the peer closed the stream, is turned into an exception so the loop
        /// ends through the warning log. Cancellation is checked only between reads.
        /// </summary>
        private void ReceiverTask(CancellationToken cancellationToken)
        {
            try
            {
                var buffer = new byte[2048];
                var read = _tcpClient.ReadStream.Read(buffer, 0, buffer.Length);
                while (read >= 0 && !cancellationToken.IsCancellationRequested)
                {
                    if (read == 0)
                    {
                        throw new InvalidOperationException("Read returned 0 bytes (Assuming socket in Invalid state!)");
                    }

                    // Copies just the bytes read, because buffer is reused by the next Read while
                    // handlers may keep the array.
                    var received = new byte[read];
                    Buffer.BlockCopy(buffer, 0, received, 0, read);
                    LogDebugInfo("Received", received);
                    DataReceived?.Invoke(this, received);
                    
                    read = _tcpClient.ReadStream.Read(buffer, 0, buffer.Length);
                }
            }
            catch (Exception e)
            {
                _logger.WarningWithFormat("{0} Receiver thread closed. {1}", _name, e.Message);
            }
        }

        /// <summary>
        /// Builds text only when debug is enabled, e.g. "Sent [3]:  01 0A FF" for a three-byte
        /// frame.
        /// </summary>
        private void LogDebugInfo(string info, byte[] frame)
        {
            if (!_logger.IsDebugEnabled) 
                return;

            using (var writer = new StringWriter())
            {
                writer.Write(info);
                if (frame != null)
                {
                    writer.Write(" [" + frame.Length + "]: ");
                    foreach (var b in frame)
                    {
                        writer.Write(" " + b.ToString("X2"));
                    }
                }
                _logger.Debug(writer.ToString());
            }
        }
    }
}
