using System;
using System.Collections;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class ParameterChoice : DataPointerBase
    {
        /// <summary>
        /// One visibility bit per choice, rounded up to whole bytes: 9 choices give 2 bytes, 0
        /// choices give 0.
        /// </summary>
        private int ChoiceDataSize => (int) Math.Ceiling(NumberOfChoices/ 8.0);

        internal int Size
        {
            get
            {
                // 255 marks a valid entry: error byte, count byte, then the bitmap. Any other
                // value is an error, and the entry is just that one byte.
                if (ErrorCode == 255)
                {
                    return 2 + ChoiceDataSize;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal ParameterChoice(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public byte ErrorCode
        {
            // Read before NumberOfChoices or ChoiceData, because those fields exist only when this
            // is 255.
            get { return CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the number of choices.
        /// </summary>
        public byte NumberOfChoices
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the data for the choices.
        /// </summary>
        public byte[] ChoiceData
        {
            // The bitmap is re-read on every access, so loops calling GetIsVisible re-copy it each
            // time.
            get { return CustomBitConverter.ToByteArray(ar, Offset + 2, ChoiceDataSize); }
        }

        /// <summary>
        /// The choice number picks byte n/8 and bit n%8, counting from the most significant bit.
        /// Choice 10 reads byte 1, mask 0x20. A number past the bitmap throws.
        /// </summary>
        public bool GetIsVisible(ushort conversionPairNumber)
        {
            var index = (int)Math.Floor((double)conversionPairNumber / 8);
            var arr = new BitArray(new[] {ChoiceData[index]});
            // BitArray numbers bits from the least significant bit, so the order is reversed to
            // make index 0 the most significant bit.
            ReverseArray(ref arr);

            return arr[conversionPairNumber % 8];
        }

        private void ReverseArray(ref BitArray array)
        {
            var length = array.Length;
            var mid = length / 2;

            for (var i = 0; i < mid; i++)
            {
                var bit = array[i];
                array[i] = array[length - i - 1];
                array[length - i - 1] = bit;
            }
        }

    }
}
