/*
 * Reads a length-prefixed text record at Offset. One byte gives the character count, and that many
 * UTF-16 little-endian characters follow, so the record spans 1 + 2 × count bytes.
 */
using System.Text;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel {
    public class AdditionalText : DataPointerBase, IAdditionalText {
        /// <summary>
        /// Size of the complete pointer in bytes
        /// </summary>
        internal int Size => 1 + TextLength * 2;
        
        public AdditionalText(byte[] data = null, int offset = 0, bool isLittleEndian = false)
            : base(data, offset, isLittleEndian) { }

        public byte TextLength => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        /// <summary>
        /// The count is in characters, so it is doubled to get bytes. Example: a count of 4 decodes
        /// bytes Offset+1 to Offset+8.
        /// </summary>
        public string Text => Encoding.Unicode.GetString(ar, Offset + 1, this.TextLength*2);
    }
}
