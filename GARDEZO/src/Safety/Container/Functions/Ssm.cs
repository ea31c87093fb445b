/*
 * Maps a 12-byte block with no gaps: InputSelect and OutputSelect bytes at 0 and 1, a 16-bit Td2
 * at 2–3, and unsigned 32-bit MaxLimit and MinLimit at 4 and 8. All are accessed in place through
 * CustomBitConverter in the byte order IsLittleEndian sets.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Ssm : DataPointerBase, ISSM {
        internal const int Size = 12;
        public Ssm(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            if (initDefaults) {
                InputSelect = 0;
                OutputSelect = 0;
                Td2 = 0;
                MaxLimit = 0;
                MinLimit = 0;
            }
        }

        internal int OffsetForTest => Offset;
        public byte InputSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }

        public byte OutputSelect {
            get => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
        }

        /// <summary>
        /// Sits at offset 2 here, not at 10 as in the other blocks that have a Td2.
        /// </summary>
        public ushort Td2 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
        }

        /// <summary>
        /// MaxLimit comes before MinLimit in the layout, and the two are stored independently.
        /// </summary>
        public uint MaxLimit {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }

        public uint MinLimit {
            get => CustomBitConverter.ToUInt32(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
    }
}
