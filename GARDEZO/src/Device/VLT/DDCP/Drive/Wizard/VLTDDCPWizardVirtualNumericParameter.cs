/*
 * Numeric wizard parameter that is not backed by a drive parameter: its value, minimum, maximum,
 * scale and text ids all come from its constructor. The scale, written as text, becomes its
 * Format. Text, help and unit are looked up in the wizard dictionary by id on every read. The
 * parameter is always visible and never offers choices.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP.Wizard;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardVirtualNumericParameter : IWizardParameter
    {
        private readonly ITranslationDictionary _wizardDictionary;

        public VLTDDCPWizardVirtualNumericParameter(IVariableValue value, IVariableValue min, IVariableValue max,
            int scale, ushort textId, ushort helpId, ushort unitTextId, ITranslationDictionary wizardDictionary)
        {
            Value = value;
            Min = min;
            Max = max;
            // The format is just the scale written as text. For example, a scale of 2 gives "2",
            // and a missing scale, which the wizard service maps to 0, gives "0".
            Format = scale.ToString();
            TextId = textId;
            HelpId = helpId;
            UnitTextId = unitTextId;
            _wizardDictionary = wizardDictionary;
        }

        #region Implementation of IVariableItem

        public MenuItemValueType ValueType => MenuItemValueType.Numeric;

        public IVariableValue Min { get; }

        public IVariableValue Max { get; }

        public IVariableValue Value { get; }

        /// <summary>
        /// The unit is looked up on every read. When the page sent no unit, the unit text id is 0
        /// and 0 is the key used.
        /// </summary>
        public string Unit => _wizardDictionary[UnitTextId];

        public string Format { get; }

        /// <summary>
        /// Returns a new empty list on each call, whatever the array index.
        /// </summary>
        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            return new List<IConversionPair>();
        }

        #endregion

        #region implemented abstract members of IVisibleItem

        public bool IsVisible => true;

        #endregion

        #region implemented abstract members of IVisibleItem

        public string Text => _wizardDictionary[TextId];

        public string HelpText => _wizardDictionary[HelpId];

        #endregion

        #region implemented abstract members of IWizardParameter

        public ushort TextId { get; }

        public ushort HelpId { get; }

        public ushort UnitTextId { get; }

        #endregion
    }
}
