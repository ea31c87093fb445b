namespace WLCP.Common.Source.Helpers.LCPCopyModels.LCPRestoreModel
{
    /// <summary>
    /// A backup in the LCP copy list (on the phone or on the drive).
    /// </summary>
    public interface ILCPRestoreItem
    {
        string DisplayName { get; }

        bool Selected { get; }
    }
}
