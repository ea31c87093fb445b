/*
 * Reads and writes a condition-code record: a numeric condition at the start of the payload and an
 * error text after it.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.ConfiguratorClient.Model.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    public class ConditionCodePacket : TrailerPacket
    {
        public ConditionCodePacket(TrailerPacket trailer, ushort payloadLength) : base(TrailerPacketOpCode.ConditionCodePacket, trailer, payloadLength)
        {
        }

        public ConditionCodePacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public ushort ErrorCondition
        {
            get { return CustomBitConverter.ToByte(ar, PayloadOffset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, PayloadOffset, value, IsLittleEndian); }
        }

        public string Error
        {
            // The text starts two bytes into the payload and spans PayloadLength minus 3 bytes;
            // for example, a 20-byte payload gives 17 text bytes.
            get { return CustomBitConverter.ToString(ar, PayloadOffset + 2, PayloadLength - 3); }
            set { CustomBitConverter.SetBytes(ar, PayloadOffset + 2, value, PayloadLength - 3); }
        }
    }
}
