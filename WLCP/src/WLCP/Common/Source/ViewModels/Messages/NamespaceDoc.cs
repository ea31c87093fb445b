namespace WLCP.Common.Source.ViewModels.Messages
{
    /// <summary>
    /// Messages between the view models. The app sends none; the status screen imports the namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
