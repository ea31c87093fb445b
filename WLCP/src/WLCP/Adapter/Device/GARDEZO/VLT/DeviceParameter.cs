/*
 * Adapts a drive menu item to the device parameter interfaces, working out almost everything once
 * in the constructor. The constructor derives a dashed identifier, picks a parameter type from the
 * item's format, value type and data type, and sets the read-only and array flags. It then formats
 * min and max, builds the current value wrapper and collects the visible choices. Name and help
 * text are looked up through the parser on every read, and the numeric limits are read live from
 * the item.
 */
using GARDEZO.Core.Drive.Data;
using System.Collections.Generic;
using WLCP.Adapter.Device.Simulator;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class DeviceParameter : IDeviceParameter, IDeviceNameValueParameter
    {
        internal readonly IMenuItem Item;
        private readonly IXmlParser _parser;

        public DeviceParameter(IMenuItem item, IXmlParser parser)
        {
            _parser = parser;
            Item = item;
            Identifier = ParseIdentifier(Item.Identifier);
            Unit = Item.Unit;
            DecimalCount = Item.NumberOfDecimals;
            // BIN or HEX formatting overrides the value type, so such items are always treated as
            // strings.
            if (Item.Format != null && (Item.Format.Equals("BIN") || Item.Format.Equals("HEX")))
            {
                Type = ParameterType.String;
            }
            else
            {
                switch (Item.ValueType)
                {
                    // This guarded case must stay above the plain Numeric case or it would never
                    // match. Numeric data type 1 becomes boolean, except the item with identifier
                    // "13", which is treated as a string.
                    case MenuItemValueType.Numeric when Item.DataType == 1:
                        Type = ((Item.Identifier != null) && Item.Identifier.Equals("13")) ? ParameterType.String : ParameterType.Boolean;
                        break;
                    case MenuItemValueType.Numeric:
                        Type = ParameterType.Decimal;
                        break;
                    case MenuItemValueType.ChoiceList:

                        // Choice lists with data type 10 become integers; every other choice list
                        // becomes a string.
                        Type = (Item.DataType == 10) ? ParameterType.Integer : ParameterType.String;
                        break;
                    case MenuItemValueType.String:
                    case MenuItemValueType.Custom:
                        // For string and custom items, data types 12, 50, 52, 53 and 54 select
                        // address, date and time types. Any other data type gives a read-only
                        // string. A value type not listed in the outer switch leaves Type at the
                        // enum's default.
                        switch (Item.DataType)
                        {
                            case 12:
                            case 50:
                                Type = ParameterType.IpAddress;
                                break;
                            case 52:
                                Type = ParameterType.EthernetAddress;
                                break;
                            case 53:
                                Type = ParameterType.Date;
                                break;
                            case 54:
                                Type = ParameterType.Time;
                                break;
                            default:
                                IsReadOnly = true;
                                Type = ParameterType.String;
                                break;
                        }
                        break;
                }
            }
            // Any last parameter index above zero marks the item as an array.
            IsArray = Item.Reference.LastParameterIndex > 0;

            // This only adds read-only status; it never clears the flag set by the default branch
            // above.
            if(Item.Type == MenuItemType.ReadOnlyParameter)
            {
                IsReadOnly = true;
            }
            Formatter = Item.Format;
            Min = Item.GetFormattedValue(MenuItemProperty.Min);
            Max = Item.GetFormattedValue(MenuItemProperty.Max);

            Value = new Base.DeviceParameterValue(Item, null, Type, Item.Text, _parser);

            // Items without a choice list leave ValueOptions null rather than empty.
            if(Item.GetChoiceList() == null) return;

            ValueOptions = new List<INameValuePair>();
            foreach (var pair in Item.GetChoiceList())
            {
                if (pair.IsVisible)
                {
                    // Hidden choices are skipped, and each choice name is resolved through the
                    // parser.
                    ValueOptions.Add(new NameValuePair() { Name = _parser.GetValueById(pair.Name), Value = pair.Value });
                }
            }
        }
        public bool IsArray { get; }
        public string Identifier { get; }
        public string Name => _parser.GetValueById(Item.Text);
        public string HelpText => _parser.GetValueById(Item.HelpText);
        public string Unit { get; }
        public ParameterType Type { get; }
        public bool IsReadOnly { get; }
        public string Min { get; }
        public string Max { get; }
        /// <summary>
        /// Falls back to 0 when the item has no Min or Max, which cannot be told apart from a real
        /// zero limit.
        /// </summary>
        public double NumericMin => Item.Min?.ValueAsDouble ?? 0;
        public double NumericMax => Item.Max?.ValueAsDouble ?? 0;
        public int DecimalCount { get; }
        public string Formatter { get; }
        public IDeviceParameterValue Value { get; }
        public IList<INameValuePair> ValueOptions { get; }


        /// <summary>
        /// Inserts a dash before the last two characters, padding short ids with "0-": "5" gives
        /// "0-05", "12" gives "0-12", "123" gives "1-23" and "1234" gives "12-34". An empty string
        /// reaches the default branch with index -2, and Insert throws.
        /// </summary>
        private static string ParseIdentifier(string identifier)
        {
            var length = identifier.Length;
            switch (length)
            {
                case 1:
                    return identifier.Insert(length - 1, "0-0");
                case 2:
                    return identifier.Insert(length - 2, "0-");
                default:
                    return identifier.Insert(length - 2, "-");
            }
        }
    }
}
