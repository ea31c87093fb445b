using GalaSoft.MvvmLight.Command;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Editor of a text, or of a byte string shown as text.
    /// </summary>
    public interface IEditStringViewModel : IEditValueViewModel
    {
        RelayCommand SetValueCommand { get; }

        string Value { get; set; }
    }
}
