/*
 * Opens a DDCP connection by connecting the data link and polling until it reports Connected,
 * throwing if it does not get there within the timeout. Protocol state and device type are fixed
 * values, so they do not reflect the live link. The protocol version comes from the separate
 * protocol-info object. Disposal releases the protocol first and then lets the base dispose the
 * data link.
 */
using System;
using System.IO;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class DdcpConnection : DeviceConnectionBase
    {
        private readonly IDDCPAsyncProtocol _protocol;
        private readonly IDdcpProtocolInfo _protocolInfo;
        private readonly ICurrentTask _currentTask;

        public DdcpConnection(IDataLink dataLink, IDDCPAsyncProtocol protocol, IDdcpProtocolInfo protocolInfo, ICurrentTask currentTask, int connectingTimeout, ILogger logger, IBusDeviceSelector busDeviceSelector)
            : base(dataLink, connectingTimeout, logger, busDeviceSelector)
        {
            _protocol = protocol;
            _protocolInfo = protocolInfo;
            _currentTask = currentTask;
        }

        protected override string ConnectionName
        {
            get
            {
                return "DDCP";
            }
        }

        /// <summary>
        /// The timeout arrives already normalised by DeviceConnectionBase.ReConnect, so a
        /// non-positive caller value has been replaced by the configured connecting timeout.
        /// </summary>
        protected override void DoReConnect(int timeout)
        {
            Logger.DebugWithFormat("Trying to connect {0}.", Identifier);
          
            DataLink.Connect();
            // The link is polled in 10 ms steps and the state is checked before each wait. With
            // timeout 35, i runs 35, 25, 15, 5, which gives at most four delays, about 40 ms. With
            // a timeout of 0 or less there is no wait at all, only the final check.
            for (int i = timeout; DataLink.State != DataLinkState.Connected && i>0; i -= 10)
            {
                _currentTask.Delay(10);
            }

            // This is reached either when the link connects or when the budget runs out, so the
            // state is checked again to tell the two apart.
            if (DataLink.State != DataLinkState.Connected)
            {
                throw new IOException(string.Format("Could not initialize connection {0}!", Identifier));
            }
        }

        /// <summary>
        /// The value is constant whatever the data link's state, so callers should use
        /// DataLinkState to see whether the link is up.
        /// </summary>
        public override ProtocolState ProtocolState
        {
            get
            {
                return ProtocolState.Connected;
            }
        }

        public override Version ProtocolVersion
        {
            get
            {
                return _protocolInfo.ProtocolVersion;
            }
        }

        public override DeviceType DeviceType
        {
            get
            {
                return DeviceType.VLT;
            }
        }

        /// <summary>
        /// The protocol is released before base.Dispose disposes the data link underneath it.
        /// </summary>
        public override void Dispose()
        {
            _protocol.Dispose();

            base.Dispose();
        }
    }
}
