/*
 * Wraps a device menu item and its variable value as a parameter value. It formats the value as
 * text, exposes date, time-span and binary views, and yields child values by index. The
 * constructor builds the selectable options from the menu item's visible choice entries,
 * translating names through the XML parser only for enumerations. When no variable value is passed
 * in, the menu item's own value is read on first use and kept.
 */
#region

using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Variable.Formatting;
using WLCP.Adapter.Device.Simulator;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

#endregion


namespace WLCP.Adapter.Device.GARDEZO.Base
{
    public class DeviceParameterValue : IDeviceParameterValue
    {
        #region Private fields

        /// <summary>
        /// Stays null until it is set by the constructor or filled from the menu item on first
        /// read.
        /// </summary>
        private IVariableValue _variableValue;

       

        #endregion Private fields

        #region Public constructor

        public DeviceParameterValue(IMenuItem menuItem, IVariableValue variableValue,
            ParameterType type, string name, IXmlParser parser, byte index = 0)
        {

            MenuItem = menuItem;
            VariableValue = variableValue;
            Type = type;
            
            Index = index;



            _parser = parser;


            // With no choice list for this index, ValueOptions is left null rather than empty, so
            // callers must check for null.
            if (menuItem.GetChoiceList(index) == null)
            {
                return;
            }

            ValueOptions = new List<INameValuePair>();

            foreach (var conversionPair in menuItem.GetChoiceList(index))
            {
                // Hidden choices are left out of the options entirely.
                if (!conversionPair.IsVisible)
                {
                    continue;
                }

                // Enumeration choice names are text ids that are resolved through the parser; for
                // other types the raw name is shown as is.
                var nameValue = type.Equals(ParameterType.Enumeration) ? _parser.GetValueById(conversionPair.Name) : conversionPair.Name;

                ValueOptions.Add(new NameValuePair
                {
                    Name = nameValue,
                    Value = conversionPair.Value
                });
            }
        }

        private IVariableValue VariableValue
        {
            // Falls back to MenuItem.Value only while nothing is held; after the first read the
            // cached reference is returned.
            get => _variableValue ?? (_variableValue = MenuItem.Value);
            set => _variableValue = value;
        }
        #endregion Public constructor

        #region Internal fields

        internal readonly IMenuItem MenuItem;
        internal readonly ParameterType Type;
        internal readonly byte Index;
        private readonly IXmlParser _parser;

        #endregion Internal fields

        #region Public properties

        public string Name => _parser.GetValueById(MenuItem.Text);


        /// <summary>
        /// HEX output is "0x" plus the formatted value, or "0x0" when the raw string is all zeros
        /// (for example "000" trims to nothing). BIN output is "0b" plus the formatted value, and
        /// any other format is returned without a prefix. If the raw string or the format is null,
        /// the value is formatted with no prefix.
        /// </summary>
        public string ValueAsString =>
            VariableValue?.ValueAsString != null && MenuItem?.Format != null
                ? MenuItem.Format.Equals("HEX")
                    ? string.IsNullOrWhiteSpace(VariableValue.ValueAsString.Trim('0'))
                        ? "0x0"
                        : "0x" + (VariableValue.GetFormattedValue(MenuItem.Format))
                    : MenuItem.Format.Equals("BIN")
                        ? "0b" + VariableValue.GetFormattedValue(MenuItem.Format)
                        : VariableValue.GetFormattedValue(MenuItem.Format)
                : VariableValue.GetFormattedValue(MenuItem.Format);

        

        public DateTime? ValueAsDateTime => VariableValue.ValueAsDateTime;


        public TimeSpan? ValueAsTimeSpan => VariableValue.ValueAsTimeSpan;

        public byte[] ValueAsBinary => VariableValue.ValueAsBinary;






        public IDeviceParameterValue this[byte index]
        {
            get
            {
                var value = VariableValue[index];
                // Returns null for a missing or hidden element. Otherwise it returns a new value
                // sharing this menu item, type and parser, and passes the index on so that
                // element's own choice list is used.
                return value != null &&!value.Attributes.HasFlag(VariableAttributes.IsHidden) 
                    ? new DeviceParameterValue(MenuItem, value, Type, value.Name, _parser, index) 
                    : null;
            }
        }

        /// <summary>
        /// Counts the elements of the underlying variable value that the indexer can address.
        /// </summary>
        public int Count => VariableValue.Count;

        public IList<INameValuePair> ValueOptions { get; }


        #endregion Public properties
    }
}
