/*
 * Maps a 128-byte identification record onto a byte buffer, so callers read and write its fields
 * in place at fixed offsets from Offset. Numbers use the byte order given at construction. Strings
 * are written with their fixed field length and a false flag. The first 64 bytes hold the fixed
 * fields, ending with CheckSum at Offset + 62. The last 64 bytes are an opaque ExtraData block,
 * reachable only when the buffer holds the whole record.
 */
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Common.Identification;

namespace GARDEZO.Device.Base.Identification
{
    public class IdentificationStructure : DataPointerBase, IIdentificationStructure
    {
        private const int Size = 128;

        /// <summary>
        /// A null data gives a zeroed 128-byte buffer read from position 0, and the offset argument
        /// is then ignored.
        /// </summary>
        public IdentificationStructure(byte[] data = null, int offset = 0, bool isLittleEndian = false) 
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
        { }

        public ushort PropertiesType
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public ushort DeviceType
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }

        public string SerialNumber
        {
            get { return CustomBitConverter.ToString(ar, Offset + 4, 20); }
            // The length 20 matches the getter's span, which ends where TestDate starts at Offset
            // + 24.
            set { CustomBitConverter.SetBytes(ar, Offset + 4, value, 20, false); }
        }

        public string TestDate
        {
            get { return CustomBitConverter.ToString(ar, Offset + 24, 8); }
            set { CustomBitConverter.SetBytes(ar, Offset + 24, value, 8, false); }
        }

        public string WelvoviaCode
        {
            get { return CustomBitConverter.ToString(ar, Offset + 32, 20); }
            set { CustomBitConverter.SetBytes(ar, Offset + 32, value, 20, false); }
        }

        public ushort CC_id
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 52, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 52, value, IsLittleEndian); }
        }

        public ushort VB_id
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 54, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 54, value, IsLittleEndian); }
        }

        public ushort VS_id
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 56, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 56, value, IsLittleEndian); }
        }

        /// <summary>
        /// VB_rev and VS_rev are single bytes at Offset + 58 and 59, between the three two-byte ids
        /// and ExtraDataRev.
        /// </summary>
        public byte VB_rev
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 58, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 58, value, IsLittleEndian); }
        }

        public byte VS_rev
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 59, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 59, value, IsLittleEndian); }
        }

        public ushort ExtraDataRev
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 60, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 60, value, IsLittleEndian); }
        }

        public ushort CheckSum
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 62, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 62, value, IsLittleEndian); }
        }

        public byte[] ExtraData
        {
            get
            {
                // Needs the whole record in the buffer: with Offset 10 it must be at least 138
                // bytes long, otherwise the getter returns null.
                if (ar.Length < Offset + Size)
                    return null;

                var extraData = new byte[64];
                // Returns a copy of the block, so changes to the returned array reach the buffer
                // only through the setter.
                System.Array.Copy(ar, Offset + 64, extraData, 0, 64);
                return extraData;
            }
            set
            {
                // A buffer too short for the whole record makes the write do nothing, without any
                // error.
                if (ar.Length < Offset + Size)
                    return;

                int len = value.Length;
                // Only the first 64 bytes of value are written. A 10-byte array overwrites Offset
                // + 64..73 and leaves the rest of the block unchanged.
                if (len > 64)
                    len = 64;
                System.Array.Copy(value, 0, ar, Offset + 64, len);
            }
        }
    }
}
