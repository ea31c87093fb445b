/*
 * Edits a parameter as text. Value reads and writes the base class's edited value, raising its
 * change on every edit, loads included. SetValueCommand is the base WriteCommand, which writes
 * once the value is loaded, changed and valid.
 */
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// Editor of a text, or of a byte string as its text.
    /// </summary>
    public class EditStringViewModel : EditValueViewModel<string>, IEditStringViewModel
    {
        public EditStringViewModel(EditableParameter<string> parameter, IWlcpDialogService dialogService, ILogger logger)
            : base(parameter, dialogService, logger)
        {
        }

        public string Value
        {
            get => Edited;
            set => Edit(value);
        }

        public RelayCommand SetValueCommand => WriteCommand;

        protected override void OnEdited()
        {
            RaisePropertyChanged(nameof(Value));
        }
    }
}
