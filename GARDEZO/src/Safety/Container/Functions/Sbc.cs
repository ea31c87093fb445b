/*
 * Maps an 8-byte block with no gaps: bytes at offsets 0 and 1, an unsigned 16-bit Speed at 2–3 and
 * an unsigned 32-bit T1 at 4–7. Each access converts through CustomBitConverter in the byte order
 * IsLittleEndian selects.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sbc : DataPointerBase, ISBC {
        internal const int Size = 8;
        public Sbc(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Zeroes all four fields through the setters, overwriting the bytes already in the
            // block.
            if (initDefaults) {
                Order = 0;
                OutputSelect = 0;
                Speed = 0;
                T1 = 0;
            }
        }

        internal int OffsetForTest => Offset;

        public byte Order {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }

        public byte OutputSelect {
            get => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
        }

        public ushort Speed {
            get => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
        }

        public uint T1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }
    }
}
