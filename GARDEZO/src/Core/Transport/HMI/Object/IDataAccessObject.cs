/*
 * Reads and writes device variables by MTR reference. GetVariableMtrs turns search criteria into
 * MTR references, which GetVariables then reads, giving type codes and raw values. Each call
 * returns success as a bool and a signed status byte.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.HMI.Object;

public interface IDataAccessObject
{
    bool GetVariables(IList<IMtrReference> mtrs, out IList<ushort> variableTypes, out IList<byte[]> values, out sbyte status);
    bool GetVariableMtrs(IList<IMtnReference> criteria, out List<IMtrReference> mtrs, out sbyte status);
    bool SetVariableValue(IMtrReference mtr, byte[] value, out sbyte status);
    bool SetVariablesValues(IList<IMtrReference> mtrs, IList<string> values, out sbyte status);
}
