/*
 * Holds snapshot arrays for the two most recent alarms, each alarm kept as a long series and a
 * short series.
 */
namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface ILogAlarmData
{
    IAlarmSnapshot[] MostRecentAlarmLong { get; }
    IAlarmSnapshot[] MostRecentAlarmShort { get; }
    IAlarmSnapshot[] SecondMostRecentAlarmLong { get; }
    IAlarmSnapshot[] SecondMostRecentAlarmShort { get; }
}
