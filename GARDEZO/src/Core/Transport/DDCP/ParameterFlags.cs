/*
 * Parameter flag bits that can be combined; there is no zero member, so a parameter with no flags
 * set has no named value.
 */
namespace GARDEZO.Core.Transport.DDCP
{
    using System;

    [Flags]
    public enum ParameterFlags
    {
        ChangeRunning = 1, //0x0001,
        EnumeratedParameter = 0x0002,
        HasOctetSeparator = 0x0004,
        ChangeOnline = 0x0008,
        ActionParameter = 0x0010,
        StoreInLcpCopy = 0x0020,
        HasTextAtMin = 0x0040,
        HasTextAtMax = 0x0080
    }
}
