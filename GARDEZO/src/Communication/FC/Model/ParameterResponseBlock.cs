/*
 * Reads a parameter reply: AK carries the response code and the last two PWE bytes carry the error
 * code. FcParameterService reads that error code only when the response is Error.
 */
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.Model
{
    public class ParameterResponseBlock : ParameterBlock, IParameterResponseBlock
    {
        public ParameterResponseBlock(byte[] data, int offset = 0, bool isLittleEndian = false) : base(data, offset,
            isLittleEndian)
        {
        }

        public ParameterResponse Response
        {
            get => (ParameterResponse)AK;
            set => AK = (byte)value;
        }

        public ErrorCode FaultReport
        {
            get => (ErrorCode)PWELow;
            set => PWELow = (ushort)value;
        }
    }
}
