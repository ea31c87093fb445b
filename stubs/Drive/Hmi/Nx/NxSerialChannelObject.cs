// Stand-in for the serial channel object of an NX drive (a device we lack): takes baud rate changes.
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXBase.Transport;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Serial channel object (Objects.FWWrite): WRITE [0x0D, baud rate code] with no reply; the
    /// in-memory line has no speed, so the code is only kept.
    /// </summary>
    public class NxSerialChannelObject : IHmiObject
    {
        public byte Number => Objects.FWWrite;

        public byte BaudRate { get; private set; }

        public byte[] Handle(MessageType type, byte[] data)
        {
            if (data.Length >= 2 && data[0] == 0x0D)
            {
                BaudRate = data[1];
            }
            return null;
        }
    }
}
