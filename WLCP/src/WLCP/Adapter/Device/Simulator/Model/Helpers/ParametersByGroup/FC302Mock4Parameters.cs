/*
 * Builds the simulator's parameter entries whose identifiers start with "4-", each from its own
 * static method. Each method passes the IXmlParser to the DorreviaParameter constructor and then
 * sets the identifier, numeric-text Name and HelpText, kind, data type, conversion index, default
 * Value, and either option pairs or text Min and Max. Enum entries here store the default as an
 * option name, and float entries store it as a number in text. No state is shared and each call
 * returns a new object with its own list, so the methods can run in any order.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Stateless; the parser belongs to the caller and is only forwarded to each new object.
    /// </summary>
    public static class FC302Mock4Parameters
    {
        /// <summary>
        /// Direction choice with three options; the default "Clockwise" is the name of code 0.
        /// </summary>
        public static DorreviaParameter Get410(IXmlParser parser)
        {
            // Every entry in this class uses ConversionIndex 1; enum entries pair it with
            // ByteString and float entries pair it with Int16.
            return new DorreviaParameter(parser)
            {
                Identifier = "4-10",
                Name = "1241",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Clockwise",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Codes run 0, 1, 2 in list order; 5-71 lists the first two of these names
                        // with the same codes.
                        Name = "Clockwise",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Counter clockwise",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Both directions",
                        Value = 2,
                    }
                },
                HelpText = "1242"
            };
        }

        /// <summary>
        /// Signed 16-bit entry for 0 to 3600 RPM; 3600 is well inside Int16's upper limit of 32767.
        /// The default "0" is the lower bound.
        /// </summary>
        public static DorreviaParameter Get411(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-11",
                Name = "3734",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0",
                Max = "3600",
                Unit = "RPM",
                Value = "0",
                HelpText = "3735"
            };
        }

        /// <summary>
        /// Source selection with three options and default "No function", code 0; 4-21 carries the
        /// same list.
        /// </summary>
        public static DorreviaParameter Get420(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-20",
                Name = "9120",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No function",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Code 0 names no source; codes 1 and 2 name the same input, plain and
                        // inverted.
                        Name = "No function",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Analog in 53",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Analog in 53 inv",
                        Value = 2,
                    }
                },
                HelpText = "9121"
            };
        }

        /// <summary>
        /// Same options and default as 4-20 in a separate list; only Identifier, Name and HelpText
        /// differ.
        /// </summary>
        public static DorreviaParameter Get421(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-21",
                Name = "9124",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No function",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        Name = "No function",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Analog in 53",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Analog in 53 inv",
                        Value = 2,
                    }
                },
                HelpText = "9125"
            };
        }

        /// <summary>
        /// Reaction entry whose default "Trip" is code 2. The list uses a collection initializer
        /// without parentheses, which in C# builds the same empty List before adding the entries.
        /// </summary>
        public static DorreviaParameter Get430(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-30",
                Name = "5674",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Trip",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Order here is Warning 0, Disabled 1, Trip 2, while 4-43 and 4-70 use
                        // Disabled 0, Warning 1, Trip 2. The same name therefore maps to different
                        // codes depending on the entry, so a code must be read against its own
                        // entry's list.
                        Name = "Warning",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Disabled",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Trip",
                        Value = 2,
                    }
                },
                HelpText = "5675"
            };
        }

        /// <summary>
        /// Default "300" RPM sits in the middle of 1 to 600; the lower bound is 1, not 0.
        /// </summary>
        public static DorreviaParameter Get431(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-31",
                Name = "5678",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "1",
                Max = "600",
                Unit = "RPM",
                Value = "300",
                HelpText = "5679"
            };
        }

        /// <summary>
        /// Seconds from "0.00" to "60.00" with default "0.05", written with two decimals like both
        /// bounds.
        /// </summary>
        public static DorreviaParameter Get432(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-32",
                Name = "5682",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "60.00",
                Unit = "s",
                Value = "0.05",
                HelpText = "5683"
            };
        }

        /// <summary>
        /// Reaction entry using the Disabled-first order; the default "Disabled" is code 0, not 1
        /// as in 4-30.
        /// </summary>
        public static DorreviaParameter Get443(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-43",
                Name = "20166",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Disabled",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Same three names and codes as 4-70.
                        Name = "Disabled",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Warning",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Trip",
                        Value = 2,
                    }
                },
                HelpText = "20168"
            };
        }

        /// <summary>
        /// Default "100" RPM lies inside 10 to 500, and all three values fit Int16.
        /// </summary>
        public static DorreviaParameter Get444(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-44",
                Name = "20177",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "10",
                Max = "500",
                Unit = "RPM",
                Value = "100",
                HelpText = "20159"
            };
        }

        /// <summary>
        /// Seconds from 0.00 to 60.00 like 4-32, with default "0.10" instead of "0.05".
        /// </summary>
        public static DorreviaParameter Get445(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-45",
                Name = "20175",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "60.00",
                Unit = "s",
                Value = "0.10",
                HelpText = "20176"
            };
        }

        /// <summary>
        /// Current entry in amperes from 0.00 to 2.88. Its default sits on the lower bound, while
        /// 4-51 uses the same range with its default on the upper bound.
        /// </summary>
        public static DorreviaParameter Get450(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-50",
                Name = "929",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "2.88",
                Unit = "A",
                Value = "0.00",
                HelpText = "930"
            };
        }

        /// <summary>
        /// Same range as 4-50, with the default "2.88" equal to Max.
        /// </summary>
        public static DorreviaParameter Get451(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-51",
                Name = "933",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "2.88",
                Unit = "A",
                Value = "2.88",
                HelpText = "934"
            };
        }

        /// <summary>
        /// Min is written "0.00" and Max "3,600" with a comma, while the default is a plain "0".
        /// The RPM range equals that of 4-11 in value but not in text form.
        /// </summary>
        public static DorreviaParameter Get460(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-60",
                Name = "4010",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "3,600",
                Unit = "RPM",
                Value = "0",
                HelpText = "4011"
            };
        }

        /// <summary>
        /// Reaction entry with the Disabled-first order; the default "Disabled" is code 0.
        /// </summary>
        public static DorreviaParameter Get470(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-70",
                Name = "22342",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Disabled",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Codes 0, 1, 2 for Disabled, Warning, Trip, matching 4-43.
                        Name = "Disabled",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Warning",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Trip",
                        Value = 2,
                    }
                },
                HelpText = "22345"
            };
        }

        /// <summary>
        /// Default "1000" pu within text bounds of ±200,000,000 written with comma separators.
        /// </summary>
        public static DorreviaParameter Get471(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "4-71",
                Name = "22348",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "-200,000,000",
                Max = "200,000,000",
                Unit = "pu",
                Value = "1000",
                HelpText = "22349"
            };
        }
    }
}
