/*
 * Reads a language entry at Offset: a language number byte, a character count byte and that many
 * UTF-16 little-endian characters, for a record of 2 + 2 × count bytes.
 */
using System.Text;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel {
    public class LanguageSelectionDescription : DataPointerBase, ILanguageSelectionDescription {
        /// <summary>
        /// Size of the complete pointer in bytes
        /// </summary>
        internal int Size => 2 + LengthOfText * 2;

        internal LanguageSelectionDescription(byte[] data = null, int offset = 0, bool isLittleEndian = true) 
            : base(data, offset, isLittleEndian) {}

        public byte LanguageNumber => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        public byte LengthOfText => CustomBitConverter.ToByte(ar, this.Offset+1, IsLittleEndian);

        /// <summary>
        /// The text bytes are copied out first and then decoded from index 0. Example: a count of 5
        /// takes Offset+2 to Offset+11.
        /// </summary>
        public string LanguageText => Encoding.Unicode.GetString(CustomBitConverter.ToByteArray(ar, this.Offset + 2, LengthOfText * 2),
                  0, this.LengthOfText * 2);
    }
}
