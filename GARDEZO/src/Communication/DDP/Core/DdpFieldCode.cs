/*
 * Numeric codes for the fields in DDP frames, grouped by the requests and responses that carry
 * them. ResponseMsg (0x09) and ResponseCode (0x0A) sit outside the groups, numbered between
 * SubnetMask and Gateway.
 */
using System;

namespace GARDEZO.Communication.DDP.Core
{
    internal enum DdpFieldCode
    {
        #region DISCOVERY, CONFIGURATION and REBOOT request and response fields:
        MacAddress = 0x01,
        IpAddress = 0x02,
        SubnetMask = 0x03,
        #endregion
        #region Common response fields
        Gateway = 0x0B,
        DeviceName = 0x0D,
        DnsServer = 0x0F,
        Dhcp = 0x10,
        ErrorCode = 0x11,
        Version = 0x14,
        Guid = 0x15,
        Information = 0x17,
        #endregion
        #region DISCOVERY request:
        TscPort = 0x18,
        #endregion
        ResponseMsg = 0x09,
        ResponseCode = 0x0A
    }
}
