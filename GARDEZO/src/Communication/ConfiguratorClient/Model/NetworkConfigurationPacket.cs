/*
 * Gives typed access to a network configuration record holding an IP address, subnet mask and
 * gateway. Each takes four bytes, at payload offsets 0, 4 and 8, which together fill the 12 bytes
 * of FixedPayloadLength. ConfiguratorClient reads only IpAddress from received packets.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class NetworkConfigurationPacket : TrailerPacket
    {
        public const ushort FixedPayloadLength = 12;

        public NetworkConfigurationPacket(TrailerPacket trailer) : base(TrailerPacketOpCode.NetworkConfigurationPacket, trailer, 0)
        {
        }

        public NetworkConfigurationPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// The getter builds a new IpAddress from four single bytes on each call, so changing the
        /// returned object leaves the packet unchanged; assign the property to write.
        /// </summary>
        public IpAddress IpAddress
        {
            get 
            { 
                return new IpAddress
                {
                    Byte1 = CustomBitConverter.ToByte  (ar, PayloadOffset,     IsLittleEndian),
                    Byte2 = CustomBitConverter.ToByte  (ar, PayloadOffset + 1, IsLittleEndian),
                    Byte3 = CustomBitConverter.ToByte  (ar, PayloadOffset + 2, IsLittleEndian),
                    Byte4 = CustomBitConverter.ToByte  (ar, PayloadOffset + 3, IsLittleEndian)
                }; 
            }
            // Writes Byte1 to Byte4 to four consecutive payload positions starting at
            // PayloadOffset, the same positions the getter reads.
            set
            {
                CustomBitConverter.SetBytes(ar, PayloadOffset    , value.Byte1, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 1, value.Byte2, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 2, value.Byte3, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 3, value.Byte4, IsLittleEndian);
            }
        }

        /// <summary>
        /// Uses the same four-byte layout as IpAddress, shifted to payload bytes 4 to 7; a fresh
        /// object is returned on each read.
        /// </summary>
        public IpAddress SubnetMask
        {
            get
            {
                return new IpAddress
                {
                    Byte1 = CustomBitConverter.ToByte  (ar, PayloadOffset + 4, IsLittleEndian),
                    Byte2 = CustomBitConverter.ToByte  (ar, PayloadOffset + 5, IsLittleEndian),
                    Byte3 = CustomBitConverter.ToByte  (ar, PayloadOffset + 6, IsLittleEndian),
                    Byte4 = CustomBitConverter.ToByte  (ar, PayloadOffset + 7, IsLittleEndian)
                };
            }
            // Writes the mask to payload bytes 4 to 7 in Byte1-to-Byte4 order.
            set
            {
                CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value.Byte1, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 5, value.Byte2, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 6, value.Byte3, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 7, value.Byte4, IsLittleEndian);
            }
        }

        /// <summary>
        /// Reads payload bytes 8 to 11, the last four of the record, into a new IpAddress each
        /// time.
        /// </summary>
        public IpAddress Gateway
        {
            get
            {
                return new IpAddress
                {
                    Byte1 = CustomBitConverter.ToByte  (ar, PayloadOffset + 8,  IsLittleEndian),
                    Byte2 = CustomBitConverter.ToByte  (ar, PayloadOffset + 9,  IsLittleEndian),
                    Byte3 = CustomBitConverter.ToByte  (ar, PayloadOffset + 10, IsLittleEndian),
                    Byte4 = CustomBitConverter.ToByte  (ar, PayloadOffset + 11, IsLittleEndian)
                };
            }
            // Writes the gateway to payload bytes 8 to 11; for example, Byte3 lands at
            // PayloadOffset + 10.
            set
            {
                CustomBitConverter.SetBytes(ar, PayloadOffset + 8, value.Byte1, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 9, value.Byte2, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 10, value.Byte3, IsLittleEndian);
                CustomBitConverter.SetBytes(ar, PayloadOffset + 11, value.Byte4, IsLittleEndian);
            }
        }
    }
}
