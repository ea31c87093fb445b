/*
 * Presents an output configuration record as typed fields read and written in place in ar at fixed
 * positions from Offset. Four single-byte selectors occupy positions 0 to 3. Eight ushort group
 * values follow at 4, 6 and so on up to 18, so the last one ends exactly at Size (20). The
 * constructor wraps a caller's buffer at the given offset, or a new zeroed buffer at offset 0, and
 * optionally writes defaults. No field depends on another, so the properties can be set in any
 * order.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety.Container.Functions;

namespace GARDEZO.Safety.Container.Functions
{
    public class Output : DataPointerBase, IOutput
    {
        internal const int Size = 20;

        internal int OffsetForTest
        {
            get { return Offset; }
        }

        /// <summary>
        /// When data is null the offset argument is ignored and the fresh 20-byte buffer is
        /// addressed from position 0.
        /// </summary>
        public Output(byte[] data = null, bool initDefaults = false,int offset = 0, bool isLittleEndian = false) :
            base(data??new byte[Size], data==null?0:offset, isLittleEndian)
        {
            // Every default is zero. For a freshly allocated buffer this changes nothing, but when
            // a caller's buffer is wrapped it clears all twenty bytes of the record.
            if (initDefaults)
            {
                GroupSelect1 = 0;
                GroupSelect2 = 0;
                LogicSelect1 = 0;
                LogicSelect2 = 0;
                Group1 = 0;
                Group2 = 0;
                Group3 = 0;
                Group4 = 0;
                Group5 = 0;
                Group6 = 0;
                Group7 = 0;
                Group8 = 0;
            }
        }
        /// <summary>
        /// The four selectors are single bytes, so each holds only 0 to 255.
        /// </summary>
        public byte GroupSelect1
        {
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset, value, IsLittleEndian); }
        }

        public byte GroupSelect2
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 1, value, IsLittleEndian); }
        }

        public byte LogicSelect1
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 2, value, IsLittleEndian); }
        }

        public byte LogicSelect2
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 3, value, IsLittleEndian); }
        }

        /// <summary>
        /// Each group value is two bytes, so GroupN starts at 4 + 2·(N−1); Group8 therefore starts
        /// at 18 and occupies bytes 18 and 19.
        /// </summary>
        public UInt16 Group1
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 4, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian); }
        }

        public UInt16 Group2
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 6, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 6, value, IsLittleEndian); }
        }

        public UInt16 Group3
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 8, value, IsLittleEndian); }
        }

        public UInt16 Group4
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 10, value, IsLittleEndian); }
        }

        public UInt16 Group5
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 12, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 12, value, IsLittleEndian); }
        }

        public UInt16 Group6
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 14, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 14, value, IsLittleEndian); }
        }

        public UInt16 Group7
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 16, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 16, value, IsLittleEndian); }
        }

        public UInt16 Group8
        {
            get { return CustomBitConverter.ToUInt16(ar, Offset + 18, IsLittleEndian); }
            set { CustomBitConverter.SetBytes(ar, Offset + 18, value, IsLittleEndian); }
        }
    }
}
