namespace WLCP.Common.Source.Infrastructure
{
    /// <summary>
    /// Infrastructure of the app. None is used yet; the parameter change grid imports the namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
