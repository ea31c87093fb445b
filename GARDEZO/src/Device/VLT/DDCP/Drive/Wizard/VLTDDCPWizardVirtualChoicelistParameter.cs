/*
 * Wizard parameter that is not backed by a drive parameter: its value, minimum, maximum and
 * choices are all supplied when it is constructed. Text and help are looked up in the wizard
 * dictionary on every read, using the ids given to the constructor. The unit is always empty, the
 * format is always "0", the unit text id is always 0 and the parameter is always visible.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP.Wizard;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardVirtualChoicelistParameter : IWizardParameter
    {
        /// <summary>
        /// This is the list passed in by the caller, and it is kept as is.
        /// </summary>
        private readonly IList<IConversionPair> _choices;
        private readonly ITranslationDictionary _wizardDictionary;

        public VLTDDCPWizardVirtualChoicelistParameter(IVariableValue value, IVariableValue min, IVariableValue max,
            ushort textId, ushort helpId, IList<IConversionPair> choices, ITranslationDictionary wizardDictionary)
        {
            Value = value;
            Min = min;
            Max = max;
            TextId = textId;
            HelpId = helpId;
            _choices = choices;
            _wizardDictionary = wizardDictionary;
        }

        #region Implementation of IVariableItem

        public MenuItemValueType ValueType => MenuItemValueType.ChoiceList;

        public IVariableValue Min { get; }

        public IVariableValue Max { get; }

        public IVariableValue Value { get; }

        public string Unit => "";

        public string Format => "0";

        /// <summary>
        /// The same list is returned for every array index.
        /// </summary>
        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            return _choices;
        }

        #endregion

        #region implemented abstract members of IVisibleItem

        public bool IsVisible => true;

        #endregion

        #region implemented abstract members of IVisibleItem

        /// <summary>
        /// Looked up on every read, so these texts follow whatever the dictionary holds at the time
        /// of the read.
        /// </summary>
        public string Text => _wizardDictionary[TextId];

        public string HelpText => _wizardDictionary[HelpId];

        #endregion

        #region implemented abstract members of IWizardParameter

        public ushort TextId { get; }

        public ushort HelpId { get; }

        public ushort UnitTextId => 0;

        #endregion
    }
}
