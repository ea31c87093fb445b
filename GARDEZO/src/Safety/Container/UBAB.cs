/*
 * Views two consecutive bytes at Offset as A and B; with no buffer supplied, a zeroed two-byte
 * array is used at position 0 and the offset argument is ignored.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class UBAB : DataPointerBase, IUBAB
    {
        internal const int Size = 2;


        /// <summary>
        /// Takes no initDefaults, so A and B start as whatever the buffer holds.
        /// </summary>
        public UBAB(byte[] data=null,  int offset = 0 , bool isLittleEndian = false) :
            base(data ?? new byte[Size],data==null?0:offset, isLittleEndian)
        {
            
        }


        public byte A
        {
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public byte B
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian); }
        }



        
    }
}
