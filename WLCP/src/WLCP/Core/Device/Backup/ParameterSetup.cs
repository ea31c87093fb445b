namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// Setup to back up or restore: the active one, one of the four by number, or all.
    /// </summary>
    public enum ParameterSetup : byte
    {
        Active = 0,
        Setup1 = 1,
        Setup2 = 2,
        Setup3 = 3,
        Setup4 = 4,
        All = 5
    }
}
