namespace WLCP.Common.Source.ViewModels.Common
{
    /// <summary>
    /// Shared view-model parts. None is used yet; the parameter change grid imports the namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
