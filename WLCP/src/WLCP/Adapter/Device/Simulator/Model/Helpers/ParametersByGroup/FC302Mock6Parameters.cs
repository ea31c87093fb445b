/*
 * Builds fixed definitions for the group 6 parameters of a simulated drive, with one static
 * factory method for each identifier from "6-00" to "6-52". Each method passes the caller's
 * IXmlParser to the DorreviaParameter constructor and fills in the other fields with literals, so
 * calls share only that parser and can run in any order. Numeric settings use
 * ParameterType.CharString with FCDataType.Int16 and store Min, Max, Value and Unit as strings.
 * Choice settings use ParameterType.Listing with FCDataType.ByteString and a list of name/number
 * options.
 */
using WLCP.Core.XmlParser;
using WLCP.Core.Device;
using System.Collections.Generic;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup {
    /// <summary>
    /// Holds only static factory methods, so callers never need an instance.
    /// </summary>
    public class FC302Mock6Parameters {
        /// <summary>
        /// A numeric timeout with range 0 to 99 and default 10, in seconds. Name and HelpText are
        /// numeric string keys rather than display text, and the trailing comments give the wording
        /// they stand for.
        /// </summary>
        public static DorreviaParameter Get600(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-00",
                Name = "1205", //6-00 Live Zero Timeout Time 
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0",
                Max = "99",
                Value = "10",
                Unit = "s",
                HelpText = "1206", //Live Zero Timeout Time
            };
        }
        /// <summary>
        /// For a Listing, Value holds an option's Name text rather than its number, so the default
        /// "Off" corresponds to option 0. The options are numbered 0 to 3 in list order. A new list
        /// is built on each call, so changing one returned parameter's options leaves the others
        /// alone.
        /// </summary>
        public static DorreviaParameter Get601(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-01",
                Name = "1209", //6-01 Live Zero Timeout
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "Off",
                ValueOptions = new List<INameValuePair>(){
                    new NameValuePair() {
                        Name = "Off",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "Freeze output",
                        Value = 1
                    },
                    new NameValuePair() {
                        Name = "Stop",
                        Value = 2
                    },
                    new NameValuePair() {
                        Name = "Jogging",
                        Value = 3
                    },
                },
                HelpText = "1210",      //Live Zero timeout function
            };
        }
        /// <summary>
        /// The low end of the terminal 53 voltage span, from -10.00 to 10.00 V with default 0.07,
        /// written as text with two decimal places.
        /// </summary>
        public static DorreviaParameter Get610(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-10",
                Name = "697",               //6-10 Term.53 Low Voltage
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "-10.00",
                Max = "10.00",
                Value = "0.07",
                Unit = "V",
                HelpText = "698",           //Term.53 Low Reference,Feedb.
            };
        }
        /// <summary>
        /// The high end of the same span: its Min of 0.07 equals the default of 6-10, and its
        /// default of 10.00 is the top of its range.
        /// </summary>
        public static DorreviaParameter Get611(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-11",
                Name = "701",
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.07",
                Max = "10.00",
                Value = "10.00",
                Unit = "V",
                HelpText = "702"
            };
        }
        /// <summary>
        /// Mirrors 6-10 for terminal 54, with range -10.00 to 10.00 V and default 0.07.
        /// </summary>
        public static DorreviaParameter Get620(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-20",
                Name = "717",               //6-20 Term.54 Low Voltage
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "-10.00",
                Max = "10.00",
                Value = "0.07",
                Unit = "V",
                HelpText = "718",           //Term.54 Low Reference,Feedb.
            };
        }
        /// <summary>
        /// The upper counterpart of 6-20, mirroring 6-11 with range 0.07 to 10.00 V and default
        /// 10.00.
        /// </summary>
        public static DorreviaParameter Get621(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-21",
                Name = "713",               //6-21 Term.54 High Voltage
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.07",
                Max = "10.00",
                Value = "10.00",
                Unit = "V",
                HelpText = "714",           //Term.54 High Ref. / Feedb.Value
            };
        }
        /// <summary>
        /// Four output choices numbered 0 to 3; the default Value is the Name text of option 0.
        /// </summary>
        public static DorreviaParameter Get650(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-50",
                Name = "3790",              //6-50 Terminal 42 Output
                Type = ParameterType.Listing,
                DataType = FCDataType.ByteString,
                ConversionIndex = 1,
                Value = "No operation",
                ValueOptions = new List<INameValuePair>() {
                    new NameValuePair() {
                        Name = "No operation",
                        Value = 0
                    },
                    new NameValuePair() {
                        Name = "Actual Position",
                        Value = 1
                    },
                    new NameValuePair() {
                        Name = "Actual Position 4-20mA",
                        Value = 2
                    },
                    new NameValuePair() {
                        Name = "Output frequency",
                        Value = 3
                    },
                },
                HelpText = "3791",          //Terminal 42 Output
            };
        }
        /// <summary>
        /// A percentage from 0.00 to 200.00 whose default sits at the bottom of its range, while
        /// 6-52 uses the same range with default 100.00.
        /// </summary>
        public static DorreviaParameter Get651(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-51",
                Name = "4542",              //6-51 Terminal X42/7 Scale
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "200.00",
                Value = "0.00",
                Unit = "%",
                HelpText = "4543",          //Terminal 42 Output Scale
            };
        }
        /// <summary>
        /// Same 0.00 to 200.00 % range as 6-51, with default 100.00.
        /// </summary>
        public static DorreviaParameter Get652(IXmlParser parser) {
            return new DorreviaParameter(parser) {
                Identifier = "6-52",
                Name = "4546",              //6-52 Terminal X42/7 Scale Max
                Type = ParameterType.CharString,
                DataType = FCDataType.Int16,
                ConversionIndex = 1,
                Min = "0.00",
                Max = "200.00",
                Value = "100.00",
                Unit = "%",
                HelpText = "4547",          //Term. 42 Output Max Scale
            };
        }
    }
}
