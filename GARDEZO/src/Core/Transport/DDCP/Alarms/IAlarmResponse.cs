/*
 * Lists active alarms as three lists of alarm numbers split by severity, plus the motor's rotation
 * direction.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface IAlarmResponse
{
    IList<ushort> TripLockAlarms { get; }
    IList<ushort> TripAlarms { get; }
    IList<ushort> Warnings { get; }
    bool MotorRotatingClockwise { get; }
}
