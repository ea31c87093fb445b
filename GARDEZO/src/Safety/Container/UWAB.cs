/*
 * Views two consecutive 16-bit words at Offset as A (bytes 0–1) and B (bytes 2–3), each decoded
 * with the instance's byte-order flag.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class UWAB : DataPointerBase, IUWAB
    {
        internal const int Size =4;

        /// <summary>
        /// No defaults are written, so the words read back whatever the wrapped buffer holds, or
        /// zero for a newly allocated one.
        /// </summary>
        public UWAB(byte[] data = null, int offset = 0, bool isLittleEndian = false) :
            base(data ?? new byte[Size],data==null?0: offset, isLittleEndian)
        {
        }

        public ushort A
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public ushort B
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }
    }

}
