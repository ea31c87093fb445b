namespace WLCP.Common.Source.ViewModels.complexType
{
    /// <summary>
    /// View models of composite values. None is used yet; the parameter change grid imports the namespace.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
