/*
 * Transmits messages and raises DataReceived with the sender and the bytes. It implements
 * IDisposable.
 */
using System;

namespace GARDEZO.Core.Transport.SLoad
{
    public interface ISLoadAsyncProtocol : IDisposable
    {
        event DataReceived DataReceived;
        void Transmit(byte[] message);
    }

    public delegate void DataReceived(ISLoadAsyncProtocol sender, byte[] message);
}
