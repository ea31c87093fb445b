using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Variable.Formatting;
using System;
using System.Collections.Generic;

namespace GARDEZO.Device.V100.Drive.Data
{
    /// <summary>
    /// Base for leaf items; all values, limits and formatting properties are read through the
    /// factory from the item's reference.
    /// </summary>
    public abstract class V100MenuItem : V100MenuElementBase, IMenuItem
    {
        internal V100MenuItem(IReference indexInParent, IReference index, ICachedDataTableService cachedDataTableService, IDataElementFactory dataElementFactory, ILogger logger)
            : base( indexInParent, index, cachedDataTableService, dataElementFactory, logger)
        {
            Logger.DebugWithFormat("Item {3} created with M{0}T{1}R{2}, parent M{4}T{5}R{6}", index.Module, index.Table, index.Row, MenuIndex, indexInParent == null ? null : indexInParent.Module.ToString(), indexInParent == null ? null : indexInParent.Table.ToString(), indexInParent == null ? null : indexInParent.Row.ToString());
        }

        /// <summary>
        /// Gets the attributes.
        /// </summary>
        public Attributes Attributes
        {
            get
            {
                IVariableValue attributeVariable = DataElementFactory.GetPropertyVariableValue(Reference, "Attributes");

                // Only attribute bit 4 is mapped; all other bits report Attributes.None.
                if (attributeVariable != null && ((int)attributeVariable.ValueAsDouble & 4) != 0)
                {
                    return Attributes.ParameterValueNotSavedOverPowerOff;
                }

                return Attributes.None;
            }
        }

        /// <summary>
        /// Gets the type of the menu item.
        /// </summary>
        public MenuItemType Type { get; protected set; }

        /// <summary>
        /// Gets the value type indicating whether the menu item's value should be handled as a string, a number or a selection from a list.
        /// </summary>
        /// <remarks>
        /// For a String value, either of these editors should be used: a text box.
        /// </remarks>
        public MenuItemValueType ValueType
        {
            get
            {
                // Formatted data types are always custom, whatever the format code.
                if (IecTypeConverter.IsFormattedType(DataType))
                {
                    return MenuItemValueType.Custom;
                }

                ushort formatCode;
                if (UInt16.TryParse(Format, out formatCode))
                {
                    // Numeric format codes below 10 also mark the value as custom.
                    if (formatCode < 10)
                    {
                        return MenuItemValueType.Custom;
                    }
                }

                if (IecTypeConverter.IsNumeric(DataType))
                {
                    // A numeric item with conversion pairs for "Value" is a choice list, otherwise
                    // a plain number.
                    if (GetChoiceList() == null)
                    {
                        return MenuItemValueType.Numeric;
                    }
                    return MenuItemValueType.ChoiceList;
                }
                return MenuItemValueType.String;
            }
        }

        /// <summary>
        /// Gets the maximum value of the menu item.
        /// </summary>
        public IVariableValue Max
        {
            get { return DataElementFactory.GetPropertyVariableValue(Reference, "Max"); }
        }

        /// <summary>
        /// Gets the minimum value of the menu item.
        /// </summary>
        public IVariableValue Min
        {
            get { return DataElementFactory.GetPropertyVariableValue(Reference, "Min"); }
        }

        /// <summary>
        /// Gets the value of the menu item.
        /// </summary>
        public IVariableValue Value
        {
            get { return DataElementFactory.GetPropertyVariableValue(Reference, "Var"); }
        }

        /// <summary>
        /// Gets the default (factory) value of the menu item.
        /// </summary>
        public IVariableValue Default
        {
            get
            {
                // Read-only items report no default value.
                if (Type == MenuItemType.ReadOnlyParameter)
                    return null;

                return DataElementFactory.GetPropertyVariableValue(Reference, "Initial"); 
            }
        }

        /// <summary>
        /// Gets the Trio IEC61131-3 data type of the menu item.
        /// </summary>
        public ushort DataType
        {
            get { return DataElementFactory.GetDataType(Reference); }
        }       

        /// <summary>
        /// Gets the string visible to user indicating the Max/Min/Default/Value unit.
        /// </summary>
        public string Unit
        {
            get
            {
                var choices = UnitChoiceList;

                // Without unit conversion pairs the unit is the plain UnitText; with them, the
                // UnitCPVar value selects the unit name from the list.
                if (choices == null)
                {
                    return this.DataElementFactory.GetPropertyFormattedValue(this.Reference, "UnitText");
                }
                
                var unitProperty = this.DataElementFactory.GetPropertyVariableValue(this.Reference, "UnitCPVar");

                if (unitProperty == null)
                {
                    return null;
                }
                return GetFormattedValue(unitProperty, choices);
            }
        }

        /// <summary>
        /// Gets the unique identifier for the menu item.
        /// </summary>
        public string Identifier
        {
            get
            {
                return DataElementFactory.GetPropertyFormattedValue(Reference, "VarID");
            }
        }

        /// <summary>
        /// Gets a list of available options for this menu item. The list consists of name-value pairs.
        /// </summary>
        /// <param name="arrayIndex">Index to the collection.</param>
        /// <returns>Returns a list of name-value pair objects.</returns>
        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            return DataElementFactory.GetConversionPairs(Reference, "Value");
        }

        private IList<IConversionPair> UnitChoiceList
        {
            get
            {
                return DataElementFactory.GetConversionPairs(Reference, "UnitText");
            }
        }

        /// <summary>
        /// Gets the format string to be used to format a numeric value from the Trio format to string.
        /// </summary>
        /// <example> The value 12345 should be displayed as 123.45; the format string is "#.##".</example>
        /// <example> The value 0.0100 should be displayed as 0.01; the format string is "#.0###"</example>
        public string Format
        {
            get
            {
                var formatProperty = DataElementFactory.GetPropertyFormattedValue(Reference, "Format");
                // A format of "0" is treated as no format.
                return formatProperty == "0" ? null : formatProperty;
            }
        }

        /// <summary>
        /// The number of decimals calculated from the Format.
        /// </summary>
        public byte NumberOfDecimals
        {
            get
            {
                byte decimals = 0;

                // Data types 10 and 11 default to 4 decimals; a numeric format overrides that with
                // its last digit, e.g. format 32 gives 2 decimals.
                if (DataType == 10 || DataType == 11)
                    decimals = 4;

                byte value;
                if (byte.TryParse(Format, out value))
                    decimals = (byte)(value % 10);

                return decimals;
            }
        }

        /// <summary>
        /// Gets the formatted string representation of a property.
        /// </summary>
        /// <param name="value">The property from which the formatted value should be formatted.</param>
        /// <returns>The value as a string including the possible unit.</returns>
        public string GetFormattedValue(MenuItemProperty value)
        {
            IVariableValue valueProperty = null;

            switch (value)
            {
                case MenuItemProperty.Value:
                    valueProperty = this.Value;
                    break;
                case MenuItemProperty.Max:
                    valueProperty = this.Max;
                    break;
                case MenuItemProperty.Min:
                    valueProperty = this.Min;
                    break;
                case MenuItemProperty.Default:
                    valueProperty = this.Default;
                    break;
            }            

            if (valueProperty == null)
            {
                return null;
            }

            // Choice lists take priority; a value not in the list falls back to numeric
            // formatting.
            return GetFormattedValue(valueProperty, GetChoiceList(), Format);
        }

        private string GetFormattedValue(IVariableValue property, IList<IConversionPair> choices, string format = null)
        {
            if (choices == null)
            {
                return property.GetFormattedValue(format);
            }

            foreach (IConversionPair pair in choices)
            {
                // Values are compared as whole numbers after conversion to Int32.
                if (pair.Value == CustomBitConverter.ToInt32(property.ValueAsDouble))
                {
                    return pair.Name;
                }
            }

            return property.GetFormattedValue(Format);
        }
        
        string IMenuElement.MenuIndex
        {
            get
            {
                return this.MenuIndex;
            }
        }

        IReference IDataElement.Reference
        {
            get
            {
                return this.Reference;
            }
        }
    }
}
