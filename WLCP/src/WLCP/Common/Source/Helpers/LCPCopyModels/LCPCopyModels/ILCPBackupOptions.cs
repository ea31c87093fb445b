namespace WLCP.Common.Source.Helpers.LCPCopyModels.LCPCopyModels
{
    /// <summary>
    /// One choice of what to back up.
    /// </summary>
    public interface ILCPBackupOptions
    {
        string OptionName { get; }

        bool Selected { get; }
    }
}
