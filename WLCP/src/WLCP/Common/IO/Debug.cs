namespace WLCP.Common.IO
{
    /// <summary>
    /// The app's debug output. The status screen names it in place of System.Diagnostics.Debug
    /// and writes nothing to it.
    /// </summary>
    public static class Debug
    {
    }
}
