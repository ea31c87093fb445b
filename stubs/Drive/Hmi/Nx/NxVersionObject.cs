// Stand-in for the version object of an NX drive (a device we lack): object versions.
using System.Collections.Generic;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Version object (0x28): READ 00 01 object → status word 0 and the object's version byte.
    /// </summary>
    public class NxVersionObject : IHmiObject
    {
        public byte Number => (byte)TransportObject.NX_VERSION_OBJECT;

        /// <summary>
        /// Versions by object number; unlisted objects report 1.
        /// </summary>
        public Dictionary<byte, byte> Versions { get; } = new Dictionary<byte, byte>();

        public byte[] Handle(MessageType type, byte[] data)
        {
            if (data.Length < 3 || data[0] != 0 || data[1] != 1)
            {
                return new byte[] { 0xFF, 0xFF, 0 };
            }
            return new byte[] { 0, 0, Versions.TryGetValue(data[2], out var version) ? version : (byte)1 };
        }
    }
}
