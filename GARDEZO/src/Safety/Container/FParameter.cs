/*
 * Presents a small parameter record as typed properties over ar: three ushort fields at offsets 0,
 * 2 and 4 and one byte at 6, each read and written in place with the instance's endianness. The
 * constructor wraps a caller's buffer at the given offset, or a new zeroed Size-byte buffer at
 * offset 0, and with initDefaults writes fixed starting values through the setters.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class FParameter : DataPointerBase, IFParameter
    {
        internal const int Size = 11;

        internal int OffsetForTest
        {
            get { return Offset; }
        }


        /// <summary>
        /// A null data discards the offset argument; a supplied buffer keeps its bytes unless
        /// initDefaults is set.
        /// </summary>
        public FParameter(byte[] data = null,bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data == null ? 0 : offset, isLittleEndian)
        {
            if (initDefaults)
            {
                FParSourceAdd = 1;
                FParDestAdd = 1;
                FParWdTime = 1;
                FParSil = 8;
            }
            
        }


        public ushort FParSourceAdd
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public ushort FParDestAdd
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }

        public ushort FParWdTime
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian); }
        }

        public byte FParSil
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 6, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian); }
        }
    
    }
}
