using GalaSoft.MvvmLight.Command;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Editor of a number: its text, and its place on a slider from Min to Max.
    /// </summary>
    public interface IEditNumericViewModel : IEditValueViewModel
    {
        RelayCommand SetValueCommand { get; }

        string Value { get; set; }

        int CurrentValue { get; set; }

        int Max { get; }

        string MaxValue { get; }

        int Min { get; }

        string MinValue { get; }

        string Unit { get; }

        int Step { get; }
    }
}
