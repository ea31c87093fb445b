/*
 * Turns a numeric editor's limits into a slider when they form a real range.
 */
namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class PercentageParameterFactory : IPercentageParameterFactory
    {
        private readonly IPercentageValueFactory _valueFactory;

        public PercentageParameterFactory(IPercentageValueFactory valueFactory)
        {
            _valueFactory = valueFactory;
        }

        public IPercentageValue Create(NumericParameter parameter)
        {
            // A comparison of nullable doubles is false when either limit is null, so .Value is
            // read only when both exist. Equal limits also give no slider, which keeps
            // PercentageValue from dividing by zero.
            return parameter.Min < parameter.Max
                ? _valueFactory.Create(parameter.Min.Value, parameter.Max.Value, parameter.Decimals)
                : null;
        }
    }
}
