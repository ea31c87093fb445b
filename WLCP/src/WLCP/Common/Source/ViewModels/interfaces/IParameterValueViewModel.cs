namespace WLCP.Common.Source.ViewModels.interfaces
{
    /// <summary>
    /// One selectable value of a list.
    /// </summary>
    public interface IParameterValueViewModel
    {
        string Name { get; }
    }
}
