/*
 * Parameter property bits; ActionParameter is the 0x02 and 0x04 bits together, not a bit of its
 * own.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    using System;

    [Flags]
    public enum ParameterFlags
    {
        ChangeRunning = 0x01,
        EnumeratedParameter = 0x02,
        ChangeOnline = 0x04,
        ActionParameter = 0x02 | 0x04,
        StoreInLcpCopy = 0x08
    }
}
