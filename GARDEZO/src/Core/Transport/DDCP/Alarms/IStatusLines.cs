/*
 * Carries three numeric status line values and the current alarm text shown with them.
 */
namespace GARDEZO.Core.Transport.DDCP.Alarms;

public interface IStatusLines
{
    ushort StatusLine1 { get; }
    ushort StatusLine2 { get; }
    ushort StatusLine3 { get; }
    string AlarmText { get; }
}
