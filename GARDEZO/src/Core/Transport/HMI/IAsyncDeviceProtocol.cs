/*
 * Asynchronous device link. After Connect, requests are sent without waiting, and incoming
 * messages arrive through the DataReceived event instead of as return values. State reports the
 * protocol state, and the object must be disposed.
 */
using System;
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Core.Transport.HMI;

public interface IAsyncDeviceProtocol : IDisposable
{
    void Connect();

    event ProtocolDataReceived DataReceived;

    ProtocolState State { get; }

    void SendRead(IDeviceProtocolMessage outMessage);

    void SendWriteWithResponse(IDeviceProtocolMessage outMessage);

    void SendWrite(IDeviceProtocolMessage outMessage);
}
