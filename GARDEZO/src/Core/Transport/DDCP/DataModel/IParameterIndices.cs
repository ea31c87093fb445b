/*
 * Visibility of a parameter's array indices; the index defaults to 0.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IParameterIndices
{
    byte ErrorCode { get; }

    bool GetIsVisible(ushort arrayIndex = 0);

    byte NumberOfArrayIndices { get; }
}
