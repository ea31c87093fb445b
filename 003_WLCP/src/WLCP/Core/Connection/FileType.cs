namespace WLCP.Core.Connection
{
    /// <summary>
    /// Kind of file on the LCP, sent as a byte in the telegram header.
    /// </summary>
    public enum FileType : byte
    {
    }
}
