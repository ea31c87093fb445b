/*
 * Reads system variables by short index, either as plain values, as energy values with their unit,
 * or as time counters. SysVarEnum names some of these indexes.
 */
using GARDEZO.Core.Common.Variable;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface ISystemVariableObject
    {
        bool GetVariableByIndex(short index, out IVariableValue value);
        bool GetEnergyVariableByIndex(short index, out IVariableValue value, out EnergyCounterUnit unit);
        bool GetCounterVariableByIndex(short index, out ITimeCounterVariable value);
    }

    public enum SysVarEnum
    {
        /// <summary>
        /// Members are not sorted: OpDayCounter 24 sits between 54 and 56, so declaration order
        /// does not follow value.
        /// </summary>
        SystemLoadVariable  = 0,        
        LastEventVariable   = 6,
        EventCounterVariable = 7,

        FirmwareVersion     = 20,
        FirmwareInterface   = 27,
        MwhCounter          = 51,
        MwhTripCounter      = 54,
        OpDayCounter        = 24,
        OpDayTripCounter    = 56
    }
}
