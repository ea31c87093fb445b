/*
 * Opens an FC connection by connecting the data link and polling its state every 10 ms until it is
 * Connected or the timeout budget is used up, then throwing IOException if the link is still not
 * connected. Protocol state is always reported as Connected and the device type as VLT. Asking for
 * the protocol version throws. No bus device selector is passed to the base, so DeviceId always
 * reads 0 and ignores writes.
 */
using System;
using System.IO;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Threading.Tasks;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class FcConnection : DeviceConnectionBase
    {
        private readonly IFcProtocol _protocol;
        private readonly ICurrentTask _currentTask;

        public FcConnection(IDataLink dataLink, IFcProtocol protocol, ICurrentTask currentTask, int connectingTimeout, ILogger logger)
            : base(dataLink, connectingTimeout, logger)
        {
            _protocol = protocol;
            _currentTask = currentTask;
        }

        protected override string ConnectionName
        {
            get
            {
                return "FC";
            }
        }

        /// <summary>
        /// The loop makes at most ceil(timeout/10) waits of 10 ms each; for example, timeout 100
        /// gives up to ten waits.
        /// </summary>
        protected override void DoReConnect(int timeout)
        {
            Logger.DebugWithFormat("Trying to connect {0}.", Identifier);

            DataLink.Connect();
            for (int i = timeout; DataLink.State != DataLinkState.Connected && i > 0; i -= 10)
            {
                _currentTask.Delay(10);
            }

            // This check is repeated after the loop because the loop also ends when the budget
            // runs out, not only on success.
            if (DataLink.State != DataLinkState.Connected)
            {
                throw new IOException(string.Format("Could not initialize connection {0}!", Identifier));
            }
        }

        public override ProtocolState ProtocolState
        {
            get
            {
                return ProtocolState.Connected;
            }
        }

        /// <summary>
        /// Callers must not read this property for FC connections, because it always throws.
        /// </summary>
        public override Version ProtocolVersion
        {
            get
            {
                throw new NotSupportedException();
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
        /// The protocol is disposed before the base disposes the data link it runs on.
        /// </summary>
        public override void Dispose()
        {
            _protocol.Dispose();

            base.Dispose();
        }
    }
}
