/*
 * Abstract leaf of the VCN menu tree that gets one drive variable's metadata and live value from
 * exported data tables. Its item row is found by the app-nodes Var and VarInstance columns, and
 * from that row come min, max, format, unit, the visibility lock and the conversion-pair key that
 * maps numbers to choice texts. Min, Max, Default, Unit, the choice list and the item row are
 * cached once a lookup returns non-null. Value, by contrast, is read from the variable value
 * service on every access. GetFormattedValue picks one of these properties and renders it as a
 * matching choice text or with the item's format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.NXBase.Drive.Data.Base;
using GARDEZO.Device.NXBase.Variable;
using GARDEZO.Core.Common.Return;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Device.NXBase.Drive.Data.VCN
{
    public abstract class NXVCNMenuItem : NXVCNMenuElement, IMenuItem
    {
        /// <summary>
        /// Table of item rows; subclasses pass either the parameter table or the value table here.
        /// </summary>
        private readonly IDataTable _itemTable;
        private readonly IDataTable _convPairsTable;
        private readonly IDataTable _fwTextsTable;
        private readonly IDataTable _appTextsTable;
        /// <summary>
        /// Filled by ItemTableRow on the first match; while nothing matches it stays null and the
        /// search runs again on each access.
        /// </summary>
        private IDataTableRow _itemRow;
        private IVariableValue _min = null;
        private IVariableValue _max = null;
        private IVariableValue _default = null;
        private string _unit = null;
        private IList<IConversionPair> _conversionPairs = null;
        public NXVCNMenuItem(IDataTableRow appNodesTableRow, IDataTable itemTable, IDataTable varsTable, IDataTable convPairsTable,
            IDataTable fwTextsTable, IDataTable appTextsTable,
            IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian)
            : base(appNodesTableRow, varsTable, variableValueService, referenceFactory, isLittleEndian)
        {
            _itemTable = itemTable;
            _convPairsTable = convPairsTable;
            _fwTextsTable = fwTextsTable;
            _appTextsTable = appTextsTable;
        }

        public abstract MenuItemType Type { get; }

        public Attributes Attributes { get; private set; }
        /// <summary>
        /// A numeric data type becomes a choice list when the item has conversion pairs, and a
        /// plain number otherwise; any non-numeric type is treated as a string.
        /// </summary>
        public MenuItemValueType ValueType
        {
            get
            {
                if (IecTypeConverter.IsNumeric(DataType))
                {
                    // empty list of conversion pairs
                    if (GetChoiceList() == null)
                        return MenuItemValueType.Numeric;
                    else
                        return MenuItemValueType.ChoiceList;
                }
                return MenuItemValueType.String;
            }
        }

        public IVariableValue Min
        {
            get
            {
                // The Min column is either a constant encoded in the item's data type, or a
                // variable name that is read from the drive when MinInstance is filled in. A null
                // result is not cached, so the lookup is retried on the next access.
                if (_min == null)
                    _min = GetVariableValue("Min", "MinInstance", ItemTableRow);
                return _min;
            }
        }
        public IVariableValue Max
        {
            get
            {
                if (_max == null)
                    _max = GetVariableValue("Max", "MaxInstance", ItemTableRow);
                return _max;
            }
        }
        public IVariableValue Value
        {
            get
            {
                // Read live with the item's reference, data type and format. A failed read gives
                // null instead of throwing.
                IServiceReturn<IVariableValue> ret = VariableValueService.GetVariableValue(Reference, DataType, Format);
                if (!ret.Ok)
                {
                    return null;
                }
                return ret.Value;
            }
        }
        public IVariableValue Default
        {
            get
            {
                // No instance column is passed, so Initial is always decoded as a constant in the
                // item's own data type.
                if (_default == null)
                    _default = GetVariableValue("Initial", null, VarTableRow);
                return _default;
            }
        }
        public string Unit
        {
            get
            {
                if (_unit != null)
                    return _unit;
                // The UnitTextSource column chooses the application or firmware text table; any
                // other value, including empty, means the item has no unit.
                IDataTable texts = SelectTextTable(ItemTableRow["UnitTextSource"]?.ToString());
                if (texts == null)
                {
                    // Unit is null if it is not defined in Data Table.
                    return null;
                }
                // The English text of the first row with a matching TextIndex is cached; if no row
                // matches, null is returned and not cached.
                IDataTableRowCollection unitTextRows = texts.Rows.Select("TextIndex", ItemTableRow["UnitTextIndex"]?.ToString(), SelectQuery.Equals);
                if (unitTextRows.Count > 0)
                    return _unit = unitTextRows[0]["English"]?.ToString();
                return null;
            }
        }
        public string Identifier { get { return $"{ItemTableRow["VarID"]}"; } }

        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            if (_conversionPairs != null)
                return _conversionPairs;

            IList<IConversionPair> choices = new List<IConversionPair>();
            // no conversion pairs
            if (string.IsNullOrEmpty(ItemTableRow["ConvPairTable"]?.ToString()))
                return null;

            // Every row whose ConvPairTable column equals the item's key becomes one choice, kept
            // in table row order.
            IDataTableRowCollection convPairsRows = _convPairsTable.Rows.Select("ConvPairTable", ItemTableRow["ConvPairTable"]?.ToString(), SelectQuery.Equals);
            // no conversion pairs
            if (convPairsRows.Count <= 0)
                return null;

            foreach (IDataTableRow convPairsRow in convPairsRows)
            {
                // Each pair's text is found like the unit text, using that pair's own text source
                // and text index.
                IDataTableRowCollection textsRows = SelectTextTable(convPairsRow["TextSource"]?.ToString()).Rows.Select("TextIndex", convPairsRow["TextIndex"]?.ToString(), SelectQuery.Equals);
                // The Value column must parse as an int; it becomes the choice value, and the
                // English text becomes its name.
                choices.Add(new NXConversionPair(int.Parse(convPairsRow["Value"].ToString()), textsRows[0]["English"]?.ToString()));
                
            }
            return _conversionPairs = choices;
        }

        public string Format
        {
            get
            {
                byte val;
                if (ItemTableRow == null)
                    return null;
                // A Format column that parses as a byte is used as it stands. Otherwise Format
                // names a constant or a runtime variable, and that value as a string is the
                // format.
                if (byte.TryParse(ItemTableRow["Format"]?.ToString(), out val))
                {
                    return val.ToString();
                }
                IVariableValue format = GetVariableValue("Format", "FormatInstance", ItemTableRow);
                if (format != null)
                    return format.ValueAsString;
                return null;
            }
        }

        public byte NumberOfDecimals
        {
            get
            {
                byte decimals = 0;
                byte format;
                if (byte.TryParse(this.Format, out format))
                {
                    // The last decimal digit of the format gives the decimal count: format 52
                    // gives 2 decimals. A missing format, or one that does not parse as a byte,
                    // gives 0.
                    decimals = (byte)(format % 10);
                }
                return decimals;
            }
        }

        public string GetFormattedValue(MenuItemProperty value)
        {
            IVariableValue property = null;
            // Any property other than these four leaves property null, so the method returns null.
            switch (value)
            {
                case MenuItemProperty.Value:
                    property = this.Value;
                    break;
                case MenuItemProperty.Max:
                    property = this.Max;
                    break;
                case MenuItemProperty.Min:
                    property = this.Min;
                    break;
                case MenuItemProperty.Default:
                    property = this.Default;
                    break;
            }
            if (property == null)
                return null;

            return GetFormattedValue(property, this.GetChoiceList(), this.Format);
        }

        public override string HelpText { get { return $"{ItemTableRow["Comments"]}"; } }

        private string GetFormattedValue(IVariableValue property, IList<IConversionPair> choices, string format = null)
        {
            // Format
            if (choices == null)
                return property.GetFormattedValue(format);

            // Choicelist
            foreach (IConversionPair choice in choices)
            {
                // The value is converted to an int before it is compared with each choice. If no
                // choice matches, the raw value is formatted with the item's format.
                if (choice.Value == CustomBitConverter.ToInt32(property.ValueAsDouble))
                    return choice.Name;
            }
            return property.GetFormattedValue(this.Format);
        }
        public override IReference Reference
        {
            get
            {
                // A VarIndex in the variable row gives an HMI index reference. Without one, the
                // item's VarID is parsed as a short and used as an identifier reference.
                if (VarTableRow["VarIndex"] != null)
                {
                    short index = Convert.ToInt16(VarTableRow["VarIndex"]);
                    return ReferenceFactory.CreateHmiIndexReference(index, false);
                }
                return ReferenceFactory.CreateHmiIdentifierReference(Convert.ToInt16(Identifier));
            }
        }

        public override bool IsMenu
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Maps a text source name to its text table; any unknown name gives null.
        /// </summary>
        private IDataTable SelectTextTable(string sourceName)
        {
            switch (sourceName)
            {
                case "Application":
                    return _appTextsTable;
                case "Firmware":
                    return _fwTextsTable;
                default:
                    return null;
            }
        }

        private IDataTableRow ItemTableRow
        {
            get
            {
                if (_itemRow != null)
                    return _itemRow;
                IDataTableRowCollection rows = _itemTable.Rows.Select("Var", AppNodesTableRow["Var"]?.ToString(), SelectQuery.Equals).
                    Select("VarInstance", AppNodesTableRow["VarInstance"]?.ToString(), SelectQuery.Equals);
                if (rows.Count > 0)
                    return _itemRow = rows[0];
                return null;
            }
        }

        public override bool IsVisible
        {
            get
            {
                // The base check hides the item when an ancestor is hidden or its Conceal value is
                // nonzero. In addition, a nonzero VisibleLock value hides it, while a missing lock
                // leaves it visible.
                if (!base.IsVisible)
                    return false;

                IVariableValue varLock = GetVariableValue("VisibleLock", "VisibleLockInstance", ItemTableRow);
                if (varLock == null)
                    return true;

                return varLock.ValueAsDouble == 0;
            }
        }
    }


}
