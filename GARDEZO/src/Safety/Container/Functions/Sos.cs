/*
 * Wraps a 4-byte block holding one single-precision float, RevolutionLimit, at offset 0, in the
 * byte order chosen by IsLittleEndian.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions {
    public class Sos : DataPointerBase, ISOS {
        internal const int Size = 4;
        public Sos(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian) {
            // The default 0.2f matches the default Sdi gives its own RevolutionLimit.
            if (initDefaults) {
                RevolutionLimit = 0.2f;
            }
        }

        internal int OffsetForTest => Offset;
        public float RevolutionLimit {
            get => CustomBitConverter.ToSingle(ar, Offset, IsLittleEndian);
            set => CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian);
        }
    }
}
