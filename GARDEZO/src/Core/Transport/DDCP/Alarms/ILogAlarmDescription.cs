/*
 * Describes one logged alarm by text and help ids, a metadata byte and unit text.
 */
namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface ILogAlarmDescription
{
    ushort TextId { get; }
    ushort HelpId { get; }
    byte MetaData { get; }
    string UnitText { get; }
}
