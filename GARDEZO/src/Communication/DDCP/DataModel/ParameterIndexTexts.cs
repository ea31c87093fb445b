/*
 * Parses a parameter index-text reply. The first byte is an error code, and only 255 means a count
 * byte and that many variable-length AdditionalText records follow back to back from Offset + 2.
 * The constructor walks the records once and sums their sizes so Size covers the whole span.
 * Unlike the sibling readers, this one defaults to big-endian.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    public class ParameterIndexTexts : DataPointerBase, IParameterIndexTexts
    {
        private readonly int _additionalTextsSize;
        private readonly int _dataSize = 1;

        internal ParameterIndexTexts(byte[] data = null, int offset = 0, bool isLittleEndian = false)
            : base(data, offset, isLittleEndian)
        {
            // The list is created before the early return, so on an error code it is empty rather
            // than null.
            AdditionalTexts = new List<IAdditionalText>();

            if (ErrorCode != 255)
            {
                return;
            }

            _dataSize = 2;
            var currentIndex = 0;
            for (var i = 0; i < NumberOfArrayIndices; i++)
            {
                var txt = new AdditionalText(ar, Offset + 2 + currentIndex, isLittleEndian);
                currentIndex += txt.Size;
                AdditionalTexts.Add(txt);
            }

            _additionalTextsSize = currentIndex;
        }

        /// <summary>
        /// Error 255 with two texts of sizes 5 and 7 gives 2 + 12 = 14. Any other error code gives
        /// 1.
        /// </summary>
        internal int Size => _dataSize + _additionalTextsSize;

        public byte ErrorCode => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        public byte NumberOfArrayIndices
        {
            get
            {
                if (ErrorCode == 255)
                {
                    return CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);
                }

                // Without the 255 marker there is no count byte, so the byte at Offset + 1 is not
                // read.
                return 0;
            }
        }

        public IList<IAdditionalText> AdditionalTexts { get; private set; }
    }
}
