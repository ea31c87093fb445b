/*
 * Builds the simulator's parameter entries whose identifiers all start with "3-", one static
 * factory method per entry. Each method hands the given IXmlParser to the DorreviaParameter
 * constructor and then fills the object through an initializer. It sets the identifier, the
 * numeric-text Name and HelpText, the kind, data type, conversion index, a default Value, and
 * either a list of option name and code pairs or text Min and Max bounds. Nothing is shared
 * between methods, so they may be called in any order. Every call returns a new object with its
 * own option list, so changing one result never touches another.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Holds no fields or state, only factories; the parser argument is passed on to each new
    /// object and not kept here.
    /// </summary>
    public static class FC302Mock3Parameters
    {
        /// <summary>
        /// The default is the option "-MAX - +Max", code 1.
        /// </summary>
        public static DorreviaParameter Get300(IXmlParser parser)
        {
            // The initializer assignments run after the constructor returns, so every property set
            // here replaces whatever the constructor put there from the parser. Value holds the
            // option's name text rather than its code, and it is identical to the second entry's
            // Name below. Editing one string without the other leaves the default equal to no
            // listed option.
            return new DorreviaParameter(parser)
            {
                Identifier = "3-00",
                Name = "3566",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "-MAX - +Max",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Codes follow list order from 0: "Min - Max" is 0 and "-MAX - +Max" is 1.
                        Name = "Min - Max",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "-MAX - +Max",
                        Value = 1,
                    }
                },
                HelpText = "3567"
            };
        }

        /// <summary>
        /// Enum entry with a single option, so the only code on offer is 0 and the default "RPM" is
        /// that option's name.
        /// </summary>
        public static DorreviaParameter Get301(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-01",
                Name = "4438",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "RPM",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // The option name is the same text as the default Value above.
                        Name = "RPM",
                        Value = 0,
                    }
                },
                HelpText = "4439"
            };
        }

        /// <summary>
        /// Float entry for RPM in 0.0 to 1500.0, and one of only two entries here that set
        /// NumericMin and NumericMax next to the text bounds. The numbers agree with the text: 0
        /// with "0.0" and 1500 with "1500.0". 1500 fits the UInt16 range of 0 to 65535, and the
        /// default "0.0" sits on the lower bound.
        /// </summary>
        public static DorreviaParameter Get302(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-02",
                Name = "729",
                Type = ParameterType.FloatType,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0.0",
                Max = "1500.0",
                NumericMin = 0,
                NumericMax = 1500,
                Value = "0.0",
                Unit = "RPM",
                HelpText = "730"
            };
        }

        /// <summary>
        /// Same values as 3-02 in every property except Identifier, Name and HelpText; changing the
        /// range in one does not change the other.
        /// </summary>
        public static DorreviaParameter Get303(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-03",
                Name = "733",
                Type = ParameterType.FloatType,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "0.0",
                Max = "1500.0",
                NumericMin = 0,
                NumericMax = 1500,
                Value = "0.0",
                Unit = "RPM",
                HelpText = "734"
            };
        }

        /// <summary>
        /// Percentage entry whose text bounds differ in form: Min "-100" has no decimals while Max
        /// "100.00" has two. NumericMin and NumericMax are not assigned, so they keep what the
        /// constructor or the property defaults give them. The default "0.0" is the midpoint of the
        /// range.
        /// </summary>
        public static DorreviaParameter Get310(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-10",
                Name = "737",
                Type = ParameterType.FloatType,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "-100",
                Max = "100.00",
                Value = "0.0",
                Unit = "%",
                HelpText = "738"
            };
        }

        /// <summary>
        /// Bounds are written with comma thousands separators, "-200,000,000" and "200,000,000",
        /// and the default is a plain "0" with no decimals; the unit is "pu".
        /// </summary>
        public static DorreviaParameter Get320(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-20",
                Name = "22311",
                Type = ParameterType.FloatType,
                DataType = FCDataType.UInt16,
                ConversionIndex = 1,
                Min = "-200,000,000",
                Max = "200,000,000",
                Value = "0",
                Unit = "pu",
                HelpText = "22313"
            };
        }

        /// <summary>
        /// Here Value is the text "0", the code of "Linear", whereas 3-00 and 3-01 store an option
        /// name, so Value in this class holds either form. The other ramp entries, 3-50, 3-60 and
        /// 3-70, use this same code form.
        /// </summary>
        public static DorreviaParameter Get340(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-40",
                Name = "3754",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.EnumType,
                Value = "0",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Three ramp shapes with codes 0, 1 and 2 in list order. 3-50, 3-60 and
                        // 3-70 build identical lists, each as a separate List instance.
                        Name = "Linear",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Jerk",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Time",
                        Value = 2,
                    }
                },
                HelpText = "3755"
            };
        }

        /// <summary>
        /// No Type and no Value are assigned, so both keep what the constructor gives them; only
        /// the seconds range 0.01 to 3600 and the unit come from here. ConversionIndex is -2, and
        /// 3-42 is the only other entry in this class with a negative index.
        /// </summary>
        public static DorreviaParameter Get341(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-41",
                Name = "913",
                DataType = FCDataType.UInt32,
                ConversionIndex = -2,
                Min = "0.01",
                Max = "3600",
                Unit = "s",
                HelpText = "914"
            };
        }

        /// <summary>
        /// Same shape as 3-41: seconds from 0.01 to 3600, ConversionIndex -2, and no Type or Value
        /// set.
        /// </summary>
        public static DorreviaParameter Get342(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-42",
                Name = "917",
                DataType = FCDataType.UInt32,
                ConversionIndex = -2,
                Min = "0.01",
                Max = "3600",
                Unit = "s",
                HelpText = "918"
            };
        }

        /// <summary>
        /// Identical to 3-40 apart from Identifier, Name and HelpText, including the default code
        /// "0".
        /// </summary>
        public static DorreviaParameter Get350(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-50",
                Name = "3758",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.EnumType,
                Value = "0",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        Name = "Linear",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Jerk",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Time",
                        Value = 2,
                    }
                },
                HelpText = "3759"
            };
        }

        /// <summary>
        /// Third copy of the 3-40 ramp entry; only Identifier, Name and HelpText differ.
        /// </summary>
        public static DorreviaParameter Get360(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-60",
                Name = "3942",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.EnumType,
                Value = "0",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        Name = "Linear",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Jerk",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Time",
                        Value = 2,
                    }
                },
                HelpText = "3943"
            };
        }

        /// <summary>
        /// Fourth copy of the 3-40 ramp entry, again differing only in Identifier, Name and
        /// HelpText.
        /// </summary>
        public static DorreviaParameter Get370(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-70",
                Name = "3946",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.EnumType,
                Value = "0",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        Name = "Linear",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Jerk",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "S-ramp Const Time",
                        Value = 2,
                    }
                },
                HelpText = "3947"
            };
        }

        /// <summary>
        /// Float seconds entry with default "10.00" inside 0.01 to 3,600; Max carries a comma
        /// separator while Min does not. Unlike 3-02 and 3-03, no numeric bounds are set.
        /// </summary>
        public static DorreviaParameter Get380(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-80",
                Name = "921",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.FloatType,
                Value = "10.00",
                Min = "0.01",
                Max = "3,600",
                Unit = "s",
                HelpText = "922"
            };
        }

        /// <summary>
        /// Same range and unit as 3-80, with a default of "1.00" seconds instead of "10.00".
        /// </summary>
        public static DorreviaParameter Get381(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-81",
                Name = "925",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.FloatType,
                Value = "1.00",
                Min = "0.01",
                Max = "3,600",
                Unit = "s",
                HelpText = "926"
            };
        }

        /// <summary>
        /// Percentage variant of the 3-80 shape: default "1.00" within 0.01 to 200.00.
        /// </summary>
        public static DorreviaParameter Get390(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-90",
                Name = "4198",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.FloatType,
                Value = "1.00",
                Min = "0.01",
                Max = "200.00",
                Unit = "%",
                HelpText = "4199"
            };
        }

        /// <summary>
        /// Seconds entry with the same range and default as 3-81, "1.00" within 0.01 to 3,600.
        /// </summary>
        public static DorreviaParameter Get391(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "3-91",
                Name = "11303",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.FloatType,
                Value = "1.00",
                Min = "0.01",
                Max = "3,600",
                Unit = "s",
                HelpText = "11304"
            };
        }
    }
}
