namespace WLCP.Core.Device
{
    /// <summary>
    /// The menus a device offers.
    /// </summary>
    public enum MenuType
    {
        Normal,
        Extended,
        Parameter,
        Monitor,
        ActiveWarning,
        ActiveAlarm
    }
}
