/*
 * Exposes a system configuration record as two single bytes at positions 0 and 1 and a 16-byte
 * block at positions 2 to 17, all relative to Offset.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Safety.Container
{
    public class SystemConfigurationList : DataPointerBase, ISystemConfigurationList
    {
        internal const int Size = 24;

        internal int OffsetForTest
        {
            get { return Offset; }
        }

        /// <summary>
        /// No defaults are written whatever initDefaults says, so a newly allocated record starts
        /// all zero.
        /// </summary>
        public SystemConfigurationList(byte[] data = null, bool initDefaults = false, int offset = 0, bool isLittleEndian = false) :
            base(data ?? new byte[Size],data==null?0:offset, isLittleEndian)
        {
        }

        public byte GatewayUsed
        {
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public byte FieldbusType
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian); }
        }

        /// <summary>
        /// Reads and writes exactly 16 bytes, copying from index 0 of the array it is given.
        /// </summary>
        public byte[] FieldbusAddress
        {
            get { return CustomBitConverter.ToByteArray(ar, Offset + 2, 16); }
            set { CustomBitConverter.SetBytes(ar, Offset+2, value, 0, 16); }
        }


    }
}
