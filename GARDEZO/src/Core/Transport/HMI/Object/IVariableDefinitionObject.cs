/*
 * Looks up variable definitions by short id, index or definition index. The index lookups also
 * take a slot that defaults to 0.
 */
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IVariableDefinitionObject
    {
        bool GetVariableDefinitionById(short id, out IVariableDefinition definition);
        bool GetVariableDefinitionByIndex(short index, out IVariableDefinition definition, byte slot = 0);
        bool GetVariableDefinitionByDefinitionIndex(short index, out IVariableDefinition definition, byte slot = 0);
    }
}
