/*
 * Reads a text id reply: an error byte and, on NoError, a text id and a help text id as 16-bit
 * values at offsets 1 and 3.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    public class ParameterTextIdResponse : DataPointerBase, IParameterTextIdResponse
    {
        /// <summary>
        /// Any error leaves only the error byte. NoError adds two 2-byte ids, giving 1 + 2 + 2 = 5.
        /// </summary>
        internal int Size => ErrorCode != ParameterError.NoError ? 1 : 5;

        internal ParameterTextIdResponse(byte[] data, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        public ParameterError ErrorCode
        {
            get { return (ParameterError)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
        }

        /// <summary>
        /// This does not check ErrorCode.
        /// </summary>
        public ushort TextId => CustomBitConverter.ToUInt16(ar, Offset + 1, IsLittleEndian);

        public ushort HelpTextId => CustomBitConverter.ToUInt16(ar, Offset + 3, IsLittleEndian);
    }
}
