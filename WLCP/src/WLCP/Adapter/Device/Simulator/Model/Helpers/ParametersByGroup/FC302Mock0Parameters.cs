/*
 * Builds sample drive settings for group 0 on demand. Each public static method takes an
 * IXmlParser, passes it to the DorreviaParameter constructor, and fills in the rest through an
 * object initializer with a fixed Identifier, Name, HelpText, DataType, Type and, for most
 * entries, a starting Value. Selector entries that list their choices build a NameValuePair array
 * and turn it into a list of INameValuePair with Cast and ToList, which is why System.Linq is
 * imported. The methods share no fields and never call one another, so they can run in any order
 * and any number of times. Identifiers follow the method names: Get001 builds "0-01" and Get050
 * builds "0-50".
 */
using System.Linq;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Static factories for sample drive settings, grouped by the leading number of their
    /// identifier. Every call builds a new DorreviaParameter, so callers may change the returned
    /// object without affecting later calls.
    /// </summary>
    public static class FC302Mock0Parameters
    {
        /// <summary>
        /// Language selector for 0-01. The starting Value "0" matches an option's numeric Value,
        /// not its position in the list. The codes run 0 to 7 and then jump to 10, 20, 22, 27 and
        /// on up to 52. For example, "Chinese" is the ninth entry (index 8) but carries code 10, so
        /// code 8 selects nothing here.
        /// </summary>
        public static DorreviaParameter Get001(IXmlParser parser)
        {
            // The parser goes to the constructor first, and only then does the object initializer
            // assign the properties below, so each assignment lands on an object that already
            // holds the parser.
            return new DorreviaParameter(parser)
            {
                Identifier = "0-01",
                Name = "681",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "682",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // Each pair links a display name to the numeric code stored for it. Gaps
                        // in the codes are kept exactly as listed, so a new language needs its own
                        // chosen code rather than the next number after the last entry.
                        Name = "English",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Deutsch",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Francais",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Dansk",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Spanish",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Italiano",
                        Value = 5
                    },
                    new NameValuePair
                    {
                        Name = "Svenska",
                        Value = 6
                    },
                    new NameValuePair
                    {
                        Name = "Nederlands",
                        Value = 7
                    },
                    new NameValuePair
                    {
                        Name = "Chinese",
                        Value = 10
                    },
                    new NameValuePair
                    {
                        Name = "Suomi",
                        Value = 20
                    },
                    new NameValuePair
                    {
                        Name = "English US",
                        Value = 22
                    },
                    new NameValuePair
                    {
                        Name = "Greek",
                        Value = 27
                    },
                    new NameValuePair
                    {
                        Name = "Bras.port",
                        Value = 28
                    },
                    new NameValuePair
                    {
                        Name = "Slovenian",
                        Value = 36
                    },
                    new NameValuePair
                    {
                        Name = "Korean",
                        Value = 39
                    },
                    new NameValuePair
                    {
                        Name = "Japanese",
                        Value = 40
                    },
                    new NameValuePair
                    {
                        Name = "Turkish",
                        Value = 41
                    },
                    new NameValuePair
                    {
                        Name = "Trad.Chinese",
                        Value = 42
                    },
                    new NameValuePair
                    {
                        Name = "Bulgarian",
                        Value = 43
                    },
                    new NameValuePair
                    {
                        Name = "Srpski",
                        Value = 44
                    },
                    new NameValuePair
                    {
                        Name = "Romanian",
                        Value = 45
                    },
                    new NameValuePair
                    {
                        Name = "Magyar",
                        Value = 46
                    },
                    new NameValuePair
                    {
                        Name = "Czech",
                        Value = 47
                    },
                    new NameValuePair
                    {
                        Name = "Polski",
                        Value = 48
                    },
                    new NameValuePair
                    {
                        Name = "Russian",
                        Value = 49
                    },
                    new NameValuePair
                    {
                        Name = "Thai",
                        Value = 50
                    },
                    new NameValuePair
                    {
                        Name = "Bahasa Indonesian",
                        Value = 51
                    },
                    new NameValuePair
                    {
                        Name = "Hrvatski",
                        Value = 52
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Two-choice selector for 0-02. It starts on code 0, the "RPM" option, and code 1 is "Hz".
        /// </summary>
        public static DorreviaParameter Get002(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-02",
                Name = "4022",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "4023",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // The codes are 0 and 1 in list order, so here, unlike the language list,
                        // an option's position and its code are the same.
                        Name = "RPM",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Hz",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Two-choice selector for 0-03. Value "0" selects "International" and code 1 is "US".
        /// </summary>
        public static DorreviaParameter Get003(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-03",
                Name = "1245",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "1246",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "International",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "US",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Three-choice selector for 0-04 with codes 0 to 2. The starting code 0 picks "Resume".
        /// </summary>
        public static DorreviaParameter Get004(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-04",
                Name = "909",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "910",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // Codes 1 and 2 both name a forced stop and differ only in the text after
                        // "ref=". They are separate codes, so neither stands in for the other.
                        Name = "Resume",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Forced stop, ref=old",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Forced stop, ref=0",
                        Value = 2
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Selector for 0-10 with codes 0 to 5, starting on 0 ("Factory setup"). Get011 builds the
        /// same option list in its own array, so a change to this list does not reach that one.
        /// </summary>
        public static DorreviaParameter Get010(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-10",
                Name = "14",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "686",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // The codes follow list order from 0, so "Set-up 3" is both the fourth
                        // entry and code 3.
                        Name = "Factory setup",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 1",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 2",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 3",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 4",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Multi Set-up",
                        Value = 5
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Same six options as Get010 but with IsReadOnly set. The entry differs from 0-10 only in
        /// Identifier, Name, HelpText and that flag.
        /// </summary>
        public static DorreviaParameter Get011(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-11",
                Name = "689",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "690",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "Factory setup",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 1",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 2",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 3",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 4",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Multi Set-up",
                        Value = 5
                    },
                }.Cast<INameValuePair>().ToList(),
                IsReadOnly = true,
            };
        }

        /// <summary>
        /// Selector for 0-12 with codes 0 to 4, starting on 0. Unlike Get010 it has no code 5, and
        /// its code 0 is "Not Linked" rather than "Factory setup".
        /// </summary>
        public static DorreviaParameter Get012(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-12",
                Name = "1201",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "0",
                HelpText = "1202",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // Codes 1 to 4 use the same "Set-up" names as Get010, so code 3 means
                        // "Set-up 3" in both lists.
                        Name = "Not Linked",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 1",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 2",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 3",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Set-up 4",
                        Value = 4
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// First of five selectors, 0-20 to 0-24, that share one six-entry option list built anew
        /// in each method. Their codes start at 1 ("None") with no code 0. Value holds display text
        /// such as "Speed [RPM]" instead of an option code as in Get001. IsReadOnly is set to false
        /// explicitly.
        /// </summary>
        public static DorreviaParameter Get020(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-20",
                Name = "3570",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "Speed [RPM]",
                IsReadOnly = false,
                HelpText = "3571",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // The list starts at code 1, so the first entry, "None", is code 1 and
                        // "Reference" at index 5 is code 6.
                        Name = "None",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Speed",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Motor Current",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Power",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Frequency",
                        Value = 5
                    },
                    new NameValuePair
                    {
                        Name = "Reference",
                        Value = 6
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Same options as Get020. It starts on the text "Motor Current", which is the Name of code
        /// 3.
        /// </summary>
        public static DorreviaParameter Get021(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-21",
                Name = "3574",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "Motor Current",
                IsReadOnly = false,
                HelpText = "3575",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "None",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Speed",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Motor Current",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Power",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Frequency",
                        Value = 5
                    },
                    new NameValuePair
                    {
                        Name = "Reference",
                        Value = 6
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Same options as Get020. It starts on the text "Power [kW]".
        /// </summary>
        public static DorreviaParameter Get022(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-22",
                Name = "3702",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "Power [kW]",
                IsReadOnly = false,
                HelpText = "3703",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "None",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Speed",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Motor Current",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Power",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Frequency",
                        Value = 5
                    },
                    new NameValuePair
                    {
                        Name = "Reference",
                        Value = 6
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Same options as Get020, but typed ByteString rather than UInt8. It starts on the text
        /// "Frequency", the Name of code 5.
        /// </summary>
        public static DorreviaParameter Get023(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-23",
                Name = "3706",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "Frequency",
                IsReadOnly = false,
                HelpText = "3707",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "None",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Speed",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Motor Current",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Power",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Frequency",
                        Value = 5
                    },
                    new NameValuePair
                    {
                        Name = "Reference",
                        Value = 6
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Last of the 0-20 to 0-24 run, with the same options as Get020. It starts on the text
        /// "Reference %".
        /// </summary>
        public static DorreviaParameter Get024(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-24",
                Name = "3710",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "Reference %",
                IsReadOnly = false,
                HelpText = "3711",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "None",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Speed",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Motor Current",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Power",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Frequency",
                        Value = 5
                    },
                    new NameValuePair
                    {
                        Name = "Reference",
                        Value = 6
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Custom readout entry typed as a selector but given no options and no Value. It depends
        /// on whatever defaults DorreviaParameter supplies for both.
        /// </summary>
        public static DorreviaParameter Get030(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-30",
                Name = "1557",
                DataType = FCDataType.Int16,
                ConversionIndex = 0,
                HelpText = "1558",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Built like Get030: an Int16 selector with ConversionIndex 0 and no options or Value. It
        /// differs only in Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get031(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-31",
                Name = "1549",
                DataType = FCDataType.Int16,
                ConversionIndex = 0,
                HelpText = "1550",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Another Int16 selector of the Get030 shape, again with no option list and no starting
        /// Value.
        /// </summary>
        public static DorreviaParameter Get032(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-32",
                Name = "1553",
                DataType = FCDataType.Int16,
                ConversionIndex = 0,
                HelpText = "1554",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Last of the 0-30 to 0-33 run. It is shaped like Get030, and its Name and HelpText
        /// strings are "20613" and "20610".
        /// </summary>
        public static DorreviaParameter Get033(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-33",
                Name = "20613",
                DataType = FCDataType.Int16,
                ConversionIndex = 0,
                HelpText = "20610",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Free-text setting. With no Value, the initial text is whatever DorreviaParameter
        /// defaults to.
        /// </summary>
        public static DorreviaParameter Get037(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-37",
                Name = "1221",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.String,
                HelpText = "1222"
            };
        }

        /// <summary>
        /// String entry like Get037, except that ConversionIndex is not assigned here and so keeps
        /// whatever the constructor gives it.
        /// </summary>
        public static DorreviaParameter Get038(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-38",
                Name = "1225",
                DataType = FCDataType.ByteString,
                Type = ParameterType.String,
                HelpText = "1226",
            };
        }

        /// <summary>
        /// Typed ParameterType.Time while its data is a ByteString. Like Get038, it sets neither
        /// ConversionIndex nor Value.
        /// </summary>
        public static DorreviaParameter Get039(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-39",
                Name = "1229",
                DataType = FCDataType.ByteString,
                Type = ParameterType.Time,
                HelpText = "1230",
            };
        }

        /// <summary>
        /// 0-40 through 0-43 are ByteString selectors with no options, no Value and no
        /// ConversionIndex. Everything except Identifier, Name, HelpText, DataType and Type comes
        /// from DorreviaParameter's defaults.
        /// </summary>
        public static DorreviaParameter Get040(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-40",
                Name = "897",
                DataType = FCDataType.ByteString,
                HelpText = "898",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Same shape as Get040, differing only in Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get041(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-41",
                Name = "3726",
                DataType = FCDataType.ByteString,
                HelpText = "3727",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Same shape as Get040, differing only in Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get042(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-42",
                Name = "901",
                DataType = FCDataType.ByteString,
                HelpText = "902",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Same shape as Get040, differing only in Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get043(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-43",
                Name = "3730",
                DataType = FCDataType.ByteString,
                HelpText = "3731",
                Type = ParameterType.Selector,
            };
        }

        /// <summary>
        /// Selector for 0-50 whose codes run 1 to 5, with no code 0. The starting Value "1"
        /// therefore picks "Setup 1", the first entry. Unlike Get020 to Get024, this Value is a
        /// code, not text.
        /// </summary>
        public static DorreviaParameter Get050(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-50",
                Name = "2209",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                Value = "1",
                IsReadOnly = false,
                HelpText = "906",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        // The names here are spelled "Setup", without the hyphen used in Get010 to
                        // Get012.
                        Name = "Setup 1",
                        Value = 1
                    },
                    new NameValuePair
                    {
                        Name = "Setup 2",
                        Value = 2
                    },
                    new NameValuePair
                    {
                        Name = "Setup 3",
                        Value = 3
                    },
                    new NameValuePair
                    {
                        Name = "Setup 4",
                        Value = 4
                    },
                    new NameValuePair
                    {
                        Name = "Setup all",
                        Value = 5
                    },
                }.Cast<INameValuePair>().ToList()
            };
        }

        /// <summary>
        /// Selector started on the text "No copy" but given no ValueOptions, so this entry holds no
        /// list for that text to be matched against.
        /// </summary>
        public static DorreviaParameter Get051(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-51",
                Name = "693",
                DataType = FCDataType.UInt8,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                HelpText = "694",
                Value = "No copy"
            };
        }

        /// <summary>
        /// The only entry in this group that sets DeviceValue. Its ValueAsString is the same "100"
        /// as Value, so the stored text and the device-side text start out equal. Min and Max are
        /// given as strings, and ConversionIndex is 1 where the other entries that set it use 0.
        /// </summary>
        public static DorreviaParameter Get060(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-60",
                Name = "893",
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Type = ParameterType.String,
                Value = "100",
                Min = "-9,999",
                Max = "9999",
                IsReadOnly = false,
                DeviceValue = new DeviceParameterValue
                {
                    ValueAsString = "100"
                },
                HelpText = "894"
            };
        }

        /// <summary>
        /// ByteString selector started on the text "Full access", with no option list. Get066 is
        /// built the same way.
        /// </summary>
        public static DorreviaParameter Get061(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-61",
                Name = "3718",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                HelpText = "3719",
                Value = "Full access",
            };
        }

        /// <summary>
        /// UInt32 LocalValue entry whose starting Value is the text "200". Get067 has the same
        /// shape, with "100".
        /// </summary>
        public static DorreviaParameter Get065(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-65",
                Name = "3714",
                DataType = FCDataType.UInt32,
                ConversionIndex = 0,
                Type = ParameterType.LocalValue,
                HelpText = "3715",
                Value = "200",
            };
        }

        /// <summary>
        /// Same shape as Get061, differing only in Identifier, Name and HelpText.
        /// </summary>
        public static DorreviaParameter Get066(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-66",
                Name = "3722",
                DataType = FCDataType.ByteString,
                ConversionIndex = 0,
                Type = ParameterType.Selector,
                HelpText = "3723",
                Value = "Full access",
            };
        }

        /// <summary>
        /// Last entry of group 0. It has the same shape as Get065, with the starting text "100".
        /// </summary>
        public static DorreviaParameter Get067(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "0-67",
                Name = "6930",
                DataType = FCDataType.UInt32,
                ConversionIndex = 0,
                Type = ParameterType.LocalValue,
                HelpText = "6931",
                Value = "100",
            };
        }
    }
}
