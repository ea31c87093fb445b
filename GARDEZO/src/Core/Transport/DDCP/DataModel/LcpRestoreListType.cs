/*
 * Selects which subset of parameters GetLcpRestoreList returns; All is zero and is the default.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public enum LcpRestoreListType
{
    All,
    OnlyPowerSizeIndependent,
    OnlyMCB15XSafety
}
