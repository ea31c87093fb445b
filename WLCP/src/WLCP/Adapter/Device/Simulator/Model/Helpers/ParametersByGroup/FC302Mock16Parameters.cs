/*
 * Builds four read-only group 16 readouts as new DorreviaParameter objects. Each is an Int16 or
 * Int32 LocalValue with ConversionIndex 1 and a Unit. Bounds are given twice: as Min/Max strings
 * and as NumericMin/NumericMax numbers. The two pairs are assigned separately, so neither is
 * derived from the other, and the values differ in three of the four entries.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    public static class FC302Mock16Parameters
    {
        /// <summary>
        /// The string bounds span -200 to 200, while the numeric ones span 0 to 100. The starting
        /// "45" lies inside both.
        /// </summary>
        public static DorreviaParameter Get1602(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "16-02",
                Name = "1033",
                Value = "45",
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "-200",
                Max = "200",
                NumericMin = 0,
                NumericMax = 100,
                Unit = "%",
                IsReadOnly = true,
                Type = ParameterType.LocalValue,
            };
        }

        /// <summary>
        /// Starts at "25" Hz. Both lower bounds are 20, but the upper bounds are "1000" as a string
        /// and 100 as a number.
        /// </summary>
        public static DorreviaParameter Get1613(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "16-13",
                Name = "1045",
                Value = "25",
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Min = "20",
                Max = "1000",
                NumericMin = 20,
                NumericMax = 100,
                Unit = "Hz",
                IsReadOnly = true,
                Type = ParameterType.LocalValue,
            };
        }

        /// <summary>
        /// Decimal value "2.4" A on an Int32 entry. Here the string and numeric bounds agree,
        /// running from 0.1 to 31.8.
        /// </summary>
        public static DorreviaParameter Get1614(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "16-14",
                Name = "1049",
                Value = "2.4",
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Min = "0.1",
                Max = "31.80",
                IsReadOnly = true,
                NumericMin = 0.1,
                NumericMax = 31.8,
                Unit = "A",
                Type = ParameterType.LocalValue,
            };
        }

        /// <summary>
        /// The numeric bounds, -3000 to 3000, are a tenth of the string ones, -30000 to 30000. The
        /// starting "843" RPM lies within both.
        /// </summary>
        public static DorreviaParameter Get1617(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "16-17",
                Name = "3458",
                Value = "843",
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Min = "-30000",
                Max = "30000",
                NumericMin = -3000,
                NumericMax = 3000,
                Unit = "RPM",
                IsReadOnly = true,
                Type = ParameterType.LocalValue,
            };
        }
    }
}
