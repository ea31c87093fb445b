/*
 * Wraps an IDataLink so its traffic can be switched off through Reserved: while it is true, frames
 * in both directions are logged and then dropped, not queued. Otherwise received frames are raised
 * again with this object as sender, and transmitted frames pass to the wrapped link. Connect,
 * State and Dispose go straight to the wrapped link, so disposing this wrapper disposes that link
 * too.
 */
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Communication.SLoad.Utils
{
    public class SharedDataLink : IDataLink, IMessageChannelReserver
    {
        private readonly IDataLink _datalink;
        private readonly ILogger _logger;

        public SharedDataLink(IDataLink dataLink, ILogger logger)
        {
            _datalink = dataLink;
            _logger = logger;
            _datalink.DataReceived += _dataLink_DataReceived;
        }

        private void _dataLink_DataReceived(IMessageChannel sender, byte[] message)
        {
            _logger.LogDataEvent("SharedDataLink Received", message);
            if (Reserved)
            {
                _logger.Debug("SharedDataLink Data link reserved, receive blocked.");
                return;
            }

            DataReceived?.Invoke(this, message);
        }

        public void Transmit(byte[] message)
        {
            _logger.LogDataEvent("SharedDataLink Transmit", message);
            if (Reserved)
            {
                _logger.Debug("SharedDataLink Data link reserved, transmit blocked.");
                return;
            }

            _datalink.Transmit(message);
        }

        /// <summary>
        /// Both names prefix the wrapped link's Name; ShortName is also built from Name, not from
        /// the wrapped link's ShortName.
        /// </summary>
        public string Name => "shared_" + _datalink.Name;

        public event DataReceived DataReceived;

        public string ShortName => "s_" + _datalink.Name;

        /// <summary>
        /// A plain settable flag that nothing in this class clears, so whoever sets it must reset
        /// it to let traffic through again.
        /// </summary>
        public bool Reserved { get; set; }

        public void Dispose()
        {
            _datalink.Dispose();
        }

        public void Connect()
        {
            _datalink.Connect();
        }

        public DataLinkState State => _datalink.State;
    }
}
