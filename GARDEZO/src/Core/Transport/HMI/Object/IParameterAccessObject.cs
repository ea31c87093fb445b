/*
 * Reads a parameter's raw bytes for an IMtrReference, using a size the caller gives and returning
 * an sbyte status.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IParameterAccessObject
    {
        bool GetParameterValue(IMtrReference mtr, int size, out byte[] value, out sbyte status);
    }
}
