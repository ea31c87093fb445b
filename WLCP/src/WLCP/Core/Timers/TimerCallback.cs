namespace WLCP.Core.Timers
{
    /// <summary>
    /// Called on every timer tick.
    /// </summary>
    public delegate void TimerCallback(object state);
}
