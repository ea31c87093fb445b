/*
 * Option-board parameter leaf in a menu. Its Reference is built from the row's INDEX and the board
 * slot, and Value reads the live value on each access through the variable value service, using
 * that reference, DataType and Format. DataType is parsed from the TYPE column on first use and
 * then cached. Text, index and visibility come from NXOptionMenuElement.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.Option
{
    using Core.Common.Reference;
    using Core.Common.Variable;
    using Core.Drive.Data;
    using Core.Platform.Data.Collection;
    using Core.Platform.Data.DataTable;
    using Core.Variable;
    using Core.Variable.Formatting;
    using Core.DataTable;
    using global::System;
    using global::System.Collections.Generic;

    public class NXOptionMenuItem : NXOptionMenuElement, IMenuItem
    {
        private readonly byte _slotNumber;
        private readonly IVariableValueService _variableValueService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly bool _isLittleEndian;
        private ushort _dataType;

        public NXOptionMenuItem(byte slotNumber, string optionId, IDataTableRow optionTableRow, IDataSet options, IDataTable firmwareTexts, 
            IVariableValueService variableValueService, IReferenceFactory referenceFactory, bool isLittleEndian, string index)
            : base(optionId, optionTableRow, options, firmwareTexts, index)
        {
            _slotNumber = slotNumber;
            _variableValueService = variableValueService;
            _referenceFactory = referenceFactory;
            _isLittleEndian = isLittleEndian;
        }

        public override bool IsMenu => false;

        public Attributes Attributes { get; private set; }
        public MenuItemType Type => MenuItemType.OptionBoardParameter;
        public MenuItemValueType ValueType { get; private set; }

        public IVariableValue Min { get; private set; }
        public IVariableValue Max { get; private set; }
        public IVariableValue Value
        {
            get
            {
                // A failed read returns null rather than an error, and a null Reference is passed
                // to the service as is.
                var value = _variableValueService.GetVariableValue(Reference, DataType, Format);
                return !value.Ok ? null : value.Value;
            }
        }

        public IVariableValue Default { get; private set; }

        public ushort DataType
        {
            get
            {
                // 0 marks "not read yet", so a TYPE of 0 is re-read on every access. A TYPE of "5"
                // is converted once and then returned from the field.
                if (_dataType != 0)
                    return _dataType;

                return _dataType = Convert.ToUInt16(OptionTableRow["TYPE"]);
            }
        }

        public string Unit { get; private set; }
        public string Identifier { get; private set; }

        /// <summary>
        /// Throws on every call, so callers must not ask option parameters for choices.
        /// </summary>
        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            throw new NotSupportedException();
        }

        public override IReference Reference
        {
            get
            {
                short index;
                // INDEX must parse as a short (-32768 to 32767); anything else gives a null
                // Reference. Option items pass false and the slot number, whereas system items
                // pass true and no slot.
                if (!short.TryParse(OptionTableRow["INDEX"].ToString(), out index))
                    return null;

                return _referenceFactory.CreateHmiIndexReference(index, false, _slotNumber);
            }
        }

        public string Format { get; private set; }
        public byte NumberOfDecimals { get; private set; }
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

            // Null when the chosen property is null or the enum value is none of the four handled
            // cases; otherwise the value is formatted with Format.
            if (property == null)
                return null;

            return property.GetFormattedValue(Format);
        }
    }
}
