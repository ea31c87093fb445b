/*
 * Fault type bits that can be combined; All (0x1F) is the union of all five types.
 */
using System;

namespace GARDEZO.Core.Transport.HMI.Object
{
    [Flags]
    public enum FaultType
    {
        Fault = 0x01,
        Alarm = 0x02,
        Info = 0x04,
        AutoReset = 0x08,
        AutoResetFinal = 0x10,
        All = 0x1F
    }
}
