namespace WLCP.Common.Extensions.ApplicationLogFileExtensions
{
    /// <summary>
    /// Extensions for the app's log files. The value-list fragment imports this namespace; it
    /// uses none of them.
    /// </summary>
    public static class LogFileExtensions
    {
    }
}
