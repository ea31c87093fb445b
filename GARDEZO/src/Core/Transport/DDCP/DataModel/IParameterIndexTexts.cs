/*
 * Index texts of one array parameter: an error byte, the index count and the texts.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IParameterIndexTexts
{
    byte ErrorCode { get; }
    byte NumberOfArrayIndices { get; }
    IList<IAdditionalText> AdditionalTexts { get; }
}
