/*
 * Provides a serial data link over UDP using two shared sockets, one for each configured port.
 * Data frames go out through the out-port socket after SequenceNumberParser turns them into raw
 * frames, and raw frames arriving on the in-port socket are parsed back and raised through
 * DataReceived. The out-port socket also carries the baud-rate exchange, where
 * OutClientSendReceive sends one frame and blocks on a ManualResetEvent until
 * OutClientMessageReceived stores a reply or the timeout passes. Connect builds the sockets,
 * starts a listener task for each, waits for both to initialize and sets the baud rate; Disconnect
 * tears all of it down and runs first in Connect.
 */
using System;
using System.IO;
using System.Threading;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.NetworkInformation;
using GARDEZO.Core.Platform.Sockets;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Common.Logger;
using CancellationToken = GARDEZO.Core.Platform.Threading.Tasks.CancellationToken;

namespace GARDEZO.Communication.VSP
{
    public class VirtualSerialPortSettings
    {
        public string HostName { get; set; }
        public int PortIn { get; set; }
        public int PortOut { get; set; }
        /// <summary>
        /// Serves as the ping timeout, the limit on waiting for socket setup and the wait for each
        /// baud-rate reply.
        /// </summary>
        public int OpenConnectionTimeout { get; set; }
        public int BaudRate { get; set; }

        public VirtualSerialPortSettings(string hostName, int portIn, int portOut, int baudRate, int openConnectionTimeout)
        {
            BaudRate = baudRate;
            HostName = hostName;
            // A port of 0 falls back to 65390 for input and 65391 for output.
            PortIn = portIn == 0 ? 65390 : portIn;
            PortOut = portOut == 0 ? 65391 : portOut;

            OpenConnectionTimeout = openConnectionTimeout;
        }

        /// <summary>
        /// For host "vsp", ports 0 and 0 and baud rate 0 this gives
        /// "UDP_VSP(vsp:65390/65391:auto)".
        /// </summary>
        public string Name => $"UDP_VSP({HostName}:{PortIn}/{PortOut}:{(BaudRate == 0 ? "auto" : BaudRate.ToString())})";
    }

    public class VirtualSerialPort : ISerialDataLink, IDisposable
    {
        private const int InitialBaudRate = 9600;

        private readonly bool _isLittleEndian;

        /// <summary>
        /// Starts unsignaled, is set by OutClientMessageReceived and is reset after each wait in
        /// OutClientSendReceive.
        /// </summary>
        private readonly ManualResetEvent _outClientMutex;
        private readonly ICurrentTask _currentTask;

        private readonly ILogger _logger;

        private readonly IPing _ping;
        private readonly SequenceNumberParser _sequenceNumberParser;

        private readonly VirtualSerialPortSettings _settings;
        private readonly ITaskFactory _taskFactory;

        private readonly IUdpClientFactory _udpClientFactory;
        private CancellationToken _cancellationToken;
        private ISharedUdpClient _inClient;
        private ITask _inClientListener;
        /// <summary>
        /// Together with _lastRawMessage, caches the last frame passed to Transmit and its raw form
        /// so a resend skips the conversion.
        /// </summary>
        private byte[] _lastMessage;

        private byte[] _lastOutClientMessage;

        private byte[] _lastRawMessage;
        private ISharedUdpClient _outClient;
        private ITask _outClientListener;

        public VirtualSerialPort(VirtualSerialPortSettings settings, IUdpClientFactory udpClientFactory,
            ITaskFactory taskFactory, ICurrentTask currentTask, ILogger logger, IPing ping = null,
            bool isLittleEndian = false)
        {
            _settings = settings;
            _udpClientFactory = udpClientFactory;
            _taskFactory = taskFactory;
            _currentTask = currentTask;
            _logger = logger;
            _ping = ping;
            _isLittleEndian = isLittleEndian;
            _sequenceNumberParser = new SequenceNumberParser(_logger, isLittleEndian);
            _outClientMutex = new ManualResetEvent(false);

            // A token exists from construction, so Disconnect can mark it even when Dispose runs
            // before any Connect.
            _cancellationToken = new CancellationToken();
        }

        public event DataReceived DataReceived;

        public void Transmit(byte[] message)
        {
            try
            {
                // Compared by reference: passing the same array again resends the cached raw frame
                // without calling GetRawData, while a new array with equal contents counts as a
                // new frame.
                if (message != _lastMessage)
                {
                    _lastRawMessage = _sequenceNumberParser.GetRawData(message);
                    _lastMessage = message;
                    _logger.Debug("Transmitting new frame");
                }
                else
                {
                    _logger.Debug("Re-Transmitting frame");
                }

                // Any failure, including a null _outClient before Connect, is caught and logged,
                // so callers never see an exception from Transmit.
                _outClient.Transmit(_lastRawMessage);
                LogDebugInfo("Sent", message);
                LogDebugInfo("Sent RAW:", _lastRawMessage);
            }
            catch (Exception e)
            {
                _logger.Error("Transmitting failed! " + e.Message);
            }
        }

        public void Connect()
        {
            // A rate of 0 means the rate from the settings is used.
            Connect(0);
        }

        public void Connect(int baudRate)
        {
            // Disconnect disposes any sockets and tasks from an earlier Connect, so repeated calls
            // replace them.
            Disconnect();
            // The ping is optional; a failed reply or none at all throws before any socket is
            // created.
            if (_ping != null)
            {
                var reply = _ping.Send(_settings.HostName, _settings.OpenConnectionTimeout);
                if (reply == null || reply.Status != PingStatus.Success)
                    throw new Exception($"Failed ping target {Name}");
            }

            _inClient = _udpClientFactory.CreateSharedUdpSocket();
            _outClient = _udpClientFactory.CreateSharedUdpSocket();

            _inClient.DataReceived += InClientMessageReceived;
            _outClient.DataReceived += OutClientMessageReceived;
            // A new token is needed because Disconnect left the previous one marked as cancelled.
            _cancellationToken = new CancellationToken();
            _outClientListener = _taskFactory.Create();
            _inClientListener = _taskFactory.Create();

            _inClientListener.Run(a => {
                try
                {
                    // Each listener runs on its own task; an exception there is only logged as a
                    // warning, and the setup loop below then throws on timeout if that socket
                    // never initializes.
                    _inClient.Listen(_settings.PortIn, _cancellationToken, _settings.HostName, _settings.PortIn);
                }
                catch (Exception e)
                {
                    _logger.WarningWithFormat("Udp receiver problem occurred. {0}", e.ToString());
                }
            });

            _outClientListener.Run(a =>
                                   {
                                       try
                                       {
                                           _outClient.Listen(_settings.PortOut, _cancellationToken, _settings.HostName,
                                               _settings.PortOut);
                                       }
                                       catch (Exception e)
                                       {
                                           _logger.WarningWithFormat("Udp receiver problem occurred. {0}", e.ToString());
                                       }
                                   }
            );


            var totalTime = 0;
            const int delay = 50;
            // Polls every 50 until both sockets report initialized; with OpenConnectionTimeout
            // 1000 it throws after 21 polls, when totalTime reaches 1050.
            while (!_outClient.IsInitialized() || !_inClient.IsInitialized())
            {
                _currentTask.Delay(delay);
                totalTime += delay;
                if (totalTime > _settings.OpenConnectionTimeout)
                    throw new Exception("Could not initialize native UDP client");
            }

            // A baud-rate failure throws IOException with State still Disconnected from the
            // Disconnect call, while the new sockets stay open.
            var rate = baudRate != 0 ? baudRate : _settings.BaudRate;
            if (!ChangeBaudRate(rate))
            {
                throw new IOException($"Failed to connect target {Name}");
            }

            _logger.Debug("Baud rate change succeeded, starting communication.");
            State = DataLinkState.Connected;
        }

        public string Name => _settings.Name;
        public string ShortName => _settings.HostName;
        public DataLinkState State { get; private set; }

        public void Dispose()
        {
            // Tries to put the board back to 9600 while the sockets are still open, ignoring the
            // result; the test uses the configured rate, so a rate given to Connect(int) plays no
            // part.
            if (_settings.BaudRate != InitialBaudRate)
            {
                ChangeBaudRate(InitialBaudRate);
            }

            Disconnect();
        }

        /// <summary>
        /// Runs two request-reply exchanges on the out-port socket and returns true only when both
        /// replies match; no reply at either step returns false.
        /// </summary>
        public bool ChangeBaudRate(int baudRate)
        {
            _logger.DebugWithFormat("Changing VSP board baud rate to {0}", baudRate);

            //disable rts cts
            var message = new[] { (byte)0xFF, (byte)0XFB, (byte)0X2C };
            // This first frame is also sent on the in-port socket when it exists, but only the
            // reply on the out-port socket is checked, and it must begin FF FD 2C.
            _inClient?.Transmit(message);
            message = OutClientSendReceive(message);

            if (message == null || message[0] != 0xFF || message[1] != 0xFD || message[2] != 0x2C)
            {
                return false;
            }

            //set baud rate
            message = new byte[10];
            // Ten-byte frame: FF FA 2C 01, the rate as four bytes at offset 4 in the order set by
            // _isLittleEndian, then FF F0. For 115200, which is 0x0001C200, the middle bytes are
            // 00 01 C2 00 in big-endian order.
            message[0] = 0xFF;
            message[1] = 0xFA;
            message[2] = 0x2C;
            message[3] = 0X01;
            CustomBitConverter.SetBytes(message, 4, baudRate, _isLittleEndian);
            message[8] = 0xFF;
            message[9] = 0xF0;
            message = OutClientSendReceive(message);
            if (message == null)
            {
                return false;
            }

            // Success needs a reply starting FF FA 2C 65; the rest of the reply is not looked at.
            var ret = message[0] == 0xFF && message[1] == 0xFA && message[2] == 0x2C && message[3] == 0x65;
            if (ret)
            {
                _logger.DebugWithFormat("VSP board baud rate changed to {0}", baudRate);
            }

            return ret;
        }

        private void Disconnect()
        {
            // The token the listeners were given is marked first, before their sockets are
            // disposed.
            _cancellationToken.IsCancellationRequested = true;
            if (_inClient != null)
            {
                if (_inClient.DataReceived != null)
                {
                    _inClient.DataReceived -= InClientMessageReceived;
                }

                _inClient.Dispose();
                _inClient = null;
            }

            if (_outClient != null)
            {
                if (_outClient.DataReceived != null)
                {
                    _outClient.DataReceived -= OutClientMessageReceived;
                }

                _outClient.Dispose();
                _outClient = null;
            }

            if (_outClientListener != null)
            {
                _outClientListener.Dispose();
                _outClientListener = null;
            }

            if (_inClientListener != null)
            {
                _inClientListener.Dispose();
                _inClientListener = null;
            }

            State = DataLinkState.Disconnected;
        }


        private void InClientMessageReceived(ISharedUdpClient sender, byte[] message)
        {
            try
            {
                LogDebugInfo("Received RAW:", message);

                // Frames the parser rejects are dropped without a log entry; an exception in
                // parsing or in a DataReceived handler is logged, not rethrown.
                if (!_sequenceNumberParser.GetData(message, out var data))
                    return;

                LogDebugInfo("Received", data);

                DataReceived?.Invoke(this, data);
            }
            catch (Exception e)
            {
                _logger.Error(e.Message);
            }
        }

        private void OutClientMessageReceived(ISharedUdpClient sender, byte[] message)
        {
            // Any frame on the out-port socket counts as the reply, whichever request it answers.
            _lastOutClientMessage = message;
            _outClientMutex.Set();
        }

        private byte[] OutClientSendReceive(byte[] message)
        {
            // Clearing before sending makes a timeout return null rather than an older reply, and
            // Reset after the wait readies the event for the next exchange; with no open socket
            // the result is null at once.
            _lastOutClientMessage = null;
            if (_outClient == null)
                return null;
            _outClient.Transmit(message);
            _outClientMutex.WaitOne(_settings.OpenConnectionTimeout);
            _outClientMutex.Reset();
            return _lastOutClientMessage;
        }

        /// <summary>
        /// Appends each byte as two hex digits after the length; a null frame logs the label alone.
        /// </summary>
        private void LogDebugInfo(string info, byte[] frame)
        {
            if (frame != null)
            {
                info += " [" + frame.Length + "]: ";
                foreach (var t in frame)
                {
                    info += " " + t.ToString("X2");
                }
            }

            _logger.Debug(info);
        }
    }
}
