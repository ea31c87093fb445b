/*
 * Wraps one choice of a wizard parameter, copying its value and visibility and resolving its
 * display text once at construction.
 */
using GARDEZO.Core.Variable.Formatting;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class WizardParameterChoice : IWizardParameterChoice
    {
        private readonly IXmlParser _parser;

        public WizardParameterChoice(IConversionPair parameterChoice, IXmlParser parser)
        {
            _parser = parser;
            Value = parameterChoice.Value;
            IsVisible = parameterChoice.IsVisible;
            // When the parser hands back the name unchanged, the raw name is kept as the text;
            // otherwise the looked-up text is used.
            Text = _parser.GetValueById(parameterChoice.Name).Equals(parameterChoice.Name)
                ? parameterChoice.Name
                : _parser.GetValueById(parameterChoice.Name);
        }
        public int Value { get; }
        public bool IsVisible { get; }
        public string Text { get; }
    }
}
