/*
 * Adapts a drive wizard parameter. Ids, unit, visibility, array count, a scale taken from the
 * format string and the visible choices are cached at construction. Value, array values, min and
 * max are read live from the source parameter. The scale is a number of decimal places: raw values
 * are divided by ten to that power before they are returned.
 */
using System;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Variable.Formatting;
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class WizardParameter : WLCP.Core.Device.IWizardParameter
    {
        internal readonly global::GARDEZO.Core.Drive.Wizard.IWizardParameter Parameter;
        private readonly IXmlParser _parser;

        public WizardParameter(global::GARDEZO.Core.Drive.Wizard.IWizardParameter parameter, IXmlParser parser)
        {
            _parser = parser;
            Parameter = parameter;
            TextId = Parameter.TextId;
            HelpId = Parameter.HelpId;
            // The format must be an integer string; its absolute value is the scale, so "-2" and
            // "2" both give 2. A null or non-numeric format makes int.Parse throw.
            Scale = Math.Abs(int.Parse(Parameter?.Format));
            UnitText = Parameter.Unit;
            UnitTextId = Parameter.UnitTextId;
            IsVisible = Parameter.IsVisible;
            // Null when the parameter has no value collection.
            ArrayCount = Parameter.Value?.Count;
            Choices = new List<IWizardParameterChoice>();
            foreach (var choice in Parameter.GetChoiceList())
            {
                if (!choice.IsVisible) continue;
                Choices.Add(new WizardParameterChoice(choice, _parser));
            }
        }

        public double Value {
                get
                {
                    // With raw value 1234 and scale 2 this returns 12.34; with scale 0 the raw
                    // value is returned unchanged.
                    if (Scale != null && Scale > 0)
                    {
                        return Parameter.Value.ValueAsDouble / Math.Pow(10, (double)Scale);
                    }
                    return Parameter.Value.ValueAsDouble;
                }
            }

            public bool IsChoiceListParameter
            {
                get
                {
                    // Only visible choices were added in the constructor, so a parameter whose
                    // choices are all hidden reports false.
                    if (Choices.Count == 0)
                        return false;
                    return true;
                }
            }
        public bool IsArrayParameter
        {
            get
            {
                // A single element already makes the parameter count as an array.
                if (Parameter.Value.Count > 0)
                    return true;
                return false;
            }
        }
        public string Text => _parser.GetValueById(Parameter.Text);
        public string Help => _parser.GetValueById(Parameter.HelpText);
        public ushort TextId { get; }
        public ushort HelpId { get; }
        public byte[] ChoiceListFilter { get; }
        public byte[] ArrayFilter { get; }
        public int? ArrayCount { get; }

        /// <summary>
        /// Pairs each original index with its scaled value and skips hidden elements, so indexes
        /// can have gaps. If element 1 is hidden, the list holds (0, …) and (2, …).
        /// </summary>
        public IList<(int, double)> ArrayValues {
            get
            {
                List<(int, double)> list = new List<(int, double)>();
                for (int arrayIndex = 0; arrayIndex < Parameter.Value.Count; arrayIndex++)
                {
                    if (!Parameter.Value[arrayIndex].Attributes.HasFlag(VariableAttributes.IsHidden))
                    {
                        if (Scale != null && Scale > 0)
                        {
                            list.Add((arrayIndex, Parameter.Value[arrayIndex].ValueAsDouble / Math.Pow(10, (double)Scale)));
                            continue;
                        }
                        list.Add((arrayIndex, Parameter.Value[arrayIndex].ValueAsDouble));
                    }
                }
                return list;
            }
        }
        /// <summary>
        /// Min and Max are returned without the scale division that Value and ArrayValues apply.
        /// </summary>
        public double? Min => Parameter.Min.ValueAsDouble;
        public double? Max => Parameter.Max.ValueAsDouble;

        public int? Scale { get; }
        public string UnitText { get; }
        public ushort UnitTextId { get; }
        public bool IsVisible { get; }
        public IList<IWizardParameterChoice> Choices { get; }
    }
}
