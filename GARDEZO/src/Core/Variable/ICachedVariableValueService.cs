/*
 * Adds a cache to the variable value service, with clear-all, removal by one or several
 * references, and cached reads.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Variable
{
    public interface ICachedVariableValueService : IVariableValueService
    {
        void ClearCache();
        void RemoveVariableValueFromCache(IReference reference);
        void RemoveVariableValuesFromCache(IList<IReference> references);

        IServiceReturn<IVariableValue> GetCachedVariableValue(IReference reference, ushort dataType = 0, string formatter = null);
        /// <summary>
        /// Unlike the single cached read, this returns a bare list with no IServiceReturn wrapper.
        /// </summary>
        IList<IVariableValue> GetCachedVariableValues(IList<IReference> references, IList<ushort> dataTypes = null, IList<string> formatters = null);
    }
}
