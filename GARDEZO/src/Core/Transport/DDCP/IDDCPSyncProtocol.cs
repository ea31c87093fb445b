/*
 * SendAndReceive returns a telegram, and its timeout defaults to 0. GetDdcpVersion returns a
 * Version.
 */
using System;

namespace GARDEZO.Core.Transport.DDCP {
    public interface IDDCPSyncProtocol {
        IDDCPTelegram SendAndReceive(IDDCPTelegram telegram, int timeout = 0);
        Version GetDdcpVersion();
    }
}
