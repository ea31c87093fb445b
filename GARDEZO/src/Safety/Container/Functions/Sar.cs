/*
 * Reads and writes a 12-byte parameter block in place: a one-byte input selector at offset 0,
 * unmapped bytes 1–3, and two unsigned 32-bit values at 4 and 8, in the byte order set by
 * IsLittleEndian.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sar : DataPointerBase, ISAR {
        internal const int Size = 12;
        public Sar(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // Writes zeros through the setters, overwriting whatever ar held at those positions.
            if (initDefaults) {
                InputSelect = 0;
                Acceleration = 0;
                Deceleration = 0;
            }
        }

        internal int OffsetForTest => Offset;

        public byte InputSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }

        public uint Acceleration {
            get => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }

        public uint Deceleration {
            get => CustomBitConverter.ToUInt32(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
    }
}
