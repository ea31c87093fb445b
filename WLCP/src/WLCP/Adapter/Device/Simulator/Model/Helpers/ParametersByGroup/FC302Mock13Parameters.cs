/*
 * Builds sample group 13 settings. Each method passes the IXmlParser to a new DorreviaParameter
 * and makes it a two-choice selector typed ByteString with ConversionIndex 1 and a HelpText. The
 * options are NameValuePair arrays turned into INameValuePair lists through Linq's Cast and
 * ToList, and the starting Value is text rather than a numeric code. No state is shared, so calls
 * may come in any order.
 */
using System.Linq;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    /// <summary>
    /// Method names drop the identifier's separators. 13-00 becomes Get1300, and the indexed
    /// 13-10.0 becomes Get13100, so the index digit runs straight on from the number.
    /// </summary>
    public static class FC302Mock13Parameters
    {
        /// <summary>
        /// Off/On selector starting on "Off", the Name of code 0.
        /// </summary>
        public static DorreviaParameter Get1300(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "13-00",
                Name = "1129",
                Type = ParameterType.Selector,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Off",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "Off",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "On",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList(),
                HelpText = "1130",
            };
        }

        /// <summary>
        /// Starts on "Start command", which is code 0. Get1302 uses the same two options but starts
        /// on "Drive stopped".
        /// </summary>
        public static DorreviaParameter Get1301(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "13-01",
                Name = "1489",
                Type = ParameterType.Selector,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Start command",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "Start command",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Drive stopped",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList(),
                HelpText = "1490",
            };
        }

        /// <summary>
        /// Same two options as Get1301, each built in its own array. This entry starts on "Drive
        /// stopped", which is code 1.
        /// </summary>
        public static DorreviaParameter Get1302(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "13-02",
                Name = "1493",
                Type = ParameterType.Selector,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Drive stopped",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "Start command",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Drive stopped",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList(),
                HelpText = "1494",
            };
        }

        /// <summary>
        /// The identifier carries an index after the dot. The options are "DISABLED" (code 0) and
        /// "Reference %" (code 1), and Value starts on the first.
        /// </summary>
        public static DorreviaParameter Get13100(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "13-10.0",
                Name = "1317",
                Type = ParameterType.Selector,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "DISABLED",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "DISABLED",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "Reference %",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList(),
                HelpText = "1318",
            };
        }

        /// <summary>
        /// Indexed like Get13100. Its two options are "False" (code 0) and "True" (code 1).
        /// </summary>
        public static DorreviaParameter Get13150(IXmlParser parser)
        {
            return new DorreviaParameter(parser)
            {
                Identifier = "13-15.0",
                Name = "11319",
                Type = ParameterType.Selector,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "DISABLED",
                ValueOptions = new []
                {
                    new NameValuePair
                    {
                        Name = "False",
                        Value = 0
                    },
                    new NameValuePair
                    {
                        Name = "True",
                        Value = 1
                    },
                }.Cast<INameValuePair>().ToList(),
                HelpText = "11320",
            };
        }
    }
}
