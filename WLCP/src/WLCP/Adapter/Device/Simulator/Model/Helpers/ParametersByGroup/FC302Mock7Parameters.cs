/*
 * Supplies fixed definitions for the group 7 feedback-source and PID parameters of the simulated
 * drive, with one static factory method for each identifier from "7-00" to "7-92". Every method
 * wraps the given IXmlParser in a new DorreviaParameter and sets literal fields, so calls share
 * only the parser and can run in any order. Choice settings are ParameterType.Listing with
 * FCDataType.ByteString, and numeric ones are ParameterType.CharString with FCDataType.Int16.
 * Every method sets ConversionIndex to 1. For a Listing, Value holds an option's Name text, not
 * its number.
 */
using WLCP.Core.XmlParser;
using WLCP.Core.Device;
using System.Collections.Generic;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup {
    /// <summary>
    /// Declared static, so it cannot be instantiated and its members are reached as
    /// FC302Mock7Parameters.Get700(parser).
    /// </summary>
    public static class FC302Mock7Parameters {
        /// <summary>
        /// The default "24V encoder" is option 1, the second entry, not the lowest-numbered option.
        /// The four options run from 0 to 3 in list order.
        /// </summary>
        public static DorreviaParameter Get700(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-00",
                Name = "4170",              //7-00 Speed PID Feedback Source
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "24V encoder",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "Motor feedb. P1-02",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "24V encoder",
                        Value = 1
                    },
                    new NameValuePair() {
                        Name = "Analog Input 53",
                        Value = 2
                    },
                    new NameValuePair() {
                        Name = "Analog Input 54",
                        Value = 3
                    },
                },
                HelpText = "4171",          //Speed PID Feedback Source
            };
        }
        /// <summary>
        /// A numeric setting from 0 to 200 in RPM whose default of 0 sits at the bottom of its
        /// range. Like the other numeric entries, it stores the bounds and the value as strings.
        /// </summary>
        public static DorreviaParameter Get701(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-01",
                Name = "20048",
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0",
                Max = "200",
                Value = "0",
                Unit = "RPM",
                HelpText = "20049",         //Speed PID Feed-forward Factor
            };
        }
        /// <summary>
        /// Four options numbered 0 to 3. The default Value repeats the Name of option 0,
        /// "Controller Off", word for word.
        /// </summary>
        public static DorreviaParameter Get710(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-10",
                Name = "19641",
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Controller Off",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "Controller Off",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "Analog Input 53",
                        Value = 1
                    },
                    new NameValuePair() {
                        Name = "Analog Input 54",
                        Value = 2
                    },
                    new NameValuePair() {
                        Name = "Estimed Torque",
                        Value = 3
                    },
                },
                HelpText = "19644",          //Speed Bandwidth
            };
        }
        /// <summary>
        /// A percentage from 0 to 500 with default 100, written as whole numbers without the
        /// decimal places used by the group 6 voltages.
        /// </summary>
        public static DorreviaParameter Get712(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-12",
                Name = "10813",             //7-12 Rate-adaptive Speed PID, BW
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0",
                Max = "500",
                Value = "100",
                Unit = "%",
                HelpText = "10814",         //Speed BW Scaling P1
            };
        }
        /// <summary>
        /// Three options numbered 0 to 2; the default "No function" is option 0.
        /// </summary>
        public static DorreviaParameter Get720(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-20",
                Name = "1369",             //7-20 Process PID Feedback Source
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No function",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "No function",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "Analog Input 53",
                        Value = 1
                    },
                    new NameValuePair() {
                        Name = "Analog Input 54",
                        Value = 2
                    },
                },
                HelpText = "1370",      //Process PID feedback source 1
            };
        }
        /// <summary>
        /// Second PID feedback source, with the same three choices as 7-20. The default is
        /// "No function", which is option 0.
        /// </summary>
        public static DorreviaParameter Get722(IXmlParser parser) {
            // Built separately from Get720, so each returned parameter gets its own options list
            // even though the choices are alike.
            return new DorreviaParameter(parser) {
                Identifier = "7-22",
                Name = "4478",             //7-22 PID Feedback Source 2
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No function",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "No function",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "Analog input 53",
                        Value = 1
                    },
                    new NameValuePair() {
                        Name = "Analog Input 54",
                        Value = 2
                    },
                },
                HelpText = "4479",      //PID Feedback Source 2
            };
        }
        /// <summary>
        /// Two options: the default "Normal" is 0 and "Inverse" is 1.
        /// </summary>
        public static DorreviaParameter Get730(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-30",
                Name = "997",           //7-30 Process or 1 Normal/Inverse Control
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Normal",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "Normal",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "Inverse",
                        Value = 1
                    },
                },
                HelpText = "998",      //PID Normal/Inverse Control
            };
        }
        /// <summary>
        /// The default "On" is option 1, the second entry, so this Value stands for number 1, while
        /// "Off" would stand for 0.
        /// </summary>
        public static DorreviaParameter Get731(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-31",
                Name = "1001",           //7-31 Process PID Anti Windup
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "On",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "Off",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "On",
                        Value = 1
                    },
                },
                HelpText = "1002",      //PID Anti Windup
            };
        }
        /// <summary>
        /// Offers only two sources, 0 and 1, and the default is option 0. Both option names match
        /// options 0 and 1 of 7-00 exactly.
        /// </summary>
        public static DorreviaParameter Get790(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-90",
                Name = "22369",           //7-90 PID Feedback Source 3
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Motor feedb. P1-02",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "Motor feedb. P1-02",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "24V encoder",
                        Value = 1
                    },
                },
                HelpText = "22368",      //PID Feedback Source 3
            };
        }
        /// <summary>
        /// A scale factor from 0.0000 to 1.0000 with four decimal places and default 0.0150. No
        /// Unit is set in the initializer, so Unit keeps whatever value DorreviaParameter gives it
        /// on construction.
        /// </summary>
        public static DorreviaParameter Get792(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "7-92",
                Name = "22374",             //7-92 PID Feedback 3 Source Scale
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.0000",
                Max = "1.0000",
                Value = "0.0150",
                HelpText = "22377",         //Feedback3 Reference/Feedback Value
            };
        }
    }
}
