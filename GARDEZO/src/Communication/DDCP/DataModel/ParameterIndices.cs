using System;
using System.Collections;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ParameterIndices : DataPointerBase, IParameterIndices
    {
        /// <summary>
        /// Error 0xFF means valid: error byte, count byte, then one visibility bit per index
        /// rounded up to bytes. 12 indices give 2 + 2 = 4 bytes. Anything else is a 1-byte error.
        /// </summary>
        internal int Size => ErrorCode == 0xFF ? 2 + DataLength : 1;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ParameterIndices(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public byte ErrorCode
        {
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the number of array indices.
        /// </summary>
        public byte NumberOfArrayIndices
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
        }

        /// <summary>
        /// 8 indices give 1 byte, 9 give 2.
        /// </summary>
        private byte DataLength => (byte)Math.Ceiling(NumberOfArrayIndices / 8.0);

        private byte[] IndexData => CustomBitConverter.ToByteArray(ar, Offset + 2, DataLength);

        /// <summary>
        /// Bit arrayIndex%8 of byte arrayIndex/8, with bit 0 as the most significant bit. Index 3
        /// tests mask 0x10. An index past the bitmap throws.
        /// </summary>
        public bool GetIsVisible(ushort arrayIndex = 0)
        {
            var index = (int) Math.Floor((double) arrayIndex / 8);
            var arr = new BitArray(new[] { IndexData[index] });
            // BitArray indexes from the least significant bit, so the order is flipped to put the
            // wire's first bit at index 0.
            ReverseArray(ref arr);

            return arr[arrayIndex % 8];
        }

        private void ReverseArray(ref BitArray array)
        {
            var length = array.Length;
            var mid = length/2;

            for (var i = 0; i < mid; i++)
            {
                var bit = array[i];
                array[i] = array[length - i - 1];
                array[length - i - 1] = bit;
            }
        }

    }
}
