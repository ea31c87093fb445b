/*
 * Maps a 16-byte block: two selector bytes at offsets 0 and 1, a 16-bit Td2 at 2, unsigned 32-bit
 * T1 and Deadband at 4 and 8, and a 4-byte float RevolutionLimit at 12–15. Values are read and
 * written directly in the buffer, in the byte order IsLittleEndian picks.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sdi : DataPointerBase, ISDI {
        internal const int Size = 16;
        public Sdi(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Non-zero defaults are Td2 20, T1 10000 and RevolutionLimit 0.2f. The two selectors
            // and Deadband are zeroed.
            if (initDefaults) {
                InputPlusSelect = 0;
                InputMinusSelect = 0;
                Td2 = 20;
                T1 = 10000;
                Deadband = 0;
                RevolutionLimit = 0.2f;
            }
        }

        internal int OffsetForTest => Offset;

        public byte InputPlusSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }

        public byte InputMinusSelect {
            get => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian);
        }
        /// <summary>
        /// Only 16 bits wide, so values above 65535 cannot be stored.
        /// </summary>
        public ushort Td2 {
            get => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian);
        }
        public uint T1 {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }
        public uint Deadband {
            get => CustomBitConverter.ToUInt32(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
        /// <summary>
        /// Stored as a 4-byte single-precision float, so 0.2f is kept only to float precision.
        /// </summary>
        public float RevolutionLimit {
            get => CustomBitConverter.ToSingle(ar, Offset + 12, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian);
        }
    }
}
