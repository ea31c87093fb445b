namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// How a value is edited.
    /// </summary>
    public enum EditKind
    {
        Choice,
        String,
        ByteString,
        Numeric,
        Date,
        Difference
    }
}
