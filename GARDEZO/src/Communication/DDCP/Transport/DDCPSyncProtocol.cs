/*
 * Turns the event-based async protocol into blocking request-reply calls. SendAndReceive records
 * the outgoing telegram, transmits it and waits on a ManualResetEvent. The TelegramReceived
 * handler sets that event once a telegram arrives with the same request id and message type. The
 * lock allows one pending request at a time, since the two message fields hold only one exchange.
 * GetDdcpVersion builds on SendAndReceive and caches its result.
 */
using System;
using System.Threading;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;

namespace GARDEZO.Communication.DDCP.Transport
{
    public class DDCPSyncProtocol : IDDCPSyncProtocol
    {
        private Version _version;

        private const int DefaultTimeoutInMs = 6000;
        private readonly IDDCPAsyncProtocol _protocol;
        private readonly bool _isLittleEndian;
        private readonly int _timeout;

        private IDDCPTelegram _lastReceivedMessage;
        private IDDCPTelegram _lastSendMessage;

        private readonly ManualResetEvent _mutex;
        private readonly object _lock = new object();

        public DDCPSyncProtocol(IDDCPAsyncProtocol protocol, int timeout = 0, bool isLittleEndian = true)
        {
            // A timeout of 0, here or in SendAndReceive, selects the 6000 ms default.
            _timeout = timeout == 0 ? DefaultTimeoutInMs : timeout;
            _protocol = protocol;
            _isLittleEndian = isLittleEndian;
            _mutex = new ManualResetEvent(false);
            _protocol.TelegramReceived += _protocol_TelegramReceived;
        }

        private void _protocol_TelegramReceived(IDDCPAsyncProtocol sender, IDDCPTelegram telegram)
        {
            // Telegrams that match no pending request, such as late replies or unsolicited
            // messages, are ignored.
            if (_lastSendMessage == null || 
                _lastSendMessage.RequestId != telegram.RequestId || 
                _lastSendMessage.MessageType != telegram.MessageType)
            {
                return;
            }

            _lastReceivedMessage = telegram;
            // Clearing the pending request makes a duplicate of the same reply match nothing.
            _lastSendMessage = null;
            _mutex.Set();
        }

        public IDDCPTelegram SendAndReceive(IDDCPTelegram telegram, int timeout = 0)
        {
            lock (_lock)
            {
                try
                {
                    if (timeout == 0)
                    {
                        timeout = _timeout;
                    }
                    _lastReceivedMessage = null;
                    // A late reply to an earlier request that timed out may have set the event
                    // after it was last reset.
                    _mutex.Reset();
                    // Set before Transmit, so a reply delivered while Transmit runs is matched too.
                    _lastSendMessage = telegram;
                    _protocol.Transmit(telegram);

                    _mutex.WaitOne(timeout);

                    // The stored reply, rather than the return value of WaitOne, decides between
                    // returning and throwing TimeoutException.
                    if (_lastReceivedMessage == null)
                    {
                        throw new TimeoutException("DDCP protocol timeout.");
                    }

                    return _lastReceivedMessage;
                }
                finally
                {
                    // The request is no longer pending, so a late reply to it matches nothing, and
                    // the event is reset on every exit so the next call waits again.
                    _lastSendMessage = null;
                    _mutex.Reset();
                }
            }
        }

        public Version GetDdcpVersion()
        {
            // The version is requested once; later calls return the cached value, including the
            // 0.0.0 default.
            if (_version != null)
            {
                return _version;
            }

            var telegram = new DDCPTelegram()
            {
                MessageType = (int) MessageType.GetVersion
            };
            var response = SendAndReceive(telegram);

            // Three 32-bit integers at data offsets 0, 4 and 8 need at least 12 bytes; a shorter
            // reply yields 0.0.0.
            _version = response.MessageData.Length < 12
                // default version: 0.0.0
                ? new Version(0, 0, 0)
                : new Version(
                    response.MessageData.ToInt32(0, _isLittleEndian),
                    response.MessageData.ToInt32(4, _isLittleEndian),
                    response.MessageData.ToInt32(8, _isLittleEndian)
                );
            return _version;
        }
    }

}
