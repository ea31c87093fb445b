/*
 * Adapts an IMessageChannel to ISLoadAsyncProtocol: frames received on the channel are raised
 * again through DataReceived with this object as sender, and Transmit passes frames straight
 * through. The channel is subscribed in the constructor; Dispose only unsubscribes and drops the
 * reference without disposing the channel, and a second Dispose returns at the null check.
 */
using System.IO;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.SLoad;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.SLoad.Transport
{
    public class SLoadAsyncProtocol : ISLoadAsyncProtocol
    {
        private IMessageChannel _messageChannel;
        private readonly ILogger _logger;

        public event GARDEZO.Core.Transport.SLoad.DataReceived DataReceived;
        public SLoadAsyncProtocol(IMessageChannel messageChannel, ILogger logger)
        {
            _messageChannel = messageChannel;
            _logger = logger;
            _messageChannel.DataReceived += _messageChannel_DataReceived;
        }


        private void _messageChannel_DataReceived(IMessageChannel sender, byte[] message)
        {
            DataReceived?.Invoke(this, message);
        }

        public void Transmit(byte[] message)
        {
            _messageChannel.Transmit(message);
        }

        public void Dispose()
        {
            if (_messageChannel == null) return;
            _messageChannel.DataReceived -= _messageChannel_DataReceived;
            _messageChannel = null;
        }

        private void LogDataEvent(string message, byte[] data)
        {
            if (data == null)
                return;

            using (var w = new StringWriter())
            {
                // The doubled braces leave a literal {0} in the interpolated text, which Write
                // then fills with message, so a label "Rx" and bytes 01 02 03 give "Rx [3]:  01 02
                // 03".
                w.Write($"{{0}} [{data.Length}]: ", message);
                foreach (var b in data)
                {
                    w.Write(" " + b.ToString("X2"));
                }

                _logger.Debug(w.ToString());
            }
        }
    }
}
