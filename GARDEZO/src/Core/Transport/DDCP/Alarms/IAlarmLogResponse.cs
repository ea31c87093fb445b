/*
 * Pairs the alarm log's per-alarm descriptions with the measurement snapshots logged for those
 * alarms.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.Alarms
{
    public interface IAlarmLogResponse
    {
        IList<ILogAlarmDescription> Descriptions { get; }
        ILogAlarmData LoggedData { get; }
    }
}
