/*
 * Runs a framed, acknowledged protocol to a drive over an IMessageChannel, using two background
 * tasks and a periodic timer that share state through plain fields. The channel's DataReceived
 * callback queues raw chunks. The receiver task joins them into a byte list and cuts one frame per
 * pass with MessageParser; FrameReceived then answers with ACK or NAK, checks the two-bit sequence
 * and raises DataReceived once a last block completes a message. Callers queue messages through
 * SendMessage, and the transmitter task splits each message into frames, sends them and, unless
 * resending is disabled, waits for ACKs and resends on NAK or timeout. The timer advances
 * millisecond counters that drive ACK timeouts, autobaud timeouts, keep-alive null frames and the
 * fall back to offline, after which the transmitter reconnects.
 */
namespace GARDEZO.Communication.HMIProtocol
{
    using System.Collections.Generic;
    using System.IO;
    using System;

    using GARDEZO.Common.Utils.Buffer;
    using GARDEZO.Communication.HMIProtocol.Utils;
    using GARDEZO.Core.Common.Logger;
    using GARDEZO.Core.Communication.Media;
    using GARDEZO.Core.Platform.Threading.Tasks;
    using GARDEZO.Core.Platform.Timers;
    using GARDEZO.Core.Transport.HMI;

    public class Hmi : IAsyncDeviceProtocol
    {
        private readonly HmiSettings _settings;

        /// <summary>
        /// Autobaud timeout in the units the timer adds to _autobaudingCounter; with the default 10
        /// ms tick, 10000 is reached after 1000 ticks.
        /// </summary>
        private const int AutobaudingTimeout = 10000;

        /// <summary>
        /// Return codes of Autobaud; only AutobaudOk moves the transmitter online.
        /// </summary>
        private const int AutobaudOk    = 2;
        private const int AutobaudError = 3;

        private readonly DataLinkType _usedDataLink;

        private readonly ICurrentTask       _currentTask;
        private readonly ILogger            _logger;
        /// <summary>
        /// Blocks of the message being received, handed to MessageParser.ParseHmiFramesToMessage
        /// when the last block arrives.
        /// </summary>
        private readonly List<byte[]>       _receivedHmiFrames = new List<byte[]>();
        private readonly bool               _resendingDisabled;
        /// <summary>
        /// Raw chunks queued by the channel callback and drained by the receiver task.
        /// </summary>
        private readonly SyncBuffer<byte[]> _receiveBuffer = new SyncBuffer<byte[]>();

        /// <summary>
        /// Messages added by SendMessage through ActiveWriteBuffer and taken by the transmitter
        /// through ActiveReadBuffer, with Update called whenever the read side comes up empty.
        /// </summary>
        private readonly SyncDoubleBuffer<HmiMessage> _transmitBuffer = new SyncDoubleBuffer<HmiMessage>();

        private readonly MessageParser _messageParser;

        /// <summary>
        /// Fourteen slots, one per DiagnosticCounterIndex value, read by GetCounter.
        /// </summary>
        private readonly uint[] _diagnosticCounters = new uint[14];

        /// <summary>
        /// Serializes SendMessage callers only; the tasks and the timer share the other fields
        /// without it.
        /// </summary>
        private readonly object _lock = new object();

        private bool        _initialized;
        private bool        _disposing;
        private PlatformType _connectedDriveType;

        /// <summary>
        /// Resends of the current frame, compared with the byte-sized ResendCount.
        /// </summary>
        private byte _framesResent;

        /// <summary>
        /// Set by the first channel callback and never cleared, after which the receiver task stays
        /// in Receive state.
        /// </summary>
        private bool _messageReceived;

        /// <summary>
        /// Set by FrameReceived on an ACK; cleared by the transmitter before each frame and by
        /// Autobaud.
        /// </summary>
        private bool _ackReceived;

        private WorkingState _receiverWorkingState;
        private WorkingState _transmitterWorkingState;

        /// <summary>
        /// Type of the latest frame seen by FrameReceived; the transmitter also writes it to clear
        /// or seed the value it polls for NAKs, null frames or any valid frame.
        /// </summary>
        private FrameType _lastReceivedFrame;

        /// <summary>
        /// Milliseconds since the last valid frame, reset by FrameReceived and advanced by the
        /// timer; decides when the link goes offline.
        /// </summary>
        private uint _hmiFrameReceivedCounter;
        /// <summary>
        /// Milliseconds since the last valid frame or keep-alive while online; triggers the next
        /// keep-alive null frame.
        /// </summary>
        private uint _nullMessageCounter;
        /// <summary>
        /// Milliseconds since the current frame was sent or last resent.
        /// </summary>
        private uint _ackCounter;
        /// <summary>
        /// Milliseconds since Autobaud started; one value covers both of its waits.
        /// </summary>
        private uint _autobaudingCounter;

        /// <summary>
        /// Low two bits of byte 2 of the last checked frame.
        /// </summary>
        private int _twoBitReceiveCounter;

        /// <summary>
        /// While _acKon is false, lets exactly one ACK out; armed by Autobaud.
        /// </summary>
        private bool _allowOneAck;

        private CommunicationMode _hmiMode;

        private IMessageChannel _messageChannel;

        private readonly ITask _receiverTask;
        private readonly ITask _transmitterTask;

        private byte[]               _receivedMessage;
        private byte[]               _transmitMessage;
        private HmiMessage           _receivedHmiMessage;
        private HmiMessage           _transmitHmiMessage;
        private List<byte>           _receivedMessagesBuffer = new List<byte>();

        private ITimer _timer;

        /// <summary>
        /// When false, GenerateAndSend sends no NAKs and only the single ACK allowed by
        /// _allowOneAck, and the transmitter does not wait for ACKs.
        /// </summary>
        private bool _acKon = true;

        private bool _discardFirstData;

        /// <summary>
        /// Cleared when going offline so that the next checked data frame resyncs the two-bit
        /// counter instead of failing.
        /// </summary>
        private bool _firstMessageReceivedAfterOffline;

        private readonly uint _timerTickMs;
        private readonly int  _idleDelayMs;

        public enum DataLinkType
        {
            Serial,
            TcpIp,
            Udp,
            Can
        }

        private static class DatalinkTypes
        {
            /// <summary>
            /// Names for log output; every link type that reaches the transmitter's waiting branch
            /// needs an entry, since the indexer throws on a missing key.
            /// </summary>
            public static readonly Dictionary<DataLinkType, string> Name = new Dictionary<DataLinkType, string>
            {
                {DataLinkType.Serial, "Serial"},
                {DataLinkType.TcpIp, "TCP/IP"},
                {DataLinkType.Udp, "UDP"},
                {DataLinkType.Can, "CAN"}
            };
        }

        /// <summary>
        /// The order must match the numeric indexes used on _diagnosticCounters, for example 9 for
        /// two-bit errors and 13 for transmitted bytes.
        /// </summary>
        public enum DiagnosticCounterIndex
        {
            TransmittedMessages,
            ReceivedMessages,
            TransmittedFrames,
            ReceivedFrames,
            AcksSent,
            AcksReceived,
            NaksSent,
            NaksReceived,
            FramesResent,
            TwoBitCounterErrors,
            NullMReceived,
            NullNxReceived,
            ReceivedBytes,
            TransmittedBytes
        }

        private enum WorkingState
        {
            Idle,
            Receive,
            Transmit,
            Autobaud
        }

        /// <summary>
        /// Subscribes to the channel at once, so data can be queued before Connect starts the
        /// tasks. TCP/IP never resends and sets an M platform; UDP sets NX; serial and CAN leave
        /// the platform for Autobaud to detect and resend unless ResendCount is zero.
        /// </summary>
        public Hmi(IMessageChannel messageChannel, DataLinkType dataLinkType, ITaskFactory taskFactory, ICurrentTask currentTask, ITimer timer, ILogger logger, HmiSettings settings = null)
        {
            _usedDataLink    = dataLinkType;
            _currentTask     = currentTask;
            _logger          = logger;
            _messageChannel  = messageChannel;
            _messageChannel.DataReceived += _dataLinkLayer_DataReceived;

            _settings = settings ?? new HmiSettings();

            _timerTickMs = _settings.TimerTick;
            _idleDelayMs = (int) _settings.IdleDelay;

            // Built before the switch, because the Platform setter configures this parser.
            _messageParser   = new MessageParser(_settings.MaxBlockDataSize);

            switch (dataLinkType)
            {
                case DataLinkType.Serial:
                case DataLinkType.Can:
                    _resendingDisabled = _settings.ResendCount == 0;
                    break;

                case DataLinkType.TcpIp:
                    _resendingDisabled = true;
                    Platform           = PlatformType.M;
                    break;

                case DataLinkType.Udp:
                    Platform = PlatformType.NX;
                    break;
            }

            // Thread names have a maximum length of 15.

            string timerName = messageChannel.ShortName;
            if (timerName.Length > 15)
                timerName = messageChannel.Name.Substring(messageChannel.ShortName.Length - 15, 15);
            // Both tasks are created here but only started by Connect; the R and T prefixes tell
            // their names apart.
            _receiverTask = taskFactory.Create("R" + timerName);
            _transmitterTask = taskFactory.Create("T" + timerName);

            _timer = timer;
        }

        /// <summary>
        /// Starts both tasks and the timer only on the first call; every call sets the mode to
        /// offline, so a repeated call makes the transmitter reconnect (autobaud on serial and CAN,
        /// wait for a frame otherwise).
        /// </summary>
        public void Connect()
        {
            if (!_initialized)
            {
                _receiverTask.Run(ReceiverThread);
                _transmitterTask.Run(TransmitterThread);

                _timer.Callback = HmiTimerEvent;
                _timer.Start(10, 0);

                _initialized = true;
            }

            _hmiMode = CommunicationMode.OFFLINE;
        }

        /// <summary>
        /// _disposing is set first so both task loops stop at their next check before the tasks are
        /// aborted; unsubscribing stops further channel data from being queued.
        /// </summary>
        public void Dispose()
        {
            _disposing = true;

            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            if (_messageChannel != null)
            {
                _messageChannel.DataReceived -= _dataLinkLayer_DataReceived;
                _messageChannel = null;
            }

            if (_receiverTask != null)
            {
                _receiverTask.Abort();
                _receiverTask.Dispose();
            }

            if (_transmitterTask != null)
            {
                _transmitterTask.Abort();
                _transmitterTask.Dispose();
            }
        }

        public event ProtocolDataReceived DataReceived;

        /// <summary>
        /// Only ONLINE counts as connected; any other mode reports Disconnected.
        /// </summary>
        public ProtocolState State
        {
            get
            {
                var mode = _hmiMode;
                switch (mode)
                {
                    case CommunicationMode.ONLINE:
                        return ProtocolState.Connected;
                    case CommunicationMode.OFFLINE:
                        return ProtocolState.Disconnected;
                    default:
                        return ProtocolState.Disconnected;
                }
            }
        }

        /// <summary>
        /// The three send methods only wrap the outgoing data and object in an HmiMessage of the
        /// matching type; SendMessage validates and queues it.
        /// </summary>
        public void SendRead(IDeviceProtocolMessage outMessage)
        {
            SendMessage(new HmiMessage {Data = outMessage.Data, Object = outMessage.Object, Type = MessageType.READ});
        }

        public void SendWriteWithResponse(IDeviceProtocolMessage outMessage)
        {
            SendMessage(new HmiMessage
            {
                Data   = outMessage.Data,
                Object = outMessage.Object,
                Type   = MessageType.WRITE_WITH_ANSWER
            });
        }

        public void SendWrite(IDeviceProtocolMessage outMessage)
        {
            SendMessage(new HmiMessage {Data = outMessage.Data, Object = outMessage.Object, Type = MessageType.WRITE});
        }


        /// <summary>
        /// Casts the enum to the array index, so a value outside the fourteen members throws
        /// IndexOutOfRangeException.
        /// </summary>
        public uint GetCounter(DiagnosticCounterIndex counter)
        {
            return _diagnosticCounters[(int) counter];
        }

        /// <summary>
        /// Runs on the transmitter task. Unless the platform is already NX, it waits for the
        /// receiver to report a NULL_M or NULL_NX frame and sets Platform from it. It then switches
        /// ACK-on off while allowing one ACK, sends a null frame for that platform and waits for
        /// the drive's ACK. Both waits share a counter that only the timer advances, so the timeout
        /// bounds the whole call, and the counter stays still while ResendCount is zero.
        /// </summary>
        private int Autobaud(int timeout)
        {
            _autobaudingCounter = 0;

            // An NX platform set earlier, for example by UDP or by a previous successful Autobaud,
            // skips detection.
            if (Platform != PlatformType.NX)
            {
                _lastReceivedFrame = FrameType.UNKNOWN;

                do
                {
                    if (_autobaudingCounter >= timeout)
                        return AutobaudError;

                    _currentTask.Delay(_idleDelayMs);
                } while (_lastReceivedFrame != FrameType.NULL_M && _lastReceivedFrame != FrameType.NULL_NX);

                switch (_lastReceivedFrame)
                {
                    case FrameType.NULL_M:
                        Platform = PlatformType.M;
                        break;
                    case FrameType.NULL_NX:
                        Platform = PlatformType.NX;
                        break;
                }
            }

            // Cleared so that a stale ACK or frame from before this point cannot end the wait
            // below.
            _lastReceivedFrame = FrameType.UNKNOWN;
            _ackReceived       = false;
            _allowOneAck       = true;

            // With ACK-on off, replies to the drive's frames are limited to the single ACK
            // permitted by _allowOneAck, and no NAKs are sent.
            _acKon = false;

            switch (Platform)
            {
                case PlatformType.M:
                    _logger.Debug("M-platform drive connected.");
                    GenerateAndSend(FrameType.NULL_M);
                    break;
                case PlatformType.NX:
                    _logger.Debug("NX-platform drive connected.");
                    GenerateAndSend(FrameType.NULL_NX);
                    break;
            }

            do
            {
                if (_autobaudingCounter >= timeout)
                {
                    // Restored on both exits so that normal ACK and NAK handling resumes.
                    _acKon = true;
                    return AutobaudError;
                }

                _currentTask.Delay(_idleDelayMs);
            } while (!_ackReceived);

            _acKon = true;

            return AutobaudOk;
        }

        /// <summary>
        /// Advances the millisecond counters by one tick per call. With the defaults (AckTimeout
        /// 200, ResendCount 5), a keep-alive null frame goes out after 200*5*2 = 2000 ms without a
        /// valid frame, and the link falls offline after 2000 + 200 = 2200 ms. A ResendCount of
        /// zero stops all of this, including the ACK and autobaud timeouts.
        /// </summary>
        private void HmiTimerEvent(object obj)
        {
            if (_settings.ResendCount == 0)
                return;

            #region counter

            _hmiFrameReceivedCounter += _timerTickMs;
            _autobaudingCounter      += _timerTickMs;
            _ackCounter              += _timerTickMs;

            #endregion

            #region send null-message

            // Keep-alive and the offline check apply only while online; the counters above still
            // run.
            if (_hmiMode != CommunicationMode.ONLINE)
                return;

            _nullMessageCounter += _timerTickMs;

            if (_nullMessageCounter >= _settings.AckTimeout * _settings.ResendCount * 2)
            {
                _nullMessageCounter = 0;

                switch (Platform)
                {
                    case PlatformType.M:
                        GenerateAndSend(FrameType.NULL_M);
                        break;
                    case PlatformType.NX:
                        GenerateAndSend(FrameType.NULL_NX);
                        break;
                }
            }

            #endregion

            #region become offline

            if (_hmiFrameReceivedCounter < _settings.AckTimeout * _settings.ResendCount * 2 + _settings.AckTimeout)
            {
                return;
            }

            // The transmitter sees OFFLINE on its next pass and reconnects, and the next data
            // frame after that resyncs the two-bit counter.
            _hmiMode = CommunicationMode.OFFLINE;
            _firstMessageReceivedAfterOffline = false;
            #endregion
        }

        /// <summary>
        /// A single loop both reconnects and sends. While offline, serial and CAN links switch to
        /// Autobaud state; other links block until FrameReceived records any frame type other than
        /// UNKNOWN, and then go online directly. While online, each queued message is split into
        /// frames that are sent in order, and the loop moves on to the next frame even when one
        /// runs out of resends without an ACK.
        /// </summary>
        private void TransmitterThread(CancellationToken cancellationToken)
        {
            while (!_disposing && !cancellationToken.IsCancellationRequested)
            {
                if (_hmiMode == CommunicationMode.OFFLINE)
                {
                    _logger.Debug("HMI offline, trying to connect.");

                    // Serial and CAN links autobaud; other links only wait for any valid frame from
                    // the drive and then go online.
                    if (_usedDataLink == DataLinkType.Serial || _usedDataLink == DataLinkType.Can)
                    {
                        _transmitterWorkingState = WorkingState.Autobaud;
                        _logger.Debug("Connecting...");
                    }
                    else
                    {
                        _lastReceivedFrame = FrameType.UNKNOWN;

                        // it should be released by the receiver
                        _logger.DebugWithFormat("Datalink type {0}. Waiting for message...",
                                                DatalinkTypes.Name[_usedDataLink]);
                        // Any valid frame ends the wait; data that fails to parse is recorded as
                        // UNKNOWN and keeps it waiting.
                        while (_lastReceivedFrame == FrameType.UNKNOWN)
                        {
                            _currentTask.Delay(_idleDelayMs);
                        }
                        _logger.Debug("HMI changed to online.");
                        _hmiMode = CommunicationMode.ONLINE;
                    }
                }

                switch (_transmitterWorkingState)
                {
                    case WorkingState.Transmit:
                    {
                        _transmitHmiMessage = _transmitBuffer.ActiveReadBuffer.Next();

                        if (_transmitHmiMessage == null)
                        {
                            _transmitBuffer.Update();

                            _currentTask.Delay(_idleDelayMs);
                        }
                        else
                        {
                            var messageFrames = _messageParser.ParseHmiMessageToFrames(_transmitHmiMessage);

                            foreach (byte[] message in messageFrames)
                            {
                                _transmitMessage = message;
                                // Indexes 13 and 2 are TransmittedBytes and TransmittedFrames.
                                _diagnosticCounters[13] += (uint)_transmitMessage.Length;
                                _diagnosticCounters[2] ++;
                                // Cleared before Transmit so that only an ACK arriving after this
                                // send can end the wait.
                                _ackReceived = false;

                                _messageChannel.Transmit(_transmitMessage);

                                var frameType = MessageParser.GetHmiFrameType(_transmitMessage);

                                LogDataEvent(string.Format("Sent {0}", FrameDebugStrings.Type[frameType]),
                                             _transmitMessage);

                                // The wait for an ACK is skipped while ACK-on is off and on links
                                // with resending disabled, where frames go out back to back.
                                if (_acKon && !_resendingDisabled)
                                {
                                    _ackCounter = 0;
                                    _framesResent = 0;

                                    // Seeded with the sent frame's own type so that a NAK left
                                    // over from an earlier frame does not trigger an immediate
                                    // resend.
                                    _lastReceivedFrame = frameType;

                                    while (!_ackReceived)
                                    {
                                        // With the defaults, a frame that is never acknowledged is
                                        // sent at 0 ms, resent at 200, 400, 600, 800 and 1000 ms,
                                        // and given up on at about 1200 ms.
                                        if (_lastReceivedFrame == FrameType.NAK || _ackCounter >= _settings.AckTimeout)
                                        {
                                            if (_framesResent >= _settings.ResendCount)
                                            {
                                                break;
                                            }

                                            // Reset so the same NAK is not acted on again after
                                            // this resend.
                                            _lastReceivedFrame = FrameType.UNKNOWN;
                                            // Slot 8 is FramesResent.
                                            _diagnosticCounters[8]++;
                                            _diagnosticCounters[13] += (uint) _transmitMessage.Length;

                                            _messageChannel.Transmit(_transmitMessage);

                                            LogDataEvent(string.Format("Sent {0}", FrameDebugStrings.Type[frameType]), _transmitMessage);

                                            _framesResent++;
                                            _ackCounter = 0;
                                        }

                                        _currentTask.Delay(_idleDelayMs);
                                    }
                                }
                            }
                        }
                    }
                        break;

                    case WorkingState.Autobaud:
                    {
                        // A failed Autobaud leaves the state at Autobaud, so the next pass tries
                        // again.
                        var ret = Autobaud(AutobaudingTimeout);

                        if (ret == AutobaudOk)
                        {
                            _logger.Debug("Connected.");
                            _currentTask.Delay(200);

                            _hmiMode = CommunicationMode.ONLINE;
                            _transmitterWorkingState = WorkingState.Transmit;
                        }
                    }
                        break;

                    case WorkingState.Idle:
                    {
                        // Idle is the starting state and is left only once another path has set
                        // the mode online, as the offline wait does on TCP/IP and UDP.
                        if (_hmiMode == CommunicationMode.ONLINE)
                        {
                            _transmitterWorkingState = WorkingState.Transmit;
                        }
                        else
                        {
                            _currentTask.Delay(_idleDelayMs);
                        }
                    }
                        break;

                    default:
                        _currentTask.Delay(_idleDelayMs);
                        break;
                }
            }
        }

        /// <summary>
        /// Stays idle until the first channel data arrives. From then on, each pass drains the
        /// queued chunks into _receivedMessagesBuffer and extracts at most one frame, sleeping for
        /// the idle delay between passes. GetNextFrame takes the list by reference, and results
        /// other than FrameComplete and FrameError trigger no callback.
        /// </summary>
        private void ReceiverThread(CancellationToken cancellationToken)
        {
            while (!_disposing && !cancellationToken.IsCancellationRequested)
            {
                if (_messageReceived)
                {
                    _receiverWorkingState = WorkingState.Receive;
                }

                switch (_receiverWorkingState)
                {
                    case WorkingState.Idle:
                        {
                            _currentTask.Delay(_idleDelayMs);
                        }
                        break;

                    case WorkingState.Receive:
                    {
                        // Drains until Next returns null; empty chunks are skipped without ending
                        // the loop.
                        do
                        {
                            _receivedMessage = _receiveBuffer.Next();

                            if (_receivedMessage != null && _receivedMessage.Length > 0)
                            {
                                foreach (byte data in _receivedMessage)
                                {
                                    _receivedMessagesBuffer.Add(data);
                                }
                            }
                        }

                        while (_receivedMessage != null);

                        if (_receivedMessagesBuffer.Count == 0)
                        {
                            _currentTask.Delay(_idleDelayMs);
                            continue;
                        }

                        byte[] frame;
                        var rc = _messageParser.GetNextFrame(ref _receivedMessagesBuffer, out frame);
                        switch (rc)
                        {
                            case FrameParserCode.FrameComplete:
                                FrameReceived(frame, MessageParser.GetHmiFrameType(frame));
                                break;

                            case FrameParserCode.FrameError:
                                // Unparseable data is reported as an UNKNOWN frame with no bytes,
                                // which FrameReceived answers with a NAK outside autobaud.
                                FrameReceived(null, FrameType.UNKNOWN);
                                break;
                        }

                        _currentTask.Delay(_idleDelayMs);
                    }
                        break;

                    default:
                        _currentTask.Delay(_idleDelayMs);
                        break;
                }
            }
        }

        private bool TwoBitCounterEnabled
        {
            get { return _messageParser.TwoBitCounterOn; }
            set { _messageParser.TwoBitCounterOn = value; }
        }

        /// <summary>
        /// Setting the platform also configures the parser. M turns the two-bit counter on and uses
        /// the full block size. NX turns it off and caps the block size at MaxBlockDataSizForNx,
        /// which gives min(512, 32) = 32 with the defaults. Other values are only stored.
        /// </summary>
        private PlatformType Platform
        {
            get { return _connectedDriveType; }
            set
            {
                switch (value)
                {
                    case PlatformType.M:
                        TwoBitCounterEnabled          = true;
                        _messageParser.MaxBlockDataSize = _settings.MaxBlockDataSize;
                        break;

                    case PlatformType.NX:
                        TwoBitCounterEnabled          = false;
                        _messageParser.MaxBlockDataSize = _settings.MaxBlockDataSize > _settings.MaxBlockDataSizForNx
                                                              ? _settings.MaxBlockDataSizForNx
                                                              : _settings.MaxBlockDataSize;
                        break;
                }
                _connectedDriveType = value;
            }
        }

        /// <summary>
        /// The low two bits of byte 2 must be exactly one more than the previous value, wrapping
        /// from 3 to 0. Previous 2 and received 3 passes, previous 3 and received 0 passes, and
        /// previous 1 and received 3 fails and bumps TwoBitCounterErrors. The stored value always
        /// becomes the received one, so a single gap costs one error, not a chain. NULL_M frames,
        /// non-M platforms and the first frame after going offline only resync and pass.
        /// </summary>
        private bool Check2BitCounter(ref byte[] message, FrameType frameType)
        {
            if (!TwoBitCounterEnabled)
                return true;

            if (Platform != PlatformType.M)
            {
                _twoBitReceiveCounter = message[2] & 0x03;
                return true;
            }

            if (frameType == FrameType.NULL_M)
            {
                _twoBitReceiveCounter = message[2] & 0x03;
                return true;
            }

            if (!_firstMessageReceivedAfterOffline)
            {
                _firstMessageReceivedAfterOffline = true;
                _twoBitReceiveCounter = message[2] & 0x03;
                return true;
            }

            var twoBitCounterOk = (message[2] & 0x03) == 0x00 && _twoBitReceiveCounter == 0x03 ||
                                  ((message[2] & 0x03) - 1) == _twoBitReceiveCounter;

            _twoBitReceiveCounter = message[2] & 0x03;

            if (!twoBitCounterOk)
                _diagnosticCounters[9] ++;

            return twoBitCounterOk;
        }

        /// <summary>
        /// Builds the hex dump only when debug logging is on; null data logs just the text.
        /// </summary>
        private void LogDataEvent(string message, byte[] data)
        {
            if (!_logger.IsDebugEnabled)
                return;

            using (var stringWriter = new StringWriter())
            {
                stringWriter.Write(message);

                if (data != null)
                {
                    stringWriter.Write(" [" + data.Length + "]: ");
                    foreach (byte b in data)
                    {
                        stringWriter.Write(" " + b.ToString("X2"));
                    }
                }

                _logger.Debug(stringWriter.ToString());
            }
        }

        /// <summary>
        /// Runs on the channel's thread and only queues the chunk and flags the receiver, leaving
        /// parsing to the receiver task; a null chunk is dropped without setting the flag.
        /// </summary>
        private void _dataLinkLayer_DataReceived(IMessageChannel sender, byte[] message)
        {
            if (message == null)
            {
                return;
            }

            if (!_discardFirstData)
            {
                _receiveBuffer.Add(message);
            }
            else
            {
                _discardFirstData = false;
            }

            _messageReceived = true;
        }

        /// <summary>
        /// Runs on the receiver task for every extracted frame. Any valid frame resets the offline
        /// and keep-alive counters and brings an offline link online, while ACK and NAK only update
        /// the fields the transmitter polls. BLOCK and LAST_BLOCK are acknowledged when their
        /// checksum passes and NAKed otherwise, and a block that fails the two-bit check is still
        /// acknowledged but not stored. A LAST_BLOCK joins the stored blocks into one message and
        /// raises DataReceived.
        /// </summary>
        private void FrameReceived(byte[] messageFrame, FrameType frameType)
        {
            _lastReceivedFrame = frameType;

            LogDataEvent(string.Format("Received {0}", FrameDebugStrings.Type[frameType]), messageFrame);

            if (frameType != FrameType.UNKNOWN)
            {
                _hmiFrameReceivedCounter = 0;

                if (_hmiMode == CommunicationMode.OFFLINE)
                {
                    // This lets the receiver set ONLINE on its own, apart from the transmitter's
                    // reconnect path.
                    _hmiMode = CommunicationMode.ONLINE;
                }

                _nullMessageCounter = 0;

                // Slot 12 is ReceivedBytes; messageFrame is non-null here because only FrameError
                // passes null, and that arrives as UNKNOWN.
                _diagnosticCounters[12] += (uint) messageFrame.Length;
            }

            switch (frameType)
            {
                case FrameType.ACK:
                {
                    _diagnosticCounters[5]++;
                    _ackReceived = true;
                }
                break;

                case FrameType.NAK:
                {
                    _diagnosticCounters[7] ++;
                }
                break;

                case FrameType.BLOCK:
                {
                    if (ChecksumGenerator.TestChecksum(messageFrame))
                    {
                        GenerateAndSend(FrameType.ACK);

                        if (Check2BitCounter(ref messageFrame, frameType))
                        {
                            _receivedHmiFrames.Add(messageFrame);
                            _diagnosticCounters[3]++;
                        }
                    }
                    else
                    {
                        GenerateAndSend(FrameType.NAK);
                    }
                }
                break;

                case FrameType.LAST_BLOCK:
                {
                    if (ChecksumGenerator.TestChecksum(messageFrame))
                    {
                        GenerateAndSend(FrameType.ACK);

                        if (Check2BitCounter(ref messageFrame, frameType))
                        {
                            _receivedHmiFrames.Add(messageFrame);
                            _receivedHmiMessage = MessageParser.ParseHmiFramesToMessage(_receivedHmiFrames);

                            _diagnosticCounters[3]++;

                            if (_receivedHmiMessage != null)
                            {
                                _diagnosticCounters[1]++;

                                LogDataEvent(string.Format("Received {0}", MessageDebugStrings.Type[_receivedHmiMessage.Type]),
                                             _receivedHmiMessage.Data);

                                FireDataReceivedEvent(this, _receivedHmiMessage);
                            }
                            else
                            {
                                _logger.Debug("Could not parse message, because of missing block.");
                            }
                        }
                    }
                    else
                    {
                        GenerateAndSend(FrameType.NAK);
                    }
                }
                break;

                case FrameType.NULL_M:
                    {
                        // Null frames are counted and acknowledged whatever the two-bit check
                        // returns; for NULL_M the check only resyncs.
                        Check2BitCounter(ref messageFrame, frameType);
                        _diagnosticCounters[10] ++;

                        GenerateAndSend(FrameType.ACK);
                    }
                    break;

                case FrameType.NULL_NX:
                    {
                        Check2BitCounter(ref messageFrame, frameType);
                        _diagnosticCounters[11] ++;

                        GenerateAndSend(FrameType.ACK);
                    }
                    break;

                case FrameType.UNKNOWN:
                {
                    // unknown frames are not answered with a NAK while autobauding
                    if (_transmitterWorkingState != WorkingState.Autobaud)
                    {
                        GenerateAndSend(FrameType.NAK);
                    }
                }
                break;

                default:
                    throw new Exception("Error. Should not get here.");
            }
        }

        /// <summary>
        /// Handler exceptions are logged so that they do not escape into the receiver task, which
        /// raises this event.
        /// </summary>
        public void FireDataReceivedEvent(IAsyncDeviceProtocol sender, IDeviceProtocolMessage inMessage)
        {
            try
            {
                if (DataReceived != null)
                {
                    DataReceived(this, _receivedHmiMessage);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("Exception in DataReceived event", ex);
            }
        }

        /// <summary>
        /// Null frames are always sent. An ACK goes out when ACK-on is set or, once, when
        /// _allowOneAck is set, and a NAK only when ACK-on is set. Nothing is logged during
        /// autobaud, and send errors are logged rather than rethrown, so callers on the receiver
        /// and transmitter tasks keep running.
        /// </summary>
        private void GenerateAndSend(FrameType frameType)
        {
            try
            {
                byte[] msg = null;

                switch (frameType)
                {
                    case FrameType.NULL_M:
                        msg = _messageParser.GenerateNullMMessage();
                        _diagnosticCounters[13] += (uint) msg.Length;
                        _messageChannel.Transmit(msg);
                        break;

                    case FrameType.NULL_NX:
                        msg = _messageParser.GenerateNullNXMessage();
                        _diagnosticCounters[13] += (uint) msg.Length;
                        _messageChannel.Transmit(msg);
                        break;

                    case FrameType.ACK:
                        if (_acKon)
                        {
                            _diagnosticCounters[4] ++;
                            msg = MessageParser.GenerateAckMessage();
                            _diagnosticCounters[13] += (uint) msg.Length;
                            _messageChannel.Transmit(msg);
                        }
                        else if (_allowOneAck)
                        {
                            _allowOneAck = false;
                            _diagnosticCounters[4] ++;
                            msg = MessageParser.GenerateAckMessage();
                            _diagnosticCounters[13] += (uint) msg.Length;
                            _messageChannel.Transmit(msg);
                        }
                        break;

                    case FrameType.NAK:
                        if (_acKon)
                        {
                            _diagnosticCounters[6]++;
                            msg = MessageParser.GenerateNakMessage();
                            _diagnosticCounters[13] += (uint) msg.Length;
                            _messageChannel.Transmit(msg);
                        }
                        break;
                }

                if (_transmitterWorkingState != WorkingState.Autobaud)
                {
                    LogDataEvent(string.Format("Sent {0}", FrameDebugStrings.Type[frameType]), msg);
                }
            }
            catch (Exception ex)
            {
                _logger.ErrorWithFormat("Error sending frame type {0}. Exception: {1}",
                                        FrameDebugStrings.Type[frameType],
                                        ex.Message);
            }
        }

        /// <summary>
        /// Only validates and queues; the transmitter task sends later. Data must hold 1 to
        /// MaxMessageDataSize bytes (512 by default) and the link must be online, otherwise
        /// InvalidOperationException is thrown before anything is counted or queued. The lock keeps
        /// concurrent callers from adding to the write buffer at the same time.
        /// </summary>
        private void SendMessage(HmiMessage message)
        {
            lock (_lock)
            {
                if (message.Data.Length < 1 ||
                    message.Data.Length > _settings.MaxMessageDataSize)
                {
                    throw new InvalidOperationException("Invalid HMI message size used!");
                }

                if (_hmiMode != CommunicationMode.ONLINE)
                {
                    throw new InvalidOperationException("HMI in offline mode!");
                }

                _diagnosticCounters[0] ++;

                _transmitBuffer.ActiveWriteBuffer.Add(message);

                LogDataEvent(string.Format("Sent {0}", MessageDebugStrings.Type[message.Type]), message.Data);
            }
        }
    }
}
