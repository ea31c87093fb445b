/*
 * Exposes only the protocol version as a Version.
 */
using System;

namespace GARDEZO.Core.Transport.DDCP {
    public interface IDdcpProtocolInfo {
        Version ProtocolVersion { get; }
    }
}
