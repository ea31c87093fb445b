using System;

namespace WLCP.Core.Connection
{
    /// <summary>
    /// Message channel to the drive.
    /// </summary>
    public interface IMessageChannel : IDisposable
    {
        event DataReceived DataReceived;

        void Connect(string ip, int port, int timeout);

        void Transmit(byte[] message);
    }
}
