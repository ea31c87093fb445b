/*
 * Outcome of a parameter read or write. A successful read fills Value and RawValue; a failure sets
 * Ok false with the device Response and an Error code.
 */
using GARDEZO.Core.Transport.FC.Parameter;
using GARDEZO.Core.Transport.FC.Protocol;

namespace GARDEZO.Communication.FC.Parameter
{
    public class FcReturn : IFcReturn
    {
        public bool Ok { get; set; }
     
        public string Value { get; set; }

        public byte[] RawValue { get; set; }

        public ParameterResponse Response { get; set; }

        public ErrorCode Error { get; set; }
    }
}
