/*
 * Wraps a 4-byte block whose only mapped field is the InputSelect byte at offset 0; bytes 1–3 are
 * not exposed.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sto : DataPointerBase, ISTO {
        internal const int Size = 4;
        /// <summary>
        /// Without data, a 4-byte array at offset 0 is allocated, and initDefaults zeroes
        /// InputSelect.
        /// </summary>
        public Sto(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            if (initDefaults) {
                InputSelect = 0;
            }
        }

        internal int OffsetForTest => Offset;
        public byte InputSelect {
            get => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }
    }
}
