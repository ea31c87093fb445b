/*
 * Wraps a drive menu item as a wizard parameter, taking range, unit and format straight from the
 * item and adding wizard filtering and optional replacement texts. The constructor decodes the
 * choice-list and array filter bitmasks once. For array parameters it also rebuilds the value as
 * an array value that carries the array filter. GetChoiceList later applies the choice-list filter
 * to each entry. Text and HelpText switch between the item's own texts and the wizard dictionary,
 * depending on the override flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Wizard;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.VLT.Common.Variable;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardDriveParameter : IWizardParameter, IVariableItem, IVisibleItem
    {
        private readonly IMenuItem _parameter;
        private readonly bool _hasTextOverride;
        /// <summary>
        /// Null when no choice-list filter was supplied, and GetChoiceList then uses only each
        /// choice's own visibility.
        /// </summary>
        private readonly IParameterIndices _choiceListFilterIndices;
        private readonly IParameterIndices _arrayFilterIndices;
        private readonly ITranslationDictionary _wizardDictionary;

        public VLTDDCPWizardDriveParameter(IMenuItem parameter, bool hasChoicelistFilter, bool hasArrayFilter, bool isArrayParameter, byte[] choiceListFilter, byte[] arrayFilter, bool hasTextOverride, ushort textId, ushort helpId, ITranslationDictionary wizardDictionary)
        {
            _parameter = parameter;
            _hasTextOverride = hasTextOverride;
            TextId = textId;
            HelpId = helpId;
            _wizardDictionary = wizardDictionary;
            // A filter is decoded only when its flag is set and bytes were given; otherwise its
            // field stays null.
            if (hasChoicelistFilter && choiceListFilter != null)
            {
                _choiceListFilterIndices = new VLTDDCPWizardParameterIndices(choiceListFilter);
            }

            if (hasArrayFilter && arrayFilter != null)
            {
                _arrayFilterIndices = new VLTDDCPWizardParameterIndices(arrayFilter);
            }

            if (isArrayParameter)
            {
                IList<VLTVariableValue> variableValues = new List<VLTVariableValue>();
                for (int i = 0; i < parameter.Value.Count; i++)
                {
                    // Each element is cast to VLTVariableValue with as, so an element of another
                    // type is stored as null.
                    variableValues.Add((parameter.Value as GARDEZO.Core.Platform.Data.Collection.ICollection<IVariableValue>)[i] as VLTVariableValue);
                }

                // The array filter indices, possibly null, travel with the array value so its
                // elements can be shown or hidden per index.
                Value = new VLTArrayVariableValue(variableValues, parameter.Value.DataType, _arrayFilterIndices);
            }
            else
            {
                Value = parameter.Value;
            }
        }

        public MenuItemValueType ValueType { get => _parameter.ValueType; }
        public IVariableValue Min { get => _parameter.Min; }
        public IVariableValue Max { get => _parameter.Max; }
        public IVariableValue Value { get; }
        public string Unit { get => _parameter.Unit; }
        public string Format { get => _parameter.Format; }

        public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
        {
            List<IConversionPair> choices = new List<IConversionPair>();
            var internalChoiceList = _parameter.GetChoiceList(arrayIndex);
            if (internalChoiceList != null)
            {
                for (int i = 0; i < internalChoiceList.Count; i++)
                {
                    var currentChoice = internalChoiceList[i];
                    // With a filter, choice i is visible only if the choice itself is visible and
                    // bit i of the filter is set; e.g. a single filter byte 0x05 keeps choices 0
                    // and 2 and hides choice 1.
                    var isVisible = _choiceListFilterIndices != null ? currentChoice.IsVisible && _choiceListFilterIndices.GetIsVisible((ushort)i) : currentChoice.IsVisible;
                    choices.Add(new VLTDDCPWizardParameterChoice(currentChoice.Name, currentChoice.Value, isVisible));
                }
            }
            // Returns an empty list, not null, when the item has no choice list.
            return choices;
        }

        public bool IsVisible => true;

        public string Text
        {
            get
            {
                if (!_hasTextOverride)
                {
                    return _parameter.Text;
                }
                // With the override set, the text comes from the wizard dictionary by TextId
                // instead of from the menu item; HelpText does the same with HelpId.
                return _wizardDictionary[TextId];
            }
        }

        public string HelpText
        {
            get
            {
                if (!_hasTextOverride)
                {
                    return _parameter.HelpText;
                }
                return _wizardDictionary[HelpId];
            }
        }

        public ushort TextId { get; }
        public ushort HelpId { get; }
        public ushort UnitTextId => 0;
    }
}
