/*
 * Extends IDDCPDataModelService, so it provides every drive query, and adds a static-attribute
 * lookup that takes the same parameter references as GetStaticParameterAttributes.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel
{
    using System.Collections.Generic;

    public interface ICachedDDCPDataModelService : IDDCPDataModelService
    {
        // From cache only
        IList<IStaticParameterAttributes> GetStaticParameterAttributesFromCache(IList<IParameterReference> references);
    }
}
