/*
 * Fetches one navigation group definition by a ushort reference, optionally from a given slot.
 */
using GARDEZO.Core.Common.Parameter;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface INavigationDefinitionObject
    {
        bool GetNavigationDefinition(ushort reference, out INavigationGroupDefinition definition, byte slot = 0);
    }
}
