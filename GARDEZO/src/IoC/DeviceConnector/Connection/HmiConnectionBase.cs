/*
 * Base for HMI protocol connections, which work either through an asynchronous protocol or through
 * a synchronous protocol supplied directly. On every connect, a supplied async protocol is wrapped
 * in a new synchronous protocol with the message timeout, which replaces the previous wrapper. The
 * code then polls until the protocol reports Connected. ConnectAndIdentify follows that with
 * device identification over the synchronous protocol and stores the device type. A reconnect that
 * finds a different type than the stored known type fails.
 */
using System;
using System.IO;
using GARDEZO.Communication.HMIProtocol;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Device.Base.Transport;
using GARDEZO.Core.Common.Logger;
using GARDEZO.IoC.DeviceConnector.Identification;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public class HmiConnectionBase : DeviceConnectionBase
    {
        #region Private members

        private readonly int _messageTimeoutInMs;
        /// <summary>
        /// When this is non-null it takes priority: Connect rebuilds SyncDeviceProtocol from it,
        /// and ProtocolState reads its state.
        /// </summary>
        internal readonly IAsyncDeviceProtocol AsyncDeviceProtocol;
        /// <summary>
        /// This is not readonly because Connect replaces it with a fresh wrapper whenever an async
        /// protocol exists.
        /// </summary>
        internal ISyncDeviceProtocol SyncDeviceProtocol;
        protected readonly ICurrentTask CurrentTask;
        /// <summary>
        /// This is set only by ConnectAndIdentify, so before the first successful identification it
        /// holds the enum's default value.
        /// </summary>
        private DeviceType _deviceType;

        #endregion

        #region Constructor

        public HmiConnectionBase(IDataLink dataLink, IAsyncDeviceProtocol asyncDeviceProtocol, ISyncDeviceProtocol syncDeviceProtocol, ICurrentTask currentTask, int connectingTimeout, int messageTimeoutMs, ILogger logger)
            : base(dataLink, connectingTimeout, logger)
        {
            AsyncDeviceProtocol = asyncDeviceProtocol;
            SyncDeviceProtocol = syncDeviceProtocol;
            CurrentTask = currentTask;

            _messageTimeoutInMs = messageTimeoutMs;
        }

        #endregion

        /// <summary>
        /// The data link is connected first because the protocol runs over it and Connect cannot
        /// succeed without it.
        /// </summary>
        protected override void DoReConnect(int timeout)
        {
            Logger.DebugWithFormat("Trying to connect {0}.", Identifier);

            DataLink.Connect();
            ConnectAndIdentify(timeout);
        }

        #region State

        public override ProtocolState ProtocolState
        {
            get
            {
                // This reads the async protocol's state when one exists. Otherwise it reads the
                // directly supplied synchronous protocol, which must then be non-null.
                return AsyncDeviceProtocol != null ? AsyncDeviceProtocol.State : SyncDeviceProtocol.State;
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

        /// <summary>
        /// This depends on DeviceType, so it is meaningful only after ConnectAndIdentify has stored
        /// a type.
        /// </summary>
        protected bool IsNxDevice
        {
            get
            {
                return DeviceType == DeviceType.NXL || DeviceType == DeviceType.NXP || DeviceType == DeviceType.NXS;
            }
        }

        /// <summary>
        /// Callers can call this repeatedly, as SerialHmiConnection does after a baud rate change.
        /// Each call builds a new synchronous wrapper around the same async protocol.
        /// </summary>
        protected void Connect(int timeout)
        {
            if (AsyncDeviceProtocol != null)
            {
                SyncDeviceProtocol = new SyncDeviceProtocol(AsyncDeviceProtocol, _messageTimeoutInMs);
            }
            SyncDeviceProtocol.Connect();
            // This uses the same 10 ms polling as the data-link connections; timeout 25 allows
            // waits at 25, 15 and 5, so three delays.
            for (int i = timeout; SyncDeviceProtocol.State != ProtocolState.Connected && i > 0; i -= 10)
            {
                CurrentTask.Delay(10);
            }
            
            if (SyncDeviceProtocol.State != ProtocolState.Connected)
            {
                throw new IOException(string.Format("Could not initialize connection {0}!", Identifier));
            }
        }

        protected void ConnectAndIdentify(int timeout)
        {
            Connect(timeout);

            Logger.InfoWithFormat("Identifying device.");
            // Identification runs over the synchronous protocol that Connect has just established,
            // so the order of these two calls matters.
            var deviceType = DeviceIdentifier.Identify(new InitObject(SyncDeviceProtocol, Logger, false));
            
            Logger.InfoWithFormat("Device type {0} found.", deviceType);

            // When the stored type is Unknown, any identified type is accepted. Once a known type
            // is stored, a reconnect that identifies something else throws and leaves the stored
            // type unchanged.
            if (DeviceType != DeviceType.Unknown && deviceType != DeviceType)
            {
                throw new IOException(String.Format("Could not initialise connection {0}, bacause device type have changed!", Identifier));
            }
            _deviceType = deviceType;
        }

        #region Public members

        public override DeviceType DeviceType
        {
            get
            {
                return _deviceType;
            }
        }

        /// <summary>
        /// Only the async protocol is disposed here; a directly supplied synchronous protocol is
        /// left to its owner or to subclasses.
        /// </summary>
        public override void Dispose()
        {
            if (AsyncDeviceProtocol != null)
            {
                AsyncDeviceProtocol.Dispose();
            }

            base.Dispose();
        }

        protected override string ConnectionName
        {
            get
            {
                return "Hmi";
            }
        }

        #endregion
    }
}
