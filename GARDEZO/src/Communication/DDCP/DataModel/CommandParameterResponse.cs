/*
 * Abstract base for command parameter replies whose fixed part is one byte at Offset, read back as
 * DialogState. The static Size reports that one-byte length for every subclass.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel {
    public abstract class CommandParameterResponse : DataPointerBase, ICommandParameterResponse {
                internal static int Size => 1; // count of bytes

        internal CommandParameterResponse(byte[] data = null, int offset = 0, bool isLittleEndian = true) 
            : base(data, offset, isLittleEndian) {}

        public byte DialogState => CustomBitConverter.ToByte(ar, Offset, IsLittleEndian);
    }
}
