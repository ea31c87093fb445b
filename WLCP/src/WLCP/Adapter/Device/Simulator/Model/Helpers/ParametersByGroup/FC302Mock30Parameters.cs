/*
 * Builds the two settings whose identifiers start with "30-", each as a new DorreviaParameter
 * around the given parser. The methods share no state.
 */
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup
{
    public static class FC302Mock30Parameters
    {
        /// <summary>
        /// Min and Max are both 43.20, so the default is the only value in range. This factory also
        /// sets NumericMin and NumericMax directly, beside the string bounds that the other
        /// factories set alone.
        /// </summary>
        public static DorreviaParameter Get3081(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "30-81",
                Name = "9168",
                Value = "43.20",
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "43.20",
                Max = "43.20",
                NumericMin = 43.2,
                NumericMax = 43.2,
                Unit = "Ohm",
                IsReadOnly = false,
                Type = ParameterType.Numeric,
                HelpText = "9169"
            };
        /// <summary>
        /// List setting whose Value is "0", the code of "Do Nothing", where other list factories
        /// store an option's name. Its DataType is Int16, not ByteString.
        /// </summary>
        public static DorreviaParameter Get3097(IXmlParser parser) =>
            new DorreviaParameter(parser)
            {
                Identifier = "30-97",
                Name = "22474",
                Value = "0",
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                IsReadOnly = false,
                Type = ParameterType.List,
                ValueOptions = new List<INameValuePair>
                {
                    new NameValuePair {Name="Do Nothing", Value=0},
                    new NameValuePair {Name="Stop Motor" ,Value=1}
                },
                HelpText = "22473"
            };
    }
}
