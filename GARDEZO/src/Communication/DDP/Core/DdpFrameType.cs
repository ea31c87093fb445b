/*
 * DDP frame type codes: requests take odd values and each response is its request plus one, e.g.
 * DiscoveryReq 0x01 and DiscoveryResp 0x02.
 */
namespace GARDEZO.Communication.DDP.Core
{
    internal enum DdpFrameType
    {
        #region Request packets list
        DiscoveryReq = 0x01,
        ConfigurationReq = 0x03,
        RebootReq = 0x05,
        DhcpReq = 0x07,
        #endregion
        #region Response packets list
        DiscoveryResp = 0x02,
        ConfigurationResp = 0x04,
        RebootResp = 0x06,
        DhcpResp = 0x08
        #endregion
    }
}
