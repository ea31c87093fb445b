/*
 * Variable definition with up-key and down-key indexes and an actual value, all ushort.
 */
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Common.Reference
{
    public interface IReferenceDefinition : IVariableDefinition
    {
        ushort UpKeyIndex { get; }

        ushort DownKeyIndex { get; }

        ushort ActualValue { get; }
    }
}
