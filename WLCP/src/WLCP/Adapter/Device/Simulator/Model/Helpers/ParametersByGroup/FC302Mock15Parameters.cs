/*
 * Builds three read-only sample entries for group 15, each a new DorreviaParameter holding the
 * IXmlParser and fixed values. None of them sets HelpText or options, so no Linq import is needed.
 * Get1500 holds a numeric Int32 LocalValue, while Get1542 and Get1551 hold fixed strings.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    public static class FC302Mock15Parameters
    {
        public static DorreviaParameter Get1500(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "15-00",
                Name = "3390",
                Type = ParameterType.LocalValue,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "120",
                IsReadOnly = true,
            };
        }

        /// <summary>
        /// Both string entries here are read-only ByteString data, and their Value text is the only
        /// content they carry.
        /// </summary>
        public static DorreviaParameter Get1542(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "15-42",
                Name = "7588",
                DataType = FCDataType.ByteString,
                IsReadOnly = true,
                Type = ParameterType.String,
                Value = "T2: 3 X 200-240VAC"
            };
        }

        public static DorreviaParameter Get1551(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "15-51",
                Name = "1429",
                DataType = FCDataType.ByteString,
                IsReadOnly = true,
                Type = ParameterType.String,
                Value = "DEMO MODE"
            };
        }
    }
}
