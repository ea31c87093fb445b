/*
 * Abstract base for every device connection kind, holding the data link, the default connecting
 * timeout, the logger and an optional bus device selector. ReConnect is the public entry point: it
 * picks the effective timeout and hands off to the subclass's DoReConnect. Subclasses supply the
 * device type, protocol state, protocol version and a connection name, and that name feeds the
 * default Identifier. Members tolerate a missing data link or selector by returning fallback
 * values.
 */
using System;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.IoC.DeviceConnector.Connection
{
    public abstract class DeviceConnectionBase : IDeviceConnection
    {
        private readonly int _connectingTimeout;
        private readonly IDataLink _dataLink;
        protected readonly ILogger Logger;
        private readonly IBusDeviceSelector _busDeviceSelector;

        #region Public members

        public abstract DeviceType DeviceType { get; }
        protected abstract string ConnectionName { get; }

        #endregion

        #region Public methods

        /// <summary>
        /// A timeout of 0 or less, including the default, means the configured connecting timeout.
        /// For example, ReConnect() with a configured 5000 passes 5000 to DoReConnect, while
        /// ReConnect(200) passes 200.
        /// </summary>
        public void ReConnect(int timeout = 0)
        {
            if (timeout <= 0)
            {
                timeout = _connectingTimeout;
            }

            DoReConnect(timeout);
        }

        protected abstract void DoReConnect(int timeout);
        #region State

        public abstract ProtocolState ProtocolState { get; }
        public abstract Version ProtocolVersion { get; }

        #endregion

        /// <summary>
        /// This produces text such as "FC(COM3)", the connection name followed by the data link
        /// name. It needs a non-null DataLink, so subclasses without one override it.
        /// </summary>
        public virtual string Identifier
        {
            get
            {
                return String.Format("{0}({1})", ConnectionName, DataLink.Name);
            }
        }

        public IDataLink DataLink
        {
            get
            {
                return _dataLink;
            }
        }

        /// <summary>
        /// With no data link this reports Connected rather than Disconnected, so link-less
        /// connections never look down here.
        /// </summary>
        public DataLinkState DataLinkState
        {
            get
            {
                return DataLink != null ? DataLink.State : DataLinkState.Connected;
            }
        }

        /// <summary>
        /// Only the data link is released here; subclasses dispose their own protocol objects and
        /// then call this.
        /// </summary>
        public virtual void Dispose()
        {
            if (DataLink != null)
            {
                DataLink.Dispose();
            }
        }

        /// <summary>
        /// Without a selector the getter returns 0 and the setter silently discards the value.
        /// </summary>
        public int DeviceId
        {
            get
            {
                return _busDeviceSelector != null ? _busDeviceSelector.DeviceId : 0;
            }

            set
            {
                if (_busDeviceSelector != null)
                {
                    _busDeviceSelector.DeviceId = value;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The selector defaults to null, which makes DeviceId fall back to 0.
        /// </summary>
        protected DeviceConnectionBase(IDataLink dataLink, int connectingTimeout, ILogger logger, IBusDeviceSelector busDeviceSelector = null)
        {
            _dataLink = dataLink;
            _connectingTimeout = connectingTimeout;
            Logger = logger;
            _busDeviceSelector = busDeviceSelector;
        }

        #endregion
    }
}
