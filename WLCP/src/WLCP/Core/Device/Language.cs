namespace WLCP.Core.Device
{
    /// <summary>
    /// Drive language; the values are the drive's language numbers (-1: not set).
    /// </summary>
    public enum Language : short
    {
    }
}
