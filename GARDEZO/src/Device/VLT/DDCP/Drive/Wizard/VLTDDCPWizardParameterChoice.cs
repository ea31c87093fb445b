/*
 * Immutable name-and-value pair for one choice-list entry, with a visibility flag that defaults to
 * visible.
 */
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardParameterChoice : IConversionPair
    {
        public VLTDDCPWizardParameterChoice(string name, int value, bool isVisible = true)
        {
            Name = name;
            Value = value;
            IsVisible = isVisible;
        }

        public string Name { get; }
        public int Value { get; }
        public bool IsVisible { get; }
    }
}
