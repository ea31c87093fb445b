namespace WLCP.Core.Device
{
    /// <summary>
    /// The menus a device offers. Each device type names the drive's two menus its own way, so
    /// the names are joined: the quick menu is Normal (VLT), Monitor (Welvovia) and ActiveAlarm
    /// (simulator); the main menu is Extended, Parameter and ActiveWarning.
    /// </summary>
    public enum MenuType
    {
        Normal,
        Extended,
        Parameter = Extended,
        Monitor = Normal,
        ActiveWarning = Extended,
        ActiveAlarm = Normal
    }
}
