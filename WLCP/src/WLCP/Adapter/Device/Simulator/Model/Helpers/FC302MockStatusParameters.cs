/*
 * Supplies read-only parameters for the simulated device's status view: five numeric readings with
 * random values, a choice list of the same readings after a leading text entry, and four fixed
 * text entries. Each numeric reading sets RandomSeed equal to its Max, and its value is drawn from
 * [0, RandomSeed) before formatting. GetStatusParameters reassigns the five static ParameterNNN
 * properties on each call and returns a list holding those same instances.
 * StatusParameterChoiceList stays null until CreateStatusParameterChoiceList runs.
 */
using System;
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers
{
    public static class FC302MockStatusParameters
    {
        /// <summary>
        /// Assigned only by CreateStatusParameterChoiceList, which replaces the whole list each
        /// time. The private setter stops other classes from reassigning it.
        /// </summary>
        public static List<IDeviceParameter> StatusParameterChoiceList { get; private set; }

        /// <summary>
        /// Empty static constructor, so every static property starts out null until something
        /// assigns it.
        /// </summary>
        static FC302MockStatusParameters()
        { }

        /// <summary>
        /// Holds the 16-17 reading after GetStatusParameters runs. If outside code replaces it,
        /// lists already returned still hold the old instance.
        /// </summary>
        public static DorreviaParameter Parameter020 { get; set; }

        /// <summary>
        /// Holds the 16-14 reading after GetStatusParameters runs.
        /// </summary>
        public static DorreviaParameter Parameter021 { get; set; }

        /// <summary>
        /// Holds the 16-10 reading after GetStatusParameters runs.
        /// </summary>
        public static DorreviaParameter Parameter022 { get; set; }

        /// <summary>
        /// Holds the 16-13 reading after GetStatusParameters runs.
        /// </summary>
        public static DorreviaParameter Parameter023 { get; set; }

        /// <summary>
        /// Holds the 16-02 reading after GetStatusParameters runs.
        /// </summary>
        public static DorreviaParameter Parameter024 { get; set; }

        /// <summary>
        /// Makes a new Random seeded from the clock's tick count cast to int and scales its draw by
        /// value. For example, a draw of 0.4567 with value 5 gives 2.2835, which "F" prints with
        /// the culture's default decimal digits, such as 2.28. A draw of 0.4951 with value 1500
        /// gives 742.65, which "#" rounds to 743.
        /// </summary>
        private static string GetRandomValue(double value, bool showDecimals)
        {
            var rnd = new Random((int)DateTime.Now.Ticks);
            // NextDouble is in [0, 1), so the product lies in [0, value).
            value = rnd.NextDouble() * value;
            return value.ToString(showDecimals ? "F" : "#");
        }

        /// <summary>
        /// Builds the five readings and stores each in its static property. It then sets every
        /// Value again through UpdateValue, so each returned value comes from a second draw.
        /// Calling this again replaces the instances held in the properties, but lists returned
        /// earlier keep the old ones.
        /// </summary>
        public static List<IDeviceParameter> GetStatusParameters(IXmlParser parser)
        {
            // This is the only whole-number reading. It is built with showDecimals false, and
            // UpdateValue keeps it that way by matching identifier 16-17.
            Parameter020 = new DorreviaParameter(parser)
            {
                Identifier = "16-17",
                Name = "3458",
                DataType = FCDataType.Int16,
                ConversionIndex = -1,
                Unit = "RPM",
                Min = "0",
                Max = "1500",
                Value = GetRandomValue(1500, false),
                IsReadOnly = true,
                Type = ParameterType.Decimal,
                RandomSeed = 1500
            };
            // Unlike the other four readings, this one sets no ConversionIndex, so it keeps the
            // DorreviaParameter default.
            Parameter021 = new DorreviaParameter(parser)
            {
                Identifier = "16-14",
                Name = "1049",
                Value = GetRandomValue(1, true),
                Unit = "A",
                Min = "0",
                Max = "1",
                DataType = FCDataType.UInt8,
                IsReadOnly = true,
                Type = ParameterType.Decimal,
                RandomSeed = 1
            };
            Parameter022 = new DorreviaParameter(parser)
            {
                Identifier = "16-10",
                Name = "1053",
                Min = "0",
                Max = "5",
                DataType = FCDataType.UInt32,
                ConversionIndex = -2,
                Value = GetRandomValue(5, true),
                Unit = "kW",
                IsReadOnly = true,
                Type = ParameterType.Decimal,
                RandomSeed = 5
            };
            Parameter023 = new DorreviaParameter(parser)
            {
                Identifier = "16-13",
                Name = "1045",
                Min = "0",
                Max = "9",
                DataType = FCDataType.UInt32,
                ConversionIndex = 1,
                Value = GetRandomValue(9, true),
                Unit = "Hz",
                IsReadOnly = true,
                Type = ParameterType.Decimal,
                RandomSeed = 9
            };
            Parameter024 = new DorreviaParameter(parser)
            {
                Identifier = "16-02",
                Name = "1033",
                Min = "0",
                Max = "10",
                DataType = FCDataType.UInt16,
                ConversionIndex = 0,
                Value = GetRandomValue(10, true),
                Unit = "%",
                IsReadOnly = true,
                Type = ParameterType.Decimal,
                RandomSeed = 10
            };
            // This list order is the order callers see: 16-17, 16-14, 16-10, 16-13, 16-02.
            var parameters = new List<IDeviceParameter>
            {
                Parameter020,
                Parameter021,
                Parameter022,
                Parameter023,
                Parameter024
            };

            foreach (var parameter in parameters)
            {
                // The cast holds because every item in this list is a DorreviaParameter built
                // above.
                UpdateValue((DorreviaParameter)parameter);
            }
            return parameters;
        }

        /// <summary>
        /// Rebuilds the choice list from new objects each time. A text entry with an empty
        /// Identifier comes first, followed by five readings with the same settings as in
        /// GetStatusParameters. These are separate instances, each with a value drawn once and no
        /// UpdateValue pass.
        /// </summary>
        public static void CreateStatusParameterChoiceList(IXmlParser parser)
        {
            StatusParameterChoiceList = new List<IDeviceParameter>
            {
                new DorreviaParameter(parser)
                {
                    Identifier = "",
                    Name = "3297",
                    DataType=FCDataType.Text,
                    ConversionIndex = -1,
                    Unit = "",
                    Min = "",
                    Max = "",
                    Value = "",
                    IsReadOnly = true,
                    Type=ParameterType.LongtTxt
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "16-17",
                    Name = "3458",
                    DataType = FCDataType.Int16,
                    ConversionIndex = -1,
                    Unit = "RPM",
                    Min = "0",
                    Max = "1500",
                    Value = GetRandomValue(1500, false),
                    IsReadOnly = true,
                    Type = ParameterType.Decimal,
                    RandomSeed = 1500
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "16-14",
                    Name = "1049",
                    Value = GetRandomValue(1, true),
                    Unit = "A",
                    Min = "0",
                    Max = "1",
                    DataType = FCDataType.UInt8,
                    IsReadOnly = true,
                    Type = ParameterType.Decimal,
                    RandomSeed = 1
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "16-10",
                    Name = "1053",
                    Min = "0",
                    Max = "5",
                    DataType = FCDataType.UInt32,
                    ConversionIndex = -2,
                    Value = GetRandomValue(5, true),
                    Unit = "kW",
                    IsReadOnly = true,
                    Type = ParameterType.Decimal,
                    RandomSeed = 5
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "16-13",
                    Name = "1045",
                    Min = "0",
                    Max = "9",
                    DataType = FCDataType.UInt32,
                    ConversionIndex = 1,
                    Value = GetRandomValue(9, true),
                    Unit = "Hz",
                    IsReadOnly = true,
                    Type = ParameterType.Decimal,
                    RandomSeed = 9
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "16-02",
                    Name = "1033",
                    Min = "0",
                    Max = "10",
                    DataType = FCDataType.UInt16,
                    ConversionIndex = 0,
                    Value = GetRandomValue(10, true),
                    Unit = "%",
                    IsReadOnly = true,
                    Type = ParameterType.Decimal,
                    RandomSeed = 10
                }
            };
        }

        /// <summary>
        /// Returns four fixed text entries (15-40, 15-41, 15-42, 15-44), built new on each call.
        /// Nothing here is random, and no static state is touched.
        /// </summary>
        public static List<IDeviceParameter> GetDriveProfileParameters(IXmlParser parser)
        {
            var parameters = new List<IDeviceParameter>
            {
                new DorreviaParameter(parser)
                {
                    Identifier = "15-40",
                    Name = "1185",
                    DataType=FCDataType.Text,
                    ConversionIndex = -1,
                    Unit = "",
                    Value = "FC-302",
                    IsReadOnly = true,
                    Type=ParameterType.LongtTxt
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "15-41",
                    Name = "1189",
                    DataType=FCDataType.Text,
                    ConversionIndex = -1,
                    Unit = "",
                    Value = "PK75: 0.75kW",
                    IsReadOnly = true,
                    Type=ParameterType.LongtTxt
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "15-42",
                    Name = "1405",
                    DataType=FCDataType.Text,
                    ConversionIndex = -1,
                    Unit = "",
                    Value = "T2: 3 X 200-240VAC",
                    IsReadOnly = true,
                    Type=ParameterType.LongtTxt
                },
                new DorreviaParameter(parser)
                {
                    Identifier = "15-44",
                    Name = "1197",
                    DataType=FCDataType.Text,
                    ConversionIndex = -1,
                    Unit = "",
                    Value = "FC-302P2K2T2E20H1XGXXXSXXXXAXBXCXXXXDX",
                    IsReadOnly = true,
                    Type=ParameterType.LongtTxt
                }
            };

            return parameters;
        }

        /// <summary>
        /// Redraws a reading's value, using RandomSeed as the scale. Entries with a null or empty
        /// Identifier are left unchanged. For example, RandomSeed 9 on 16-13 yields a decimal
        /// string below 9.
        /// </summary>
        private static void UpdateValue(DorreviaParameter parameter)
        {
            if (string.IsNullOrEmpty(parameter.Identifier))
            {
                return;
            }
            // string.Equals(string) compares ordinally, so only the exact text 16-17 turns
            // decimals off.
            var showDecimal = !parameter.Identifier.Equals("16-17");
            parameter.Value = GetRandomValue(parameter.RandomSeed, showDecimal);
        }
    }


}
