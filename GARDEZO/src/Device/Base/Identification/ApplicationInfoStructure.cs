/*
 * Reads an application information record from a byte buffer as typed, read-only fields at fixed
 * offsets from Offset. Two-byte numbers are decoded in the byte order chosen at construction.
 * Without a buffer, a zeroed 180-byte one is used starting at 0; otherwise the caller's buffer and
 * offset are handed to the base.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Common.Identification;


namespace GARDEZO.Device.Base.Identification
{
    public class ApplicationInfoStructure : DataPointerBase, IApplicationInfoStructure
    {
        private const int Size = 180;

        /// <summary>
        /// When data is null the offset argument is dropped, so the fresh buffer is always read
        /// from position 0.
        /// </summary>
        public ApplicationInfoStructure(byte[] data = null, int offset = 0, bool isLittleEndian = false)
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
        { }

        public string Name
        {
            get { return CustomBitConverter.ToString(ar, Offset, 12); }
        }

        public ushort Type
        {
            // Name covers Offset + 0..11 and Type starts at Offset + 13, so byte Offset + 12 is
            // not read by any property of this class.
            get { return CustomBitConverter.ToUInt16(ar, Offset + 13, IsLittleEndian); }
        }

        public string Id
        {
            get { return CustomBitConverter.ToString(ar, Offset + 15, 8); }
        }

        public ushort Parameter_Revision
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 23, IsLittleEndian); }
        }

        public ushort Application_Revision
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 25, IsLittleEndian); }
        }

        public ushort FwVars_Version
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 27, IsLittleEndian); }
        }

        public byte FwVars_Revision
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 29, IsLittleEndian); }
        }

        public ushort FU_FB_Library
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 30, IsLittleEndian); }
        }

        public string Author_String
        {
            get { return CustomBitConverter.ToString(ar, Offset + 32, 20); }
        }

        /// <summary>
        /// Eight bytes at Offset + 52..59, ending where the comment begins.
        /// </summary>
        public string Date
        {
            get { return CustomBitConverter.ToString(ar, Offset + 52, 8); }
        }

        public string Comment_String
        {
            get
            {
                // Returns null when the buffer ends before the comment at Offset + 60.
                if (ar.Length <= Offset + 60)
                    return null;

                // Offset + 60 plus 120 bytes ends at Offset + 180, the same as Size, so a record
                // created without a buffer contains the whole comment.
                return CustomBitConverter.ToString(ar, Offset + 60, 120);
            }
        }
    }
}
