/*
 * Builds the simulated drive's settings whose identifiers start with "1-", with one static factory
 * per setting. Every factory passes the given parser straight to the DorreviaParameter constructor
 * and fills the rest from literals in an object initializer. The Identifier matches the method's
 * suffix, so Get118 yields "1-18". List settings carry ValueOptions as name and code pairs, and
 * their Value is the name of one option, not its code. Numeric settings keep Min, Max and Value as
 * strings beside a Unit. The methods share no field or state, so they can be called in any order,
 * any number of times.
 */
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Static factories for the simulated drive's motor group settings. Each call builds a fresh
    /// DorreviaParameter around the given parser, so changing one returned instance never affects a
    /// later call.
    /// </summary>
    public static class FC302Mock1Parameters
    {
        /// <summary>
        /// List setting with eight options, codes 0 to 7 in list order, so each code equals its
        /// index. The default is the first option, code 0.
        /// </summary>
        public static DorreviaParameter Get100(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-00",
                Name = "765",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "Speed open loop",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Speed open loop", Value = 0},
                    new NameValuePair {Name = "Speed closed loop", Value = 1},
                    new NameValuePair {Name = "Process", Value = 2},
                    new NameValuePair {Name = "Torque open loop", Value = 3},
                    new NameValuePair {Name = "Wobble", Value = 4},
                    new NameValuePair {Name = "Surface winder", Value = 5},
                    new NameValuePair {Name = "Extended PID speed OL", Value = 6},
                    new NameValuePair {Name = "Extended PID speed CL", Value = 7}
                },
                HelpText = "766"
            };

        /// <summary>
        /// Four options with codes 0 to 3. The default, "VVC+", is code 1, the second entry, so
        /// looking it up by name does not give index 0.
        /// </summary>
        public static DorreviaParameter Get101(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-01",
                Name = "973",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "VVC+",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "U/f", Value = 0},
                    new NameValuePair {Name = "VVC+", Value = 1},
                    new NameValuePair {Name = "Flux sensorless", Value = 2},
                    new NameValuePair {Name = "Flux w/ motor feedb", Value = 3}
                },
                HelpText = "974"
            };

        /// <summary>
        /// Offers a single option, so the default, code 0, is the only value ValueOptions allows a
        /// caller to pick.
        /// </summary>
        public static DorreviaParameter Get102(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-02",
                Name = "4358",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "24V encoder",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "24V encoder", Value = 0}
                },
                HelpText = "4359"
            };

        /// <summary>
        /// Three options with codes 0 to 2. The default is the first entry, code 0.
        /// </summary>
        public static DorreviaParameter Get103(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-03",
                Name = "769",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "Constant torque",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Constant torque", Value = 0},
                    new NameValuePair {Name = "Variable torque", Value = 1},
                    new NameValuePair {Name = "Auto energy optim.", Value = 2}
                },
                HelpText = "770"
            };

        /// <summary>
        /// Two options with codes 0 and 1. The default is code 0.
        /// </summary>
        public static DorreviaParameter Get104(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-04",
                Name = "3650",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "High torque",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "High torque", Value = 0},
                    new NameValuePair {Name = "Normal torque", Value = 1}
                },
                HelpText = "3651"
            };

        /// <summary>
        /// The default, code 2, names setting "1-00", which Get100 builds. This method stores that
        /// name only as text and calls nothing from Get100, so the two instances stay independent.
        /// </summary>
        public static DorreviaParameter Get105(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-05",
                Name = "5146",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "As mode par 1-00",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Speed open loop", Value = 0},
                    new NameValuePair {Name = "Speed closed loop", Value = 1},
                    new NameValuePair {Name = "As mode par 1-00", Value = 2}
                },
                HelpText = "5147"
            };

        /// <summary>
        /// Two options with codes 0 and 1. The default is code 0.
        /// </summary>
        public static DorreviaParameter Get106(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-06",
                Name = "1673",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "Normal",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Normal", Value = 0},
                    new NameValuePair {Name = "Inverse", Value = 1}
                },
                HelpText = "1674"
            };

        /// <summary>
        /// Unlike every other list setting in this file, which declares FCDataType.ByteString, this
        /// one declares FCDataType.UInt8. It has four options with codes 0 to 3, and the default is
        /// code 0.
        /// </summary>
        public static DorreviaParameter Get107(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-07",
                Name = "17364",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "Manual",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Manual", Value = 0},
                    new NameValuePair {Name = "Auto", Value = 1},
                    new NameValuePair {Name = "Auto every start", Value = 2},
                    new NameValuePair {Name = "Off", Value = 3},
                },
                HelpText = "17367"
            };

        /// <summary>
        /// Four options with codes 0 to 3. The default is the first entry, code 0.
        /// </summary>
        public static DorreviaParameter Get110(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-10",
                Name = "4086",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "Asynchron",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Asynchron", Value = 0},
                    new NameValuePair {Name = "PM, non salient SPM", Value = 1},
                    new NameValuePair {Name = "PM, salient IPM", Value = 2},
                    new NameValuePair {Name = "SynRM", Value = 3}
                },
                HelpText = "4087"
            };

        /// <summary>
        /// Like Get102, a list with a single option, code 0, which is also the default.
        /// </summary>
        public static DorreviaParameter Get111(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-11",
                Name = "4090",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.List,
                Value = "Std. Asynchron",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Std. Asynchron", Value = 0}
                },
                HelpText = "4091"
            };

        /// <summary>
        /// Numeric percentage stored as FCDataType.Int32 with ConversionIndex 0. The range is 0 to
        /// 50, and the default sits at the lower bound, 0.
        /// </summary>
        public static DorreviaParameter Get118(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-18",
                Name = "18459",
                DataType = FCDataType.Int32,
                ConversionIndex = 0,
                Type = ParameterType.Numeric,
                Value = "0",
                Unit = "%",
                Min = "0",
                Max = "50",
                HelpText = "18458"
            };

        /// <summary>
        /// Motor power in kW. Min, Max and Value are decimal strings with ConversionIndex 1, while
        /// the DataType is UInt32. How the index scales a value is decided inside DorreviaParameter
        /// and is not set here.
        /// </summary>
        public static DorreviaParameter Get120(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-20",
                Name = "773",
                DataType = FCDataType.UInt32,
                Type = ParameterType.Numeric,
                ConversionIndex = 1,
                Min = "0.09",
                Max = "5",
                Value = "1",
                Unit = "kW",
                HelpText = "774"
            };

        /// <summary>
        /// Power in hp, declared with the same DataType and ConversionIndex as Get120's kW setting.
        /// The default, 0.34, lies inside the range 0.08 to 0.50. The strings are passed through
        /// unparsed, so any parsing happens in DorreviaParameter.
        /// </summary>
        public static DorreviaParameter Get121(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-21",
                Name = "4138",
                DataType = FCDataType.UInt32,
                Type = ParameterType.Numeric,
                ConversionIndex = 1,
                Min = "0.08",
                Max = "0.50",
                Value = "0.34",
                Unit = "hp",
                HelpText = "4139"
            };

        /// <summary>
        /// Voltage from 10 to 1000 V with a default of 30 and ConversionIndex 0. It is the only
        /// factory in this file that sets IsReadOnly to true. The others leave it at whatever
        /// DorreviaParameter starts with.
        /// </summary>
        public static DorreviaParameter Get122(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-22",
                Name = "777",
                DataType = FCDataType.UInt16,
                ConversionIndex = 0,
                Type = ParameterType.Numeric,
                Min = "10",
                Max = "1000",
                Value = "30",
                Unit = "V",
                IsReadOnly = true,
                HelpText = "778"
            };

        /// <summary>
        /// Frequency in Hz, with whole-number bounds 0 to 9, ConversionIndex 0 and a default of 3.
        /// </summary>
        public static DorreviaParameter Get123(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-23",
                Name = "20829",
                DataType = FCDataType.UInt16,
                Type = ParameterType.Numeric,
                ConversionIndex = 0,
                Min = "0",
                Max = "9",
                Value = "3",
                Unit = "Hz",
                HelpText = "20830"
            };

        /// <summary>
        /// Current in A, stored as UInt32, with ConversionIndex -2. That is the only negative index
        /// among these factories.
        /// </summary>
        public static DorreviaParameter Get124(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-24",
                Name = "785",
                DataType = FCDataType.UInt32,
                Type = ParameterType.Numeric,
                ConversionIndex = -2,
                Min = "0.1",
                Max = "1",
                Value = "30",
                Unit = "A",
                HelpText = "786"
            };

        /// <summary>
        /// Speed in RPM from 10 to 60000, stored as UInt16. It uses ConversionIndex 67, the same
        /// value as Get133 and Get134.
        /// </summary>
        public static DorreviaParameter Get125(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-25",
                Name = "789",
                DataType = FCDataType.UInt16,
                Type = ParameterType.Numeric,
                ConversionIndex = 67,
                Min = "10",
                Max = "60000",
                Value = "30",
                Unit = "RPM",
                HelpText = "790"
            };

        /// <summary>
        /// Resistance in Ohm with four decimal places throughout: range 1.0509 to 105.0861 and a
        /// default of 10.5086. All three are strings with ConversionIndex 1.
        /// </summary>
        public static DorreviaParameter Get130(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-30",
                Name = "805",
                DataType = FCDataType.UInt16,
                Type = ParameterType.Numeric,
                ConversionIndex = 1,
                Min = "1.0509",
                Max = "105.0861",
                Value = "10.5086",
                Unit = "Ohm",
                HelpText = "806"
            };

        /// <summary>
        /// Resistance in Ohm from 0 to 64 with a default of 6.4. Value carries one decimal place,
        /// while the bounds are whole numbers.
        /// </summary>
        public static DorreviaParameter Get131(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-31",
                Name = "3662",
                DataType = FCDataType.UInt16,
                Type = ParameterType.Numeric,
                ConversionIndex = 1,
                Min = "0",
                Max = "64",
                Value = "6.4",
                Unit = "Ohm",
                HelpText = "3663"
            };

        /// <summary>
        /// Resistance in Ohm from 1 to 95 with a default of 6. It uses ConversionIndex 67, as
        /// Get125 does.
        /// </summary>
        public static DorreviaParameter Get133(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-33",
                Name = "977",
                DataType = FCDataType.UInt16,
                Type = ParameterType.Numeric,
                ConversionIndex = 67,
                Min = "1",
                Max = "95",
                Value = "6",
                Unit = "Ohm",
                HelpText = "978"
            };

        /// <summary>
        /// Same range, unit, DataType and ConversionIndex as Get133. Only the default differs: 9.5
        /// instead of 6.
        /// </summary>
        public static DorreviaParameter Get134(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-34",
                Name = "3666",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 67,
                Min = "1",
                Max = "95",
                Value = "9.5",
                Unit = "Ohm",
                HelpText = "3667"
            };

        /// <summary>
        /// Percentage from 0 to 300 with a default of 100. Get160 and Get161 use the same range,
        /// unit, default and ConversionIndex.
        /// </summary>
        public static DorreviaParameter Get150(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-50",
                Name = "813",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0",
                Max = "300",
                Value = "100",
                Unit = "%",
                HelpText = "814"
            };

        /// <summary>
        /// Speed in RPM from 10 to 600 with a default of 15, stored as UInt16 with ConversionIndex
        /// 1.
        /// </summary>
        public static DorreviaParameter Get151(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-51",
                Name = "4142",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "10",
                Max = "600",
                Value = "15",
                Unit = "RPM",
                HelpText = "4143"
            };

        /// <summary>
        /// Frequency in Hz from 0.3 to 10.0 with a default of 0.5. Bounds and default are decimal
        /// strings.
        /// </summary>
        public static DorreviaParameter Get152(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-52",
                Name = "817",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0.3",
                Max = "10.0",
                Value = "0.5",
                Unit = "Hz",
                HelpText = "818"
            };

        /// <summary>
        /// Frequency in Hz from 1 to 95 with a default of 16.7, stored as UInt16 with
        /// ConversionIndex 1.
        /// </summary>
        public static DorreviaParameter Get153(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-53",
                Name = "4662",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "1",
                Max = "95",
                Value = "16.7",
                Unit = "Hz",
                HelpText = "4663"
            };

        /// <summary>
        /// Built with the same range 0 to 300, default 100, unit and ConversionIndex as Get150.
        /// Only Identifier, Name and HelpText differ.
        /// </summary>
        public static DorreviaParameter Get160(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-60",
                Name = "3674",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0",
                Max = "300",
                Value = "100",
                Unit = "%",
                HelpText = "3675"
            };

        /// <summary>
        /// Identical to Get160 apart from Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get161(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-61",
                Name = "3678",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0",
                Max = "300",
                Value = "100",
                Unit = "%",
                HelpText = "3679"
            };

        /// <summary>
        /// Percentage from -500 to 500 with a default of 100. It is the only setting in this file
        /// whose Min is negative.
        /// </summary>
        public static DorreviaParameter Get162(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-62",
                Name = "829",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "-500",
                Max = "500",
                Value = "100",
                Unit = "%",
                HelpText = "830"
            };

        /// <summary>
        /// Unlike the other factories here, Name holds readable text rather than a numeric string.
        /// It has three options with codes 0 to 2 and defaults to code 0. From this setting on,
        /// list settings use ConversionIndex 1, while the earlier list settings use 0.
        /// </summary>
        public static DorreviaParameter Get170(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-70",
                Name = "PM Start Mode",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Rotor Detection",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Rotor Detection", Value = 0},
                    new NameValuePair {Name = "Parking", Value = 1},
                    new NameValuePair {Name = "Parking", Value = 2}
                },
                HelpText = ""
            };

        /// <summary>
        /// Time in seconds from 0.0 to 25.5, with the default at the lower bound, 0.0.
        /// </summary>
        public static DorreviaParameter Get171(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-71",
                Name = "837",
                Type = ParameterType.Numeric,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0.0",
                Max = "25.5",
                Value = "0.0",
                Unit = "s",
                HelpText = "838"
            };

        /// <summary>
        /// Five options with codes 0 to 4. The default, "Coast/delay time", is code 2, the third
        /// entry, not the first.
        /// </summary>
        public static DorreviaParameter Get172(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-72",
                Name = "841",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Coast/delay time",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "DC Hold/delay time", Value = 0},
                    new NameValuePair {Name = "DC Brake/delay time", Value = 1},
                    new NameValuePair {Name = "Coast/delay time", Value = 2},
                    new NameValuePair {Name = "Start speed cw", Value = 3},
                    new NameValuePair {Name = "Horizontal operation", Value = 4},
                },
                HelpText = "842"
            };

        /// <summary>
        /// The default is the option named "Coast", which has code 0. Its options are "Coast",
        /// "DC hold", and so on.
        /// </summary>
        public static DorreviaParameter Get180(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-80",
                Name = "845",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Coast",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "Coast", Value = 0},
                    new NameValuePair {Name = "DC hold", Value = 1},
                    new NameValuePair {Name = "Motor check", Value = 2},
                    new NameValuePair {Name = "Pre-magnetizing", Value = 3},
                    new NameValuePair {Name = "Coast at low reference", Value = 4},
                    new NameValuePair {Name = "Motor check, alarm", Value = 5},
                },
                HelpText = "846"
            };

        /// <summary>
        /// Numeric setting with no Min, Max or Unit, so any bounds come from whatever defaults
        /// DorreviaParameter applies.
        /// </summary>
        public static DorreviaParameter Get181(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-81",
                Name = "4146",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Value = "1",
                HelpText = "4147"
            };

        /// <summary>
        /// Like Get181, a numeric Int16 setting with no Min, Max or Unit. Its default is written
        /// "0.0" rather than as a whole number.
        /// </summary>
        public static DorreviaParameter Get182(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-82",
                Name = "849",
                Type = ParameterType.Numeric,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Value = "0.0",
                HelpText = "850"
            };

        /// <summary>
        /// Five options with codes 0 to 4. The default is the first entry, code 0.
        /// </summary>
        public static DorreviaParameter Get190(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-90",
                Name = "797",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No protection",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "No protection", Value = 0},
                    new NameValuePair {Name = "Thermistor warning", Value = 1},
                    new NameValuePair {Name = "Thermistor trip", Value = 2},
                    new NameValuePair {Name = "ETR warning 1", Value = 3},
                    new NameValuePair {Name = "ETR trip 1", Value = 4}
                },
                HelpText = "798"
            };

        /// <summary>
        /// Two options with codes 0 and 1. The default is code 0.
        /// </summary>
        public static DorreviaParameter Get191(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-91",
                Name = "3654",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "No", Value = 0},
                    new NameValuePair {Name = "Yes", Value = 1}
                },
                HelpText = "3655"
            };

        /// <summary>
        /// Four options with codes 0 to 3. The default is the first entry, code 0.
        /// </summary>
        public static DorreviaParameter Get192(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "1-92",
                Name = "1381",
                Type = ParameterType.List,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "None",
                ValueOptions = new List<INameValuePair>{
                    new NameValuePair {Name = "None", Value = 0},
                    new NameValuePair {Name = "Analog input 54", Value = 1},
                    new NameValuePair {Name = "Digital Input 32", Value = 2},
                    new NameValuePair {Name = "Digital input 33", Value = 3}
                },
                HelpText = "1382"
            };
    }
}
