/*
 * Builds and reads the scan-request payload: a four-byte IP address at payload offset 0 and a
 * two-byte port at offset 4, six bytes in all as FixedPayloadLength states. Scan fills it with the
 * sending interface's address and the client's port.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class NetworkResponseRequestPacket : TrailerPacket
    {
        public const ushort FixedPayloadLength = 6;

        public NetworkResponseRequestPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.NetworkResponseRequestPacket, trailer, 0)
        {
        }

        public NetworkResponseRequestPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// Each read assembles a new IpAddress from the first four payload bytes, so edits to the
        /// returned object are not written back.
        /// </summary>
        public IpAddress IpAddress
        {
            get
            {
                return new IpAddress
                {
                    Byte1 = CustomBitConverter.ToByte(ar, PayloadOffset, IsLittleEndian),
                    Byte2 = CustomBitConverter.ToByte(ar, PayloadOffset+1, IsLittleEndian),
                    Byte3 = CustomBitConverter.ToByte(ar, PayloadOffset+2, IsLittleEndian),
                    Byte4 = CustomBitConverter.ToByte(ar, PayloadOffset+3, IsLittleEndian)
                };
            }
            set
            {
                CustomBitConverter.SetBytes(ar, PayloadOffset,   value.Byte1, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset+1, value.Byte2, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset+2, value.Byte3, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset+3, value.Byte4, IsLittleEndian);
            }
        }

        public ushort Port
        {
            // Port is read and written as a 16-bit value at payload offset 4, with byte order
            // following IsLittleEndian.
            get { return CustomBitConverter.ToUInt16(ar, PayloadOffset + 4, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value, IsLittleEndian); }
        }
    }
}
