/*
 * Reads a parameter read reply made of a length byte, an error byte cast to ParameterError and a
 * data-type byte, followed by Length bytes of message data from Offset + 3.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    public class ParameterReadResponse : DataPointerBase, IParameterReadResponse
    {
        /// <summary>
        /// These are the three header bytes, so a reply with Length 4 spans 3 + 4 = 7 bytes.
        /// </summary>
        internal const int SizeWithoutData = 3;

        internal ParameterReadResponse(byte[] data, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        public byte Length => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);

        public ParameterError ErrorCode
        {
            get { return (ParameterError)CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
        }

        public byte DataType
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian); }
        }

        public byte[] MessageData
        {
            // MessageData is read for Length bytes whatever ErrorCode holds.
            get { return CustomBitConverter.ToByteArray(ar, Offset + 3, Length); }
        }

    }
}
