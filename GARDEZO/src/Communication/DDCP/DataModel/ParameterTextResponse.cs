/*
 * Reads a text reply: an error byte, a one-byte character count, UTF-16 text, a 16-bit help-text
 * character count and the UTF-16 help text. Each later position is computed from the earlier
 * lengths.
 */
using System.Text;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    public class ParameterTextResponse : DataPointerBase, IParameterTextResponse
    {
        /// <summary>
        /// With TextLength 3 and HelpTextLength 2: 1 + 1 + 6 + 2 + 4 = 14.
        /// </summary>
        internal int Size => ErrorCode != ParameterError.NoError ? 1 : 4 + TextLength*2 + HelpTextLength*2;

        internal ParameterTextResponse(byte[] data, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        public ParameterError ErrorCode
        {
            get { return (ParameterError)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
        }

        private byte TextLength => CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian);

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian no matter what IsLittleEndian holds.
        /// </summary>
        public string Text => Encoding.Unicode.GetString(ar, Offset + 2, TextLength    * 2);

        private ushort HelpTextLength => CustomBitConverter.ToUInt16(ar, Offset + 2 + TextLength * 2, IsLittleEndian);

        public string HelpText
            => Encoding.Unicode.GetString(ar, Offset + 2 + TextLength * 2 + 2, HelpTextLength * 2);
    }
}
