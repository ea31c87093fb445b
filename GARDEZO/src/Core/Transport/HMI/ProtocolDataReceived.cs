namespace GARDEZO.Core.Transport.HMI;

/// <summary>
/// Event delegate called when a new message is received
/// </summary>
public delegate void ProtocolDataReceived(IAsyncDeviceProtocol sender, IDeviceProtocolMessage inMessage);
