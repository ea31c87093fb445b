/*
 * Basic parameter characteristics packed into one byte, with all eight bits used as combinable
 * flags.
 */
using System;

namespace GARDEZO.Core.Transport.FC.Protocol;

[Flags]
public enum BasicCharacteristicsFlags : byte
{
    UpperandLowerLimitNotRelevant = 0x01,
    ReadOnly = 0x02,
    AdditionalTextAvailable = 0x04,
    TextAvailable = 0x08,
    ParameterValueDifferentFromFactorySetting = 0x10,
    ParameterValueCanOnlyBeReset = 0x20,
    Array = 0x40,
    ActiveParameter = 0x80
}
