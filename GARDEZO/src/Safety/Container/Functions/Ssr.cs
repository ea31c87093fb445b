/*
 * Maps a 20-byte block: InputSelect and RampSelect bytes at 0 and 1, unmapped bytes 2–3, a 32-bit
 * T1 at 4, 16-bit Td1 and Td2 at 8 and 10, and unsigned 32-bit MaxLimit and MinLimit at 12 and 16.
 * Values are read and written in place, in the byte order IsLittleEndian sets.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Ssr : DataPointerBase, ISSR {
        internal const int Size = 20;
        public Ssr(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Defaults are T1 10000 and Td1 1000. Every field except Td2 is otherwise zeroed.
            if (initDefaults) {
                InputSelect = 0;
                RampSelect = 0;
                T1 = 10000;
                Td1 = 1000;
                // Takes the constant Size, so the default is 20; changing Size would also change
                // this default.
                Td2 = Size;
                MaxLimit = 0;
                MinLimit = 0;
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
        public uint T1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }
        public ushort Td1 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
        public ushort Td2 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian);
        }
        public uint MaxLimit {
            get => CustomBitConverter.ToUInt32(ar, Offset + 12, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian);
        }
        /// <summary>
        /// Occupies bytes 16–19, the last four of the block.
        /// </summary>
        public uint MinLimit {
            get => CustomBitConverter.ToUInt32(ar, Offset + 16, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 16, value, IsLittleEndian);
        }
    }
}
