using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of IGenericFileHeader.
    /// </summary>
    public class GenericFileHeader : DataPointerBase, IGenericFileHeader
    {
        /// <summary>
        /// Create a new instance of the GenericFileHeader.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the
        /// data for this generic file header.</param>
        /// <param name="offset">Position in the byte array at which this header begins.</param>
        /// <param name="isLittleEndian">Endianness of the byte array containing the
        /// serialized generic file header.</param>
        internal GenericFileHeader(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        /// <summary>
        /// Indicator of what type of generic file the header describes. Possible values are
        /// 0x80 Dictionary File
        /// 0x81 Wizard File
        /// </summary>
        public FileType Type => (FileType)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        /// <summary>
        /// Reserved byte 1.
        /// </summary>
        public byte Reserved1 => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
        /// <summary>
        /// Reserved byte 2.
        /// </summary>
        public byte Reserved2 => CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian);
        /// <summary>
        /// Reserved byte 3.
        /// </summary>
        public byte Reserved3 => CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian);

        /// <summary>
        /// Size of the file in bytes, including the generic file header.
        /// </summary>
        public uint Size => CustomBitConverter.ToUInt32(ar, Offset + 4, IsLittleEndian);
    }
}
