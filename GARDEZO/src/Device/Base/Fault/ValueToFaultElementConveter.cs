/*
 * Exposes a given name and value as a leaf fault element with no children, using the converter
 * base unchanged.
 */
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Platform.Data.Collection;

namespace GARDEZO.Device.Base.Fault
{
    public class ValueToFaultElementConveter : FaultElementConverterBase
    {
        public ValueToFaultElementConveter(string name, string value)
            : base(name, value)
        { }
    }
}
