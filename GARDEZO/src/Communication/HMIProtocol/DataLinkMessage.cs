/*
 * Holds a byte payload and a one-byte object, set only within the assembly.
 */
using GARDEZO.Core.Transport.HMI;

namespace GARDEZO.Communication.HMIProtocol
{
    public class DataLinkMessage : IDeviceProtocolMessage
    {
        public byte[] Data { get; internal set; }
        public byte Object { get; internal set; }
    }
}
