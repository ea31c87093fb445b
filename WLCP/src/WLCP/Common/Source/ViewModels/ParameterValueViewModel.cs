using WLCP.Common.Source.ViewModels.interfaces;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// A selectable value: its text and the number it stands for (a value-list option, or the
    /// index of a choice).
    /// </summary>
    public class ParameterValueViewModel : IParameterValueViewModel
    {
        public ParameterValueViewModel(string name, int value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public int Value { get; }
    }
}
