namespace WLCP.Core.Device
{
    /// <summary>
    /// Control mode of a device, and the mode buttons that set it.
    /// </summary>
    public enum DeviceMode
    {
        Undefined,
        Unknown,
        Local,
        LocalHandOn,
        LocalControl,
        Remote,
        LCPRemoteMode,
        FwdMode,
        StopMode,
        JogMode
    }
}
