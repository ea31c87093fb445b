/*
 * Blocking device link. SendRead and SendWriteWithResponse return the reply through an out
 * parameter and take a timeout that defaults to 0, while SendWrite expects no reply.
 */
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Core.Transport.HMI;

public interface ISyncDeviceProtocol
{
    void Connect();

    ProtocolState State { get; }

    void SendRead(IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, int timeout = 0);

    void SendWriteWithResponse(IDeviceProtocolMessage outMessage, out IDeviceProtocolMessage inMessage, int timeout = 0);

    void SendWrite(IDeviceProtocolMessage outMessage);
}
