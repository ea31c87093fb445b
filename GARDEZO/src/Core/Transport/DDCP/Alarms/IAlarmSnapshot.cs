/*
 * Holds one set of motor and DC-link readings taken with an alarm; current is an int, the other
 * readings are shorts.
 */
namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface IAlarmSnapshot
{
    short ExternalReference { get; }
    short MotorFrequency { get; }
    int MotorCurrent { get; }
    short MotorVoltage { get; }
    short DcLinkVoltage { get; }
}
