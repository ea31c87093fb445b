/*
 * Reads the information structure of one application by its number.
 */
using GARDEZO.Core.Common.Identification;

namespace GARDEZO.Core.Transport.HMI.Object;

public interface IApplicationNameObject
{
    IApplicationInfoStructure ReadApplicationInfo(byte applicationNumber);
}
