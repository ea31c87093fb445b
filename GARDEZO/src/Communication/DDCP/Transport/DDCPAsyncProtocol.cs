/*
 * Reassembles DDCP telegrams from the byte chunks a message channel delivers and raises
 * TelegramReceived for each complete, checked telegram. Chunks are appended to a shared buffer
 * under a lock. The length field in bytes 1 and 2 decides when a telegram is complete, and surplus
 * bytes stay buffered. With CRC enabled, a telegram that fails its check, or a one-byte 0x21
 * payload carrying the last request's id, makes the protocol retransmit the last sent telegram
 * instead of raising the event. Transmit records that telegram, resets the retry count and clears
 * the buffer, so resends refer to the most recent request.
 */
using GARDEZO.Core.Transport.DDCP;
using System.IO;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.DDCP.Transport
{
    public class DDCPAsyncProtocol : IDDCPAsyncProtocol
    {
        private IMessageChannel _messageChannel;
        private readonly ILogger _logger;
        private readonly bool _useCrc;
        private readonly bool _isLittleEndian;
        /// <summary>
        /// Bytes received but not yet consumed as a telegram; null when nothing is pending.
        /// </summary>
        private byte[] _receivedBytes;

        private readonly object _receiveBufferLock = new object();

        private IDDCPTelegram _previousTelegram;

        private int _resends;
        /// <summary>
        /// Retransmissions allowed per Transmit call; Transmit resets the counter, so one request
        /// is sent at most six times in all.
        /// </summary>
        private int _maxResends = 5;

        public DDCPAsyncProtocol(IMessageChannel messageChannel, ILogger logger, bool useCrc = true, bool isLittleEndian = true)
        {
            _logger = logger;
            _useCrc = useCrc;
            _isLittleEndian = isLittleEndian;
            _messageChannel = messageChannel;
            _messageChannel.DataReceived += _messageChannel_DataReceived;
        }

        private void _messageChannel_DataReceived(IMessageChannel sender, byte[] message)
        {
            // Without a subscriber the chunk is dropped rather than buffered.
            if (TelegramReceived == null)
            {
                return;
            }

            IDDCPTelegram telegram;
            lock (_receiveBufferLock)
            {
                _receivedBytes = _receivedBytes == null ? message : CustomBitConverter.Combine(_receivedBytes, message);
                // Three bytes are enough to read the request id and the two-byte length field.
                if (_receivedBytes.Length < 3)
                {
                    return; // waiting for more data...
                }

                telegram = new DDCPTelegram(_receivedBytes, 0, 0, _isLittleEndian);
                // A length below the 6-byte minimum of header plus CRC cannot be a telegram, so
                // the whole buffer is discarded.
                if (telegram.Length < 6)
                {
                    _logger.ErrorWithFormat("DDCP telegram length error!");
                    _receivedBytes = null;
                    return;
                }

                // Example: length 10 with 7 bytes buffered waits; once 12 bytes are buffered, 10
                // form the telegram and 2 remain.
                if (telegram.Length > _receivedBytes.Length)
                {
                    return; // waiting for more data...
                }

                // Once a full telegram is taken, any bytes following it in the same chunk are kept
                // as the start of the next telegram.
                int remaining = _receivedBytes.Length - telegram.Length;
                if (remaining > 0)
                {
                    var rest = new byte[remaining];
                    System.Buffer.BlockCopy(_receivedBytes, telegram.Length, rest, 0, remaining);
                    _receivedBytes = rest;
                }
                else
                {
                    _receivedBytes = null;
                }
            }

            _logger.DebugWithFormat($"DDCP telegram with id {telegram.RequestId} received.");

            // Acknowledge and NotAcknowledge telegrams are passed on without the CRC check.
            if (_useCrc &&
                telegram.MessageType != (byte) MessageType.Acknowledge &&
                telegram.MessageType != (byte) MessageType.NotAcknowledge)
            {
                if (telegram.Crc != telegram.CalculateCrc())
                {
                    _logger.ErrorWithFormat("DDCP telegram CRC error!");
                    Resend();
                    return;
                }

                if (telegram.MessageData.Length == 1 && 
                    telegram.MessageData[0] == 0x21 && 
                    _previousTelegram != null &&
                    telegram.RequestId == _previousTelegram.RequestId)
                {
                    Resend();
                    return;
                }
            }

            TelegramReceived(this, telegram);
        }

        private void Resend()
        {
            // After five resends, or when nothing has been sent yet, the bad reply is dropped and
            // no event is raised.
            if (_previousTelegram != null && _resends < _maxResends)
            {
                _logger.DebugWithFormat($"DDCP telegram with id {_previousTelegram.RequestId} resent.");
                _messageChannel.Transmit(_previousTelegram.AsBinary);
                _resends++;
            }
        }

        public event TelegramReceived TelegramReceived;
        public void Transmit(IDDCPTelegram telegram)
        {
            _logger.DebugWithFormat($"DDCP telegram with id {telegram.RequestId} transmitted.");

            if (_useCrc)
            {
                telegram.Crc = telegram.CalculateCrc();
            }

            lock (_receiveBufferLock)
            {
                // Discards partial bytes from an earlier exchange so they are not combined with
                // the reply to this telegram.
                _receivedBytes = null;
            }

            _resends = 0;
            _previousTelegram = telegram;
            _messageChannel.Transmit(telegram.AsBinary);    
        }

        public void Dispose()
        {
            if (_messageChannel == null)
            {
                return;
            }

            _messageChannel.DataReceived -= _messageChannel_DataReceived;
            _messageChannel = null;
        }

        private void LogDataEvent(string message, byte[] data)
        {
            if (data == null)
            {
                return;
            }

            using (var writer = new StringWriter())
            {
                writer.Write("{0} [" + data.Length + "]: ", message);

                foreach (var dt in data)
                {
                    writer.Write(" " + dt.ToString("X2"));
                }

                _logger.Debug(writer.ToString());
            }
        }
    }
}
