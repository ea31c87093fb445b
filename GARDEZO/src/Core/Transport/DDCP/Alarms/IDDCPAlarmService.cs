/*
 * Reads the drive's alarm log, its active alarms, the alarm text table and the status lines, each
 * with one call.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface IDDCPAlarmService
{
    IAlarmLogResponse GetAlarmLog();
    IAlarmResponse GetActiveAlarms();
    IList<IAlarmDescription> GetAlarmTexts();
    IStatusLines GetStatusLines();
}
