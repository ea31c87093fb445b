/*
 * Builds the simulator's parameter entries whose identifiers start with "5-", one static factory
 * per entry. Each factory forwards the IXmlParser to the DorreviaParameter constructor, and the
 * object initializer then overwrites the identifier, numeric-text Name and HelpText, kind, data
 * type, conversion index and default Value. It also adds either option name and code pairs or text
 * Min and Max, plus a unit on most numeric entries. Several entries reuse the same option names
 * with the same codes, though 5-12 departs from that at code 2. Calls share nothing and return new
 * objects and lists.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Static and stateless; nothing here caches the objects it builds, so two calls to one method
    /// give two independent parameters.
    /// </summary>
    public static class FC302Mock5Parameters
    {
        /// <summary>
        /// Two-option entry with default "PNP", code 0; every enum entry in this class uses
        /// ByteString with ConversionIndex 1.
        /// </summary>
        public static DorreviaParameter Get500(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-00",
                Name = "885",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "PNP",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Codes 0 and 1 in list order.
                        Name = "PNP",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "NPN",
                        Value = 1,
                    }
                },
                HelpText = "886"
            };
        }

        /// <summary>
        /// Entry with default "Input", code 0; 5-02 carries the same two options.
        /// </summary>
        public static DorreviaParameter Get501(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-01",
                Name = "3694",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Input",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Input is 0 and Output is 1, as in 5-02.
                        Name = "Input",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Output",
                        Value = 1,
                    }
                },
                HelpText = "3695"
            };
        }

        /// <summary>
        /// Same options and default as 5-01, in a separate list.
        /// </summary>
        public static DorreviaParameter Get502(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-02",
                Name = "3698",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Input",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        Name = "Input",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Output",
                        Value = 1,
                    }
                },
                HelpText = "3699"
            };
        }

        /// <summary>
        /// Four-option entry with default "Start", code 0. 5-11 shares this exact list, while 5-12
        /// shares codes 0, 1 and 3 but not 2.
        /// </summary>
        public static DorreviaParameter Get510(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-10",
                Name = "889",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Start",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>()
                {
                    new NameValuePair
                    {
                        // Codes 0 to 3 follow list order; "Latched Start" is code 2 here.
                        Name = "Start",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Stop Inverse",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Latched Start",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Reversing",
                        Value = 3,
                    }
                },
                HelpText = "890"
            };
        }

        /// <summary>
        /// Same list as 5-10, but the default is "Reversing", the name of code 3 and the last
        /// entry.
        /// </summary>
        public static DorreviaParameter Get511(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-11",
                Name = "865",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Reversing",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Identical names and codes to 5-10, built as a new list.
                        Name = "Start",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Stop Inverse",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Latched Start",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Reversing",
                        Value = 3,
                    }
                },
                HelpText = "866"
            };
        }

        /// <summary>
        /// Code 2 here is "Coast Inverse" and not "Latched Start", so the same code means different
        /// things in 5-10 and 5-12. The default is "Coast Inverse", code 2.
        /// </summary>
        public static DorreviaParameter Get512(IXmlParser parser)
        {
            // Codes 0, 1 and 3 keep the names used in 5-10 and 5-11, so code 2 is the only one
            // whose name differs across the three entries.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-12",
                Name = "869",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Coast Inverse",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        Name = "Start",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Stop Inverse",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Coast Inverse",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Reversing",
                        Value = 3,
                    }
                },
                HelpText = "870"
            };
        }

        /// <summary>
        /// Four options with default "No operation", code 0; 5-31 and 5-40 build the same list and
        /// default.
        /// </summary>
        public static DorreviaParameter Get530(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-30",
                Name = "3782",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No operation",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Codes 0 to 3 in list order, matching 5-31 and 5-40.
                        Name = "No operation",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Control Ready",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Drive ready",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Drive rdy/rem ctrl",
                        Value = 3,
                    }
                },
                HelpText = "3783"
            };
        }

        /// <summary>
        /// Same as 5-30 except Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get531(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-31",
                Name = "3786",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No operation",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Same names and codes as 5-30.
                        Name = "No operation",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Control Ready",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Drive ready",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Drive rdy/rem ctrl",
                        Value = 3,
                    }
                },
                HelpText = "3787"
            };
        }

        /// <summary>
        /// Third entry with the 5-30 option list and default; only Identifier, Name and HelpText
        /// differ.
        /// </summary>
        public static DorreviaParameter Get540(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "5-40",
                Name = "1265",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No operation",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Same names and codes as 5-30 and 5-31.
                        Name = "No operation",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Control Ready",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Drive ready",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Drive rdy/rem ctrl",
                        Value = 3,
                    }
                },
                HelpText = "1266"
            };
        }

        /// <summary>
        /// The Max "110,000" needs a 32-bit type, since a 16-bit signed value tops out at 32767. The
        /// bound is also written with a comma.
        /// </summary>
        public static DorreviaParameter Get550(IXmlParser parser)
        {
            // Default "100" Hz lies near the low end of 0 to 110,000, and Int32 tops out at
            // 2,147,483,647, so the range fits with ample room. Max is text with a comma, while
            // Min and the default are plain digits.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-50",
                Name = "4442",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Min = "0",
                Max = "110,000",
                Unit = "Hz",
                Value = "100",
                HelpText = "4443"
            };
        }

        public static DorreviaParameter Get551(IXmlParser parser)
        {
            // Copy of 5-50 in every value but Identifier, Name and HelpText; changing the range in
            // one does not change the other.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-51",
                Name = "4446",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Min = "0",
                Max = "110,000",
                Unit = "Hz",
                Value = "100",
                HelpText = "4447"
            };
        }

        /// <summary>
        /// The range ±999,999,999 RPM goes far past Int16, so a 32-bit type is used. The default "0.000" has three decimals,
        /// while most entries here use two or none.
        /// </summary>
        public static DorreviaParameter Get552(IXmlParser parser)
        {
            // The default sits at the centre of the symmetric bounds, which use comma separators.
            // Int32 spans -2,147,483,648 to 2,147,483,647, so ±999,999,999 fits as whole numbers.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-52",
                Name = "4450",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int32,
                ConversionIndex = 1,
                Min = "-999,999,999",
                Max = "999,999,999",
                Unit = "RPM",
                Value = "0.000",
                HelpText = "4451"
            };
        }

        public static DorreviaParameter Get560(IXmlParser parser)
        {
            // Four options with default "No operation", code 0; 5-63 builds the same four options.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-60",
                Name = "4102",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No operation",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Codes 0 to 3 in list order. Two names end in a period, "Bus ctrl." and
                        // "Bus ctrl. timeout", and that punctuation is part of the text.
                        Name = "No operation",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Bus ctrl.",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Bus ctrl. timeout",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Reference After Ramp",
                        Value = 3,
                    }
                },
                HelpText = "4103"
            };
        }

        public static DorreviaParameter Get563(IXmlParser parser)
        {
            // Same list and default as 5-60; only Identifier, Name and HelpText differ.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-63",
                Name = "4106",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No operation",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Same four names and codes as 5-60, including the periods.
                        Name = "No operation",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Bus ctrl.",
                        Value = 1,
                    },
                    new NameValuePair
                    {
                        Name = "Bus ctrl. timeout",
                        Value = 2,
                    },
                    new NameValuePair
                    {
                        Name = "Reference After Ramp",
                        Value = 3,
                    }
                },
                HelpText = "4107"
            };
        }

        public static DorreviaParameter Get570(IXmlParser parser)
        {
            // Float entry with no Unit assigned, unlike the other numeric entries here. Its Max
            // "16,384" fits Int16, whose upper limit is 32767, and the default 1024 lies within 1
            // to 16,384.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-70",
                Name = "4330",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "1",
                Max = "16,384",
                Value = "1024",
                HelpText = "4331"
            };
        }

        public static DorreviaParameter Get571(IXmlParser parser)
        {
            // Two-direction entry with default "Clockwise", code 0. Its names and codes match the
            // first two options of 4-10, without "Both directions".
            return new DorreviaParameter(parser)
            {
                Identifier = "5-71",
                Name = "4334",
                Type = ParameterType.EnumType,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Clockwise",
                ValueOptions = new System.Collections.Generic.List<INameValuePair>
                {
                    new NameValuePair
                    {
                        // Clockwise is 0 and Counter clockwise is 1, as in 4-10.
                        Name = "Clockwise",
                        Value = 0,
                    },
                    new NameValuePair
                    {
                        Name = "Counter clockwise",
                        Value = 1,
                    }
                },
                HelpText = "4335"
            };
        }

        public static DorreviaParameter Get580(IXmlParser parser)
        {
            // Seconds entry from 1 to 120 with default 25; all three values fit Int16 with room to
            // spare.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-80",
                Name = "8677",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "1",
                Max = "120",
                Value = "25",
                Unit = "s",
                HelpText = "8678"
            };
        }

        public static DorreviaParameter Get590(IXmlParser parser)
        {
            // Percentage from "0.00" to "100.00" with the default on the lower bound, all written
            // with two decimals.
            return new DorreviaParameter(parser)
            {
                Identifier = "5-90",
                Name = "5686",
                Type = ParameterType.FloatType,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "100.00",
                Value = "0.00",
                Unit = "%",
                HelpText = "5687"
            };
        }
    }
}
