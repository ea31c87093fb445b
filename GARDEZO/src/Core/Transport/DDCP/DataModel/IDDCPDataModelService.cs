/*
 * Queries and edits the drive's parameter database. Most lookups are batched: each takes a list of
 * parameter references or parameter numbers and returns a list of results, and the result types
 * carry their own error field, so errors come back per entry. Writes go one parameter at a time
 * and return a single ParameterError.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IDDCPDataModelService
{
    IList<IMenuElement> GetMenuChildren(ushort id);
    IList<IStaticParameterAttributes> GetStaticParameterAttributes(IList<IParameterReference> references);
    IList<IDynamicParameterAttributes> GetDynamicParameterAttributes(IList<IParameterReference> references);
    IList<IParameterReadResponse> ReadParameterValues(IList<IFcReference> references);
    /// <summary>
    /// Takes the value as raw bytes, so the caller must encode it to match the parameter's data
    /// type.
    /// </summary>
    ParameterError WriteParamaterValue(IFcReference reference, byte[] data);
    IList<IParameterTextIdResponse> GetParameterTextIds(IList<ushort> parameterNumbers);
    IList<IParameterTextResponse> GetParameterTexts(IList<ushort> parameterNumbers);
    IList<IParameterChoices> GetParameterChoices(IList<IParameterReference> references);
    IList<IParameterIndexTexts> GetParameterIndexTexts(IList<ushort> parameterNumbers);
    IList<IParameterIndices> GetParameterIndices(IList<ushort> parameterNumbers);
    /// <summary>
    /// With no argument the restore list covers all parameters, and GetLast10Changes reads setup 0.
    /// </summary>
    ILcpRestoreList GetLcpRestoreList(LcpRestoreListType type = LcpRestoreListType.All);
    bool StartStopLcpCopy(bool start);
    IList<ushort> GetLast10Changes(byte setup = 0);
    bool SetPassword(uint password);
}
