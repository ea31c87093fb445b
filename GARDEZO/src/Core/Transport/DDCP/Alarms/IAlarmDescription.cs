/*
 * Maps an alarm number to the text id and help-text id used to show it.
 */
namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface IAlarmDescription
{
    ushort AlarmNumber { get; }
    ushort TextId { get; }
    ushort HelpTextId { get; }
}
