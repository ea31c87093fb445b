namespace WLCP.Common.Source.ViewModels.interfaces
{
    /// <summary>
    /// One row of a parameter list: a group or a parameter.
    /// </summary>
    public interface IParameterTypeConverter
    {
        bool IsGroup { get; }

        /// <summary>
        /// The group, when IsGroup.
        /// </summary>
        IParameterGroupViewModel GetParameterGroupViewModel();

        /// <summary>
        /// The parameter, when not IsGroup.
        /// </summary>
        IParameterViewModel GetParameterViewModel();
    }
}
