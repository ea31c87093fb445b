namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IPercentageParameterFactory
    {
        /// <summary>
        /// The slider of the numeric parameter; null when it has no range.
        /// </summary>
        IPercentageValue Create(NumericParameter parameter);
    }
}
