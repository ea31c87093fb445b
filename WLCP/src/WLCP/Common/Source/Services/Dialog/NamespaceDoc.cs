namespace WLCP.Common.Source.Services.Dialog
{
    /// <summary>
    /// Dialog services. The app's dialogs are Helpers.Views.IWlcpDialogService; the parameter change grid imports the namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
