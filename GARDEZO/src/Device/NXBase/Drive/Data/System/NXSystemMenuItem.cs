/*
 * System parameter leaf in a menu, built from one row of the system table. Its Reference comes
 * from the row's NCDRIVEID, parsed as a short and converted by IdConverter.ConvertToSystemId. Min,
 * Max and Default are decoded lazily from binary strings in the MIN, MAX and INITIAL columns,
 * using DataType and the endianness flag. Unit is looked up in the firmware text table, and Value
 * is read live through the variable value service. DataType, the attributes and Unit are cached
 * after their first successful read.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.System
{
    using Common.Utils.Conversion;
    using Core.Common.Reference;
    using Core.Common.Variable;
    using Core.Device.Identification;
    using Core.Drive.Data;
    using Core.Platform.Data.Collection;
    using Core.Platform.Data.DataTable;
    using Core.Variable;
    using Core.Variable.Formatting;
    using Variable;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;

    public class NXSystemMenuItem : NXSystemMenuElement, IMenuItem
    {
        private readonly IDataTableRow _systemTableRow;
        private readonly IDataTable _fwTextsTable;
        private readonly IVariableValueService _variableValueService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly bool _isLittleEndian;

        private IVariableValue _min;
        private IVariableValue _max;
        private IVariableValue _default;
        private string _unit;
        private ushort _dataType;

        public NXSystemMenuItem(IDataTableRow systemTableRow, IDataTable fwTextsTable, IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian)
            : base(systemTableRow)
        {
            _systemTableRow = systemTableRow;
            _fwTextsTable = fwTextsTable;
            _variableValueService = variableValueService;
            _referenceFactory = referenceFactory;
            _isLittleEndian = isLittleEndian;
        }

        public override bool IsMenu => false;

        public Attributes Attributes { get; private set; }
        public MenuItemType Type => MenuItemType.SystemParameter;

        public MenuItemValueType ValueType
        {
            get
            {
                // Numeric IEC types give Numeric, because GetChoiceList here returns null; every
                // other type gives String.
                if (IecTypeConverter.IsNumeric(DataType))
                {
                    return GetChoiceList() == null ? MenuItemValueType.Numeric : MenuItemValueType.ChoiceList;
                }

                return MenuItemValueType.String;
            }
        }

        /// <summary>
        /// Cached once created. A null result from an empty column isn't cached, so the column is
        /// read again on later accesses.
        /// </summary>
        public IVariableValue Min => _min ?? (_min = CreateAttribute("MIN", _systemTableRow));
        public IVariableValue Max => _max ?? (_max = CreateAttribute("MAX", _systemTableRow));
        public IVariableValue Value
        {
            get
            {
                var value = _variableValueService.GetVariableValue(Reference, DataType, Format);
                return !value.Ok ? null : value.Value;
            }
        }
        public IVariableValue Default => _default ?? (_default = CreateAttribute("INITIAL", _systemTableRow));

        public ushort DataType
        {
            get
            {
                // Same lazy cache as in option items: 0 means not yet read.
                if (_dataType != 0)
                    return _dataType;

                return _dataType = Convert.ToUInt16(_systemTableRow["TYPE"]);
            }
        }

        public string Unit
        {
            get
            {
                // Cached only when a match is found. With no row whose TextIndex equals
                // UNITTEXTINDEX, the getter returns null and repeats the lookup next time.
                if (_unit != null)
                    return _unit;

                var unitIndex = _systemTableRow["UNITTEXTINDEX"].ToString();
                var unitRow = _fwTextsTable.Rows.Select("TextIndex", unitIndex, SelectQuery.Equals);

                if (unitRow.Count > 0)
                    return _unit = unitRow[0]["English"].ToString();

                return null;
            }
        }

        public string Identifier => $"{_systemTableRow["ID"]}";
        private short NCDriveIdentifier
        {
            get
            {
                short nc;
                // A missing or non-numeric NCDRIVEID leaves nc at 0, which is then converted like
                // any other id.
                short.TryParse(_systemTableRow["NCDRIVEID"].ToString(), out nc);
                return nc;
            }
        }
        private short SystemIdentifier => IdConverter.ConvertToSystemId(NCDriveIdentifier);

        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            return null;
        }

        public string Format => null;
        public byte NumberOfDecimals => 0;

        public string GetFormattedValue(MenuItemProperty value)
        {
            IVariableValue property = null;

            switch (value)
            {
                case MenuItemProperty.Value:
                    property = Value;
                    break;
                case MenuItemProperty.Max:
                    property = Max;
                    break;
                case MenuItemProperty.Min:
                    property = Min;
                    break;
                case MenuItemProperty.Default:
                    property = Default;
                    break;
            }

            if (property == null)
                return null;

            // GetChoiceList returns null here, so the private overload formats the value directly.
            return GetFormattedValue(property, GetChoiceList(0), Format);
        }

        public override IReference Reference
        {
            get
            {
                // Passes true and no slot number, unlike option items, which pass false and their
                // slot.
                return _referenceFactory.CreateHmiIndexReference(SystemIdentifier, true);
            }
        }

        /// <summary>
        /// With choices, returns the name whose Value equals the property's double converted by
        /// CustomBitConverter.ToInt32; a value of 2.0 returns the choice with Value 2. No match
        /// falls back to formatting with Format, which is null in this class.
        /// </summary>
        private string GetFormattedValue(IVariableValue property, IList<IConversionPair> choices, string format = null)
        {
            if (choices == null)
                return property.GetFormattedValue(format);

            foreach (var choice in choices)
            {
                if (choice.Value == CustomBitConverter.ToInt32(property.ValueAsDouble))
                    return choice.Name;
            }

            return property.GetFormattedValue(Format);
        }

        private IVariableValue CreateAttribute(string columnName, IDataTableRow tableRow)
        {
            // A missing or empty column gives null. Otherwise IecTypeConverter decodes the string
            // into bytes for DataType in the _isLittleEndian byte order, and reading DataType here
            // triggers the TYPE parse if it hasn't happened yet. If decoding throws, the raw
            // string is kept in an NXStaticVariableValue instead, so a malformed attribute still
            // yields a value.
            var binaryString = tableRow[columnName].ToString();
            if (string.IsNullOrEmpty(binaryString))
                return null;

            try
            {
                var data = IecTypeConverter.GetBinaryValue(binaryString, DataType, _isLittleEndian);

                return new NXVariableValue(DataType, _isLittleEndian, data);
            }
            catch
            {
                return new NXStaticVariableValue(binaryString, DataType, _isLittleEndian);

            }
        }
    }
}
