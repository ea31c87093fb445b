namespace WLCP.Common.Source.Services.Navigation
{
    /// <summary>
    /// Navigation services. The app navigates through Helpers.Views (IWlcpNavigation); the parameter change grid imports the namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
