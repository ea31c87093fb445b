/*
 * The parameter numbers that belong to an LCP restore list.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface ILcpRestoreList
{
    ushort[] ParameterNumbers { get; }
}
