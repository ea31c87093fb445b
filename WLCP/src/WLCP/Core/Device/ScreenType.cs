namespace WLCP.Core.Device
{
    /// <summary>
    /// Layout of a wizard page; the values are those of the drive's wizard screen types.
    /// </summary>
    public enum ScreenType : byte
    {
        ConfirmationTry = 0,
        SingleView = 1,
        SplitView = 2
    }
}
