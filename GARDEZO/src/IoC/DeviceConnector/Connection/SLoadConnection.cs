/*
 * Connection for a fixed NXP device over a plain data link. Reconnecting connects the link and
 * polls every 10 ms until it reports Connected, throwing IOException once the timeout budget is
 * spent. Protocol state simply mirrors the data link state. An optional bus device selector lets
 * DeviceId be read and written. The protocol version is not supported and throws.
 */
using System;
using System.IO;
using System.IO.Ports;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Common.Logger;


namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class SLoadConnection : DeviceConnectionBase
    {
        private readonly ICurrentTask _currentTask;

        /// <summary>
        /// The selector is optional; without one, DeviceId reads 0 and writes are ignored.
        /// </summary>
        public SLoadConnection(IDataLink dataLink, ICurrentTask currentTask, int connectingTimeout, ILogger logger, IBusDeviceSelector busDeviceSelector=null)
            : base(dataLink, connectingTimeout, logger,busDeviceSelector)
        {
            _currentTask = currentTask;
        }

        /// <summary>
        /// The type is fixed and no identification step is run.
        /// </summary>
        public override DeviceType DeviceType
        {
            get
            {
                return DeviceType.NXP;
            }
        }

        protected override string ConnectionName
        {
            get
            {
                return "SLoad";
            }
        }

        protected override void DoReConnect(int timeout)
        {
            Logger.DebugWithFormat("Trying to connect {0}.", Identifier);

            DataLink.Connect();
            // Timeout 50 allows up to five 10 ms waits before the final check.
            for (int i = timeout; DataLink.State != DataLinkState.Connected && i > 0; i -= 10)
            {
                _currentTask.Delay(10);
            }

            if (DataLink.State != DataLinkState.Connected)
            {
                throw new IOException(string.Format("Could not initialize connection {0}!", Identifier));
            }
        }

        /// <summary>
        /// Unlike the DDCP and FC connections, this follows the live link, so it turns Disconnected
        /// as soon as the link drops.
        /// </summary>
        public override ProtocolState ProtocolState
        {
            get
            {
                return DataLink.State == DataLinkState.Connected ? ProtocolState.Connected : ProtocolState.Disconnected;
            }
        }

        public override Version ProtocolVersion
        {
            get
            {
                throw new NotSupportedException();
            }
        }
    }
}
