/*
 * Gives named access to a parameter payload of PKE (2 bytes), IND (2), PWE (4) and two further
 * words, twelve bytes by default. Every property reads or writes the shared buffer at
 * PayloadOffset in the block's byte order. Overlapping views (PWE, PWEHigh and PWELow, and the
 * string accessors) therefore see each other's writes. Public members expose number, index and
 * value; subclasses use AK and the IND high byte for command and response codes.
 */
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.FC.Model
{
    public class ParameterBlock : Telegram
    {
        public ParameterBlock(int dataLength = 12) : base(dataLength)
        {
        }

        public ParameterBlock(byte[] data, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
        {
        }

        public ushort ParameterNumber
        {
            get => (ushort)(PKE & 0x0FFF);
            // Keeps the AK nibble and stores only the low 12 bits of the number, so 4100 is saved
            // as 4.
            set => PKE = (ushort)((PKE & 0xF000) + (value & 0x0FFF));
        }

        public byte ParameterIndex
        {
            get => (byte)(IND & 0x00FF);
            // The high byte is kept and the low byte cleared before adding, so a byte value can
            // never carry into the high byte.
            set => IND = (ushort)((IND & 0xFF00) + value);
        }

        public uint Value
        {
            get => PWE;
            set => PWE = value;
        }
        
        public string StringValue
        {
            // The text area starts where PWE does and runs for PayloadLength - 8 bytes; a
            // PayloadLength of 12 gives 4 bytes.
            get => CustomBitConverter.ToString(ar, PayloadOffset + 4, PayloadLength - 8);
            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value, PayloadLength - 8, false);
        }

        public byte[] StringValueInBytes
        {
            get => CustomBitConverter.ToByteArray(ar, PayloadOffset + 4, PayloadLength - 8);
            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value, 0, PayloadLength - 8);
        }

        // IND High
        protected byte INDHigh
        {
            get => (byte)((IND & 0xFF00) >> 8);
            set => IND = (ushort)((IND & 0x00FF) + (value << 8));
        }

        // PKE
        protected byte AK
        {
            get => (byte)((PKE & 0xF000) >> 12);
            // Sets only the top 4 bits of PKE, leaving the number intact. For example, AK 4 with
            // number 1234 (0x4D2) gives PKE 0x44D2.
            set => PKE = (ushort)((PKE & 0x0FFF) + (value << 12));
        }

        protected ushort PKE
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset, value, IsLittleEndian);
        }

        protected ushort IND
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset + 2, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 2, value, IsLittleEndian);
        }

        protected uint PWE
        {
            get => CustomBitConverter.ToUInt32(ar, PayloadOffset + 4, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value, IsLittleEndian);
        }

        protected ushort PWEHigh
        {
            // High and low mean the first and second byte pairs of PWE, at +4 and +6.
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset + 4, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 4, value, IsLittleEndian);
        }

        protected ushort PWELow
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset + 6, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 6, value, IsLittleEndian);
        }

        private ushort PD1
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset + 8, IsLittleEndian);

            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 8, value, IsLittleEndian);
        }

        private ushort PD2
        {
            get => CustomBitConverter.ToUInt16(ar, PayloadOffset + 10, IsLittleEndian);
            
            set => CustomBitConverter.SetBytes(ar, PayloadOffset + 10, value, IsLittleEndian);
        }

    }
}
