namespace WLCP.Core.Timers
{
    /// <summary>
    /// Creates timers.
    /// </summary>
    public interface ITimerFactory
    {
        ITimer Create();
    }
}
