/*
 * Units of an energy counter, each step 1000 times the one before; Unknown is zero.
 */
namespace GARDEZO.Core.Transport.HMI.Object;

public enum EnergyCounterUnit
{
    Unknown = 0,
    kWh = 1,
    MWh = 2,
    GWh = 3,
    TWh = 4
}
