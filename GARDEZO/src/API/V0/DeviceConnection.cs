/*
 * Forwards the state, identity and reconnect call of a drive's connection to the wrapped
 * IDeviceConnection without storing anything.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Common.Communication;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Communication.Media;
using System;

namespace GARDEZO.API.V0
{
    /// <summary>
    /// V0 mapping for the <see cref="IDeviceConnection"/>.
    /// </summary>
    /// <seealso cref="GARDEZO.API.Common.Mapping.MappableBase{GARDEZO.Core.Communication.Media.IDeviceConnection}" />
    public class DeviceConnection : MappableBase<IDeviceConnection>
    {
        public DeviceConnection(IDeviceConnection original) : base(original) { }

        /// <summary>
        /// Called without an argument, ReConnect passes a timeout of 0.
        /// </summary>
        public void ReConnect(int timeout = 0) => OriginalObject.ReConnect(timeout);
        public DataLinkState DataLinkState => OriginalObject.DataLinkState;
        public ProtocolState ProtocolState => OriginalObject.ProtocolState;
        public string Identifier => OriginalObject.Identifier;
        public DeviceType DeviceType => OriginalObject.DeviceType;
        public Version ProtocolVersion => OriginalObject.ProtocolVersion;
        /// <summary>
        /// DeviceId is the only writable member here; both get and set go straight to the wrapped
        /// connection.
        /// </summary>
        public int DeviceId { get => OriginalObject.DeviceId; set => OriginalObject.DeviceId = value; }
    }
}
