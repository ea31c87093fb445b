/*
 * Represents one CAN node on one adapter as a synchronous device. Each operation passes the
 * adapter, the node id from CanSettings and a timeout to the adapter provider, which owns the
 * shared bus. Connect must run before sending or reading State, since the provider rejects
 * unregistered nodes, and Dispose unregisters the node. Outgoing and incoming payloads are logged
 * at debug level as hex.
 */
using System.IO;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Transport.HMI;
namespace GARDEZO.Communication.MonitorBus
{
    public class CanDevice : ISyncDeviceProtocol
    {
        private readonly ILogger _logger;
        private readonly ICanAdapter _port;
        private readonly CanSettings _settings;
        private readonly ICanAdapterProvider _adapterInterface;
        
        #region Interface

        /// <summary>
        /// A null provider is replaced by a new CanAdapterProviderWrapper, which still goes through
        /// the process-wide static registry.
        /// </summary>
        public CanDevice(ICanAdapter devicePort, CanSettings settings, uint timeOut, ILogger logger, ICanAdapterProvider adapterInterface = null)
        {
            if (adapterInterface == null)
            {
                adapterInterface = new CanAdapterProviderWrapper();
            }
            _adapterInterface = adapterInterface;
            TimeOut = timeOut;
            _logger = logger;
            _port = devicePort;
            _settings = settings;
        }

        private uint TimeOut { get; set; }

        public void Connect()
        {
            // Registration comes first because ChangeBaudRate looks the node up. The second call
            // applies the rate when this node is alone on its handle, and only checks that it
            // matches when other nodes share the handle.
            _adapterInterface.AddInstance(_port, _settings.DeviceId, _settings.BaudRate, _logger);
            _adapterInterface.ChangeBaudRate(_port, _settings.DeviceId, _settings.BaudRate, _logger);
        }

        public ProtocolState State
        {
            get
            {
                return _adapterInterface.GetState(_port, _settings.DeviceId, _logger);
            }
        }

        public void SendRead(IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, int timeout = 0)
        {
            LogDataEvent("Sent", outMessage.Data);
            // A timeout of 0 means the constructor's value; the int is then cast to uint, so a
            // negative value becomes a very large one.
            if (timeout == 0)
            {
                timeout = (int)TimeOut;
            }
            _adapterInterface.SendRead(_port, _settings.DeviceId, (uint) timeout, outMessage, out inMessage, _logger);
            LogDataEvent("Received", inMessage != null ? inMessage.Data : null);
        }

        public void SendWriteWithResponse(IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, int timeout = 0)
        {
            LogDataEvent("Sent", outMessage.Data);
            if (timeout == 0)
            {
                timeout = (int) TimeOut;
            }
            _adapterInterface.SendWriteWithResponse(_port, _settings.DeviceId, (uint) timeout, outMessage, out inMessage, _logger);
            LogDataEvent("Received", inMessage != null ? inMessage.Data : null);
        }

        public void SendWrite(IDeviceProtocolMessage outMessage)
        {
            LogDataEvent("Sent", outMessage.Data);
            _adapterInterface.SendWrite(_port, _settings.DeviceId, TimeOut, outMessage, _logger);
        }

        private void LogDataEvent(string message, byte[] data)
        {
            using (var swtr = new StringWriter())
            {
                swtr.Write(message);
                if (data != null)
                {
                    swtr.Write(" [" + data.Length + "]: ");
                    foreach (var b in data)
                    {
                        // Example: data {0x01, 0xFF} logs Sent [2]:  01 FF, with two spaces after
                        // the colon; null data logs only the label.
                        swtr.Write(" " + b.ToString("X2"));
                    }
                }
                _logger.Debug(swtr.ToString());
            }
        }

        public void Dispose()
        {
            _adapterInterface.DisposeInstance(_port, _settings.DeviceId);
        }

        public string Name
        {
            get { return _settings.Name; }
        }
        #endregion
    }
}
