namespace WLCP.Common.Source.ViewModels.interfaces
{
    /// <summary>
    /// A parameter group as a list row shows it.
    /// </summary>
    public interface IParameterGroupViewModel
    {
        string Identifier { get; }

        string Name { get; }
    }
}
