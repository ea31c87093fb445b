/*
 * Extra parameter characteristics as combinable bits over 16 bits. LcpAccessMsb (0x80) and
 * LcpAccessLsb (0x100) are adjacent bits 7 and 8, so a value of 0x180 has both set. The reserved
 * bits 0x08 and 0x200 to 0x1000 carry no named meaning.
 */
using System;

namespace GARDEZO.Core.Transport.FC.Protocol
{
    [Flags]
    public enum AdditionalCharacteristicsFlags
    {
        PowerUnitDependancy = 0x01,
        ShowInPcList = 0x02,
        ChangeRunning = 0x04,
        Reserved1 = 0x08,
        ProfibusReadOnly = 0x10,
        StdBusReadOnly = 0x20,
        NoBusAccess = 0x40,
        LcpAccessMsb = 0x80,
        LcpAccessLsb = 0x100,
        Reserved2 = 0x200,
        Reserved3 = 0x400,
        Reserved4 = 0x800,
        Reserved5 = 0x1000,
        SpecialLowerLimit = 0x2000,
        SpecialUpperLimit = 0x4000,
        SpecialDefaultLimit = 0x8000
    }
}
