/*
 * Builds a parameter view from a menu item in the constructor. It copies the item's descriptive
 * fields and maps the item's value type and data type to a ParameterType. It then derives the
 * read-only and array flags, formats the limits and wraps the current value. NumericMin and
 * NumericMax read the item on each access, so they follow later changes to its limits. The other
 * properties are fixed at construction. ValueOptions stays null unless the item has a choice list.
 */
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Adapter.Device.GARDEZO.Base;
using WLCP.Adapter.Device.Simulator;
using WLCP.Core.XmlParser;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.Collection;

namespace WLCP.Adapter.Device.GARDEZO.Welvovia
{
    public class DeviceParameter : IDeviceParameter, IDeviceNameValueParameter
    {
        internal readonly IMenuItem Item;
        private readonly IXmlParser _parser;

        public DeviceParameter(IMenuItem item, IXmlParser parser)
        {
            _parser = parser;

            Item = item;

            Identifier = Item.MenuIndex;
            Name = Item.Text;
            HelpText = Item.HelpText;
            Unit = Item.Unit;
            DecimalCount = Item.NumberOfDecimals;
            
            // A value type outside these four cases leaves Type at default(ParameterType), and
            // IsReadOnly is then set only by the item-type check below.
            switch (Item.ValueType)
            {
                case MenuItemValueType.ChoiceList:
                    Type = ParameterType.Discrete;
                    break;
                case MenuItemValueType.Numeric:
                    Type = ParameterType.Continuous;
                    break;
                case MenuItemValueType.String:
                    // A string item maps to Id only when its data type is 10; any other data type
                    // gives None.
                    Type = Item.DataType == 10 ? ParameterType.Id : ParameterType.None;
                    break;
                case MenuItemValueType.Custom:
                    // Data types 50, 52, 53 and 54 map to an IO kind. Any other data type, for
                    // example 51, gives None and also marks the parameter read-only.
                    switch (Item.DataType)
                    {
                        case 50:
                            Type = ParameterType.VirtualIO;
                            break;
                        case 52:
                            Type = ParameterType.AnalogIO;
                            break;
                        case 53:
                            Type = ParameterType.DigitalIO;
                            break;
                        case 54:
                            Type = ParameterType.DriveIO;
                            break;
                        default:
                            IsReadOnly = true;
                            Type = ParameterType.None;
                            break;
                    }
                    break;
            }

            // An item counts as an array whenever its value collection has at least one entry, and
            // a count of zero gives false.
            IsArray = Item.Value.Count>0;

            // Any item whose type is not a writable parameter is read-only, whatever its value type is.
            if (Item.Type != MenuItemType.Parameter)
            {
                IsReadOnly = true;
            }

            Formatter = Item.Format;
            // Min and Max hold the item's formatted text, while NumericMin and NumericMax below
            // give plain numbers.
            Min = Item.GetFormattedValue(MenuItemProperty.Min);
            Max = Item.GetFormattedValue(MenuItemProperty.Max);

            // The value wrapper is built only after Type is settled, because Type is passed into
            // it.
            Value = new Base.DeviceParameterValue(Item, Item.Value, Type, Item.Text, _parser);

            // Without a choice list the constructor returns here, leaving ValueOptions null.
            // Otherwise each option's name and value are copied into a new pair.
            if (Item.GetChoiceList() == null)
            {
                return;
            }

            ValueOptions = new List<INameValuePair>();
            foreach (var option in Item.GetChoiceList())
            {
                ValueOptions.Add(new NameValuePair{Name = option.Name, Value = option.Value});
            }
        }

        public bool IsArray { get; }
        public string Identifier { get; }
        public string Name { get; }
        public string HelpText { get; }
        public string Unit { get; }
        public ParameterType Type { get; }
        public bool IsReadOnly { get; }
        public string Min { get; }
        public string Max { get; }
        /// <summary>
        /// A missing limit reads as 0, so an unset minimum and a real minimum of 0 give the same
        /// result here.
        /// </summary>
        public double NumericMin => Item.Min == null ? 0 : Item.Min.ValueAsDouble;
        public double NumericMax => Item.Max == null ? 0 : Item.Max.ValueAsDouble;
        public int DecimalCount { get; }
        public string Formatter { get; }
        public IDeviceParameterValue Value { get; }
        public IList<INameValuePair> ValueOptions { get; }
    }
}
