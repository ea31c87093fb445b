namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public class PercentageParameterFactory : IPercentageParameterFactory
    {
        private readonly IPercentageValueFactory _valueFactory;

        public PercentageParameterFactory(IPercentageValueFactory valueFactory)
        {
            _valueFactory = valueFactory;
        }

        public IPercentageValue Create(NumericParameter parameter)
        {
            return parameter.Min < parameter.Max
                ? _valueFactory.Create(parameter.Min.Value, parameter.Max.Value, parameter.Decimals)
                : null;
        }
    }
}
