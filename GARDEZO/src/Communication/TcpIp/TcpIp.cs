/*
 * Carries bytes over a TCP connection for an IDataLink user. Connect tears down any previous
 * socket and receiver, optionally pings the host, opens the socket and starts a named receiver
 * task. That task reads in a loop and raises DataReceived with each chunk. It marks State
 * Connected when it starts and Disconnected when it ends. Transmit writes and flushes on the
 * caller's thread.
 */
using System;
using System.IO;

using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.TcpIp
{
    public class TcpIp : IDataLink
    {
        private readonly TcpIpSettings _settings;
        private readonly ITcpClientFactory _tcpClientFactory;
        private readonly ITaskFactory _taskFactory;
        private readonly ICurrentTask _currentTask;
        private readonly IPing _ping;
        private readonly ILogger _logger;

        private ITcpClient _tcpClient;
        private ITask _receiver;

        /// <summary>
        /// ping may be null, in which case Connect skips the reachability check.
        /// </summary>
        public TcpIp(TcpIpSettings settings,
                     ITcpClientFactory tcpClientFactory,
                     ITaskFactory taskFactory,
                     ICurrentTask currentTask,
                     ILogger logger,
                     IPing ping = null)
        {
            _settings = settings;
            _tcpClientFactory = tcpClientFactory;
            _taskFactory = taskFactory;
            _currentTask = currentTask;
            _ping = ping;
            _logger = logger;
            State = DataLinkState.Disconnected;
        }

        public event DataReceived DataReceived;

        public void Connect()
        {
            // Drops any existing client and receiver first, so calling Connect again reconnects.
            Disconnect();

            if (_ping != null)
            {
                // make sure the target is alive by sending a ping
                var reply = _ping.Send(_settings.HostName, _settings.OpenConnectionTimeout);
                // A null reply and any non-success status both fail with a plain Exception before
                // a socket is created.
                if ((reply == null) || (reply.Status != PingStatus.Success))
                {
                    throw new Exception($"Failed ping target {Name}");
                }
            }

            _tcpClient = _tcpClientFactory.CreateTcpSocket();
            _tcpClient.Connect(_settings.HostName, _settings.Port, _settings.OpenConnectionTimeout);

            _receiver = _taskFactory.Create(Name);
            // State becomes Connected only when ReceiverTask starts running, not when Connect
            // returns.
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
            State = DataLinkState.Disconnected;
        }

        public void Transmit(byte[] message)
        {
            try
            {
                // If there is no client or the write fails, the exception is only logged and the
                // caller sees no error.
                _tcpClient.WriteStream.Write(message, 0, message.Length);
                _tcpClient.WriteStream.Flush();
                LogDebugInfo("Sent", message);
            }
            catch (Exception e)
            {
                _logger.Error("Transmitting failed! " + e.Message);
            }
        }

        public string Name => _settings.Name;
        public string ShortName => _settings.HostName;
        public DataLinkState State { get; private set; }

        public void Dispose()
        {
            Disconnect();
        }

        private void ReceiverTask(CancellationToken cancellationToken)
        {
            try
            {
                State = DataLinkState.Connected;

                byte[] rxBuffer = new byte[_settings.MaxFrameSize];
                var readLen = _tcpClient.ReadStream.Read(rxBuffer, 0, rxBuffer.Length);
                // Cancellation is checked only between reads, so a blocked Read keeps the task
                // alive until Read returns.
                while ((readLen >= 0) && !cancellationToken.IsCancellationRequested)
                {
                    if (readLen == 0)
                    {
                        // A zero-length read becomes an exception so the loop ends through the
                        // catch and finally, leaving State Disconnected.
                        throw new InvalidOperationException("Read returned 0 bytes (Assuming socket in Invalid state!)");
                    }

                    // A fresh array per chunk, because rxBuffer is overwritten by the next Read.
                    byte[] receivedBytes = new byte[readLen];
                    Buffer.BlockCopy(rxBuffer, 0, receivedBytes, 0, readLen);
                    LogDebugInfo("Received", receivedBytes);
                    DataReceived?.Invoke(this, receivedBytes);

                    readLen = _tcpClient.ReadStream.Read(rxBuffer, 0, rxBuffer.Length);
                }
            }
            catch (Exception e)
            {
                _logger.WarningWithFormat("{0} Receiver thread closed. {1}", Name, e.Message);
            }
            finally
            {
                State = DataLinkState.Disconnected;
            }
        }

        private void LogDebugInfo(string info, byte[] frame)
        {
            // Skips the hex formatting entirely when debug logging is off.
            if (!_logger.IsDebugEnabled)
            {
                return;
            }

            using (StringWriter logStream = new StringWriter())
            {
                logStream.Write(info);
                if (frame != null)
                {
                    logStream.Write(" [" + frame.Length + "]: ");
                    // Output looks like "Sent [3]:  01 02 FF", each byte as two hex digits after a
                    // space.
                    foreach (var b in frame)
                    {
                        logStream.Write(" " + b.ToString("X2"));
                    }
                }

                _logger.Debug(logStream.ToString());
            }
        }
    }
}
