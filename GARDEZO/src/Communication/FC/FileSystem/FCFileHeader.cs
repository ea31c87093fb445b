/*
 * Reads a file header from a byte buffer: a length byte, two 16-bit fields, a 32-bit size, then a
 * name.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.FC.FileSystem;

namespace GARDEZO.Communication.FC.FileSystem
{
    public class FCFileHeader : DataPointerBase, IFileHeader
    {
        public FCFileHeader(byte[] data = null, int offset = 0, bool isLittleEndian = false)
            : base(data, offset, isLittleEndian)
        {
        }


        public byte Length => ar[Offset];

        public ushort FileType => CustomBitConverter.ToUInt16(ar, Offset + 1, IsLittleEndian);

        public ushort Version => CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian);

        public uint Size => CustomBitConverter.ToUInt32(ar, Offset + 5, IsLittleEndian);

        /// <summary>
        /// Length covers the whole header, so the name is Length - 9 bytes starting at offset 9;
        /// for example, Length 20 gives an 11-byte name.
        /// </summary>
        public string Name => CustomBitConverter.ToString(ar, Offset + 9, Length - 9);
    }
}
