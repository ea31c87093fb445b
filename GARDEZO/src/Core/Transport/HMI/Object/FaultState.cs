/*
 * Fault state bits that can be combined; All (0x07) is Active, Hold and Old together.
 */
using System;

namespace GARDEZO.Core.Transport.HMI.Object;

[Flags]
public enum FaultState
{
    Active = 0x01,
    Hold = 0x02,
    Old = 0x04,
    All = 0x07
}
