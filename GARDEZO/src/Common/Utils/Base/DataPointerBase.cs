/*
 * Holds a byte array, a start offset and a byte-order flag for derived types, all fixed once
 * constructed.
 */
namespace GARDEZO.Common.Utils.Base
{
    public abstract class DataPointerBase
    {
        protected readonly byte[] ar;
        protected readonly bool IsLittleEndian;
        protected readonly int Offset;

        /// <summary>
        /// Omitted arguments leave no array, offset zero and big-endian order.
        /// </summary>
        protected DataPointerBase(byte[] data = null, int offset = 0, bool isLittleEndian = false)
        {
            ar = data;
            IsLittleEndian = isLittleEndian;
            Offset = offset;
        }
    }
}
