/*
 * An FC reference that also gives its binary form and a settable type code.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.DDCP.DataModel
{
    public interface IParameterReference : IFcReference
    {
        byte[] AsBinary { get; }
        ushort Type { get; set; }
    }
}
