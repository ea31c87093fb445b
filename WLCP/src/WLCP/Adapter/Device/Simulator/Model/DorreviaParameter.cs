/*
 * Parameter variant adding internal ConversionIndex, DataType and RandomSeed members; the internal
 * constructor means only this assembly can create it.
 */
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model
{
    public class DorreviaParameter : DeviceParameter
    {
        internal DorreviaParameter(IXmlParser parser) : base(parser)
        { }

        internal short ConversionIndex { get; set; }

        internal FCDataType DataType { get; set; }

        internal double RandomSeed { get; set; }
    }
}
