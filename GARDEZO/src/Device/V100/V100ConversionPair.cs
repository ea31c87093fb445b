using System;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.V100
{
    /// <summary>
    /// One row of a conversion pair table: its Text property is the name and its Value property the
    /// value. Both are read through the data element factory on each access.
    /// </summary>
    public class V100ConversionPair : IConversionPair
    {
        private readonly IReference _reference;
        private readonly IDataElementFactory _dataElementFactory;

        public V100ConversionPair(IReference reference, IDataElementFactory dataElementFactory)
        {
            _reference = reference;
            _dataElementFactory = dataElementFactory;
        }

        public string Name => _dataElementFactory.GetPropertyFormattedValue(_reference, "Text");

        /// <summary>
        /// 0 when the row has no value.
        /// </summary>
        public int Value
        {
            get
            {
                var value = _dataElementFactory.GetPropertyVariableValue(_reference, "Value");
                return value == null ? 0 : Convert.ToInt32(value.UnformattedValue);
            }
        }

        /// <summary>
        /// Conversion pair rows carry no visibility attributes, so every pair is offered.
        /// </summary>
        public bool IsVisible => true;
    }
}
