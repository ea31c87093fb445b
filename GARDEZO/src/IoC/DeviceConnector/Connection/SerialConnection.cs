/*
 * Bare serial connection with no protocol on top and no device identification. Reconnecting only
 * asks the data link to connect, without waiting or verifying. Protocol state mirrors the link
 * state, the device type is always Unknown, and reading the protocol version throws.
 */
using System;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class SerialConnection : DeviceConnectionBase
    {
        public SerialConnection(IDataLink dataLink, int connectingTimeout, ILogger logger)
            : base(dataLink, connectingTimeout, logger)
        {
        }

        #region Public members

        public override DeviceType DeviceType
        {
            get
            {
                return DeviceType.Unknown;
            }
        }

        protected override string ConnectionName
        {
            get
            {
                return "Serial";
            }
        }

        #endregion

        /// <summary>
        /// The timeout is ignored and no IOException is raised, so callers must check ProtocolState
        /// or DataLinkState afterwards to see whether the link came up.
        /// </summary>
        protected override void DoReConnect(int timeout)
        {
            DataLink.Connect();
        }

        #region State

        /// <summary>
        /// This is derived directly from the link, because there is no separate protocol layer.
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

        #endregion
    }
}
