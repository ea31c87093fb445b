/*
 * Builds the settings whose identifiers start with "2-", one static factory per setting. Each
 * passes the given parser to a new DorreviaParameter and fills the rest from literals. Every
 * numeric setting here uses ConversionIndex 1 and a signed DataType, Int16 or Int32, with Min, Max
 * and Value kept as strings. The single list setting pairs option names with codes and stores the
 * chosen name in Value. The methods share no state and need no call order.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Holds the factories and has no fields, so each call returns a new, unshared instance.
    /// </summary>
    public static class FC302Mock2Parameters
    {
        /// <summary>
        /// Percentage from 0 to 160 with a default of 50, stored as Int16.
        /// </summary>
        public static DorreviaParameter Get200(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-00",
                Name = "853",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0",
                Max = "160",
                Unit = "%",
                Value = "50",
                HelpText = "854"

            };
        /// <summary>
        /// Same as Get200 except for Max, which is 207 instead of 160.
        /// </summary>
        public static DorreviaParameter Get201(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-01",
                Name = "857",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0",
                Max = "207",
                Unit = "%",
                Value = "50",
                HelpText = "858"
            };

        /// <summary>
        /// Time in seconds from 0.0 to 60.0 with a default of 10.0.
        /// </summary>
        public static DorreviaParameter Get202(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-02",
                Name = "861",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.0",
                Max = "60.0",
                Unit = "s",
                Value = "10.0",
                HelpText = "862"
            };

        /// <summary>
        /// Three options with codes 0 to 2. The default is code 1, the second entry. The list type
        /// is written with its full namespace because this file does not import
        /// System.Collections.Generic.
        /// </summary>
        public static DorreviaParameter Get210(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-10",
                Name = "985",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Resistor brake",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>{
                    new NameValuePair {Name = "Off", Value = 0},
                    new NameValuePair {Name = "Resistor brake", Value = 1},
                    new NameValuePair {Name = "AC brake", Value = 2}
                },
                HelpText = "986"
            };

        /// <summary>
        /// Resistance in Ohm stored as Int32 with ConversionIndex 1. The initializer sets Value
        /// before the bounds, and all three are strings.
        /// </summary>
        public static DorreviaParameter Get211(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-11",
                Name = "3830",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "380",
                Min = "0",
                Max = "42.300",
                Unit = "Ohm",
                HelpText = "3831"
            };

        /// <summary>
        /// Value "0,400" uses a comma as the separator while Min and Max use a dot, so how it
        /// parses depends on how DorreviaParameter reads these strings.
        /// </summary>
        public static DorreviaParameter Get212(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-12",
                Name = "3834",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "0,400",
                Min = "0",
                Max = "0.4",
                Unit = "kW",
                HelpText = "3835"
            };
        /// <summary>
        /// Current in A whose default equals its Max, 2.88, so the default sits at the upper bound.
        /// </summary>
        public static DorreviaParameter Get220(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-20",
                Name = "4006",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "2.88",
                Min = "0.00",
                Max = "2.88",
                Unit = "A",
                HelpText = "4007"
            };
        /// <summary>
        /// Speed in RPM from 0 to 3600 with a default of 300.
        /// </summary>
        public static DorreviaParameter Get221(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-21",
                Name = "4406",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "300",
                Min = "0",
                Max = "3600",
                Unit = "RPM",
                HelpText = "4407"
            };

        /// <summary>
        /// Frequency in Hz from 0.0 to 120.0 with a default of 10.0.
        /// </summary>
        public static DorreviaParameter Get222(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-22",
                Name = "4150",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "10.0",
                Min = "0.0",
                Max = "120.0",
                Unit = "Hz",
                HelpText = "4151"
            };

        /// <summary>
        /// Numeric setting without a Unit, ranging from 0.0 to 1.0 with a default of 0.05.
        /// </summary>
        public static DorreviaParameter Get230(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-30",
                Name = "18436",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "0.05",
                Min = "0.0",
                Max = "1.0",
                HelpText = "18401"
            };

        /// <summary>
        /// Built with the same range and default as Get230, also without a Unit.
        /// </summary>
        public static DorreviaParameter Get231(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-31",
                Name = "18433",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "0.05",
                Min = "0.0",
                Max = "1.0",
                HelpText = "18396"
            };

        /// <summary>
        /// Time in ms with Min 1.0 and a default of 20.0. Max is written "20,000" with a comma, so,
        /// like Get212's Value, how it is read depends on how DorreviaParameter parses these
        /// strings.
        /// </summary>
        public static DorreviaParameter Get232(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "2-32",
                Name = "18435",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Value = "20.0",
                Min = "1.0",
                Max = "20,000",
                Unit = "ms",
                HelpText = "18400"
            };
    }
}
