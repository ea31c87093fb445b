/*
 * Maps a 12-byte block: a selector byte at offset 0, unmapped bytes 1–3, and two signed 32-bit
 * limits at 4 and 8. They are read and written in place with the byte order from IsLittleEndian.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sms : DataPointerBase, ISMS {
        internal const int Size = 12;
        public Sms(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            if (initDefaults) {
                InputSelect = 0;
                LimitPlus = 0;
                LimitMinus = 0;
            }
        }

        internal int OffsetForTest => Offset;
        public byte InputSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }

        /// <summary>
        /// Signed, unlike the unsigned limits of the other blocks, so negative values round-trip.
        /// </summary>
        public int LimitPlus {
            get => CustomBitConverter.ToInt32(ar, Offset + 4, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian);
        }

        public int LimitMinus {
            get => CustomBitConverter.ToInt32(ar, Offset + 8, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian);
        }
    }
}
