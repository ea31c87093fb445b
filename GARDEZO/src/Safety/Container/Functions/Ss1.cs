/*
 * Maps a 12-byte block: InputSelect, RampSelect and Monitoring bytes at 0–2, unmapped byte 3, an
 * unsigned 32-bit T1 at 4, and 16-bit Td1 and Td2 at 8 and 10. Reads and writes go straight to the
 * buffer, in the byte order IsLittleEndian sets.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Ss1 : DataPointerBase, ISS1 {
        internal const int Size = 12;
        public Ss1(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Defaults are RampSelect 5, T1 300 and Td1 20. InputSelect, Monitoring and Td2 are
            // zeroed.
            if (initDefaults) {
                InputSelect = 0;
                RampSelect = 5;
                Monitoring = 0;
                T1 = 300;
                Td1 = 20;
                Td2 = 0;
            }
        }

        internal int OffsetForTest => Offset;
        public byte InputSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }
        public byte RampSelect {
            get => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
        }
        public byte Monitoring {
            get => CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
        }
        public uint T1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }
        public ushort Td1 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
        /// <summary>
        /// Occupies bytes 10–11, the last two of the 12-byte block.
        /// </summary>
        public ushort Td2 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian);
        }
    }
}
