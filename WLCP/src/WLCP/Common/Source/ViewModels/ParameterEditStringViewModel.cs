/*
 * Edits a text parameter through a string editor that the factory creates on each resume.
 * SelectedValue reads and writes the editor's Value, and the editor's Value changes are raised
 * back as SelectedValue. SetSelectedValueCommand can run only while the editor's own set-value
 * command can, and it writes through the editor and goes back.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Edit screen of a text parameter (a byte-string parameter is edited as its bytes).
    /// </summary>
    public class ParameterEditStringViewModel : ParameterEditViewModelBase
    {
        private readonly IEditStringViewModelFactory _editorFactory;
        private EditStringViewModel _editor;

        public ParameterEditStringViewModel(IDeviceConnection deviceConnection, IEditStringViewModelFactory editorFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, stringProvider, navigation, dialogService, logger)
        {
            _editorFactory = editorFactory;
            SetSelectedValueCommand = new RelayCommand(ConfirmThroughEditor, CanConfirmThroughEditor);
        }

        /// <summary>
        /// Virtual so a subclass can supply another hint; here it is always the plain string hint.
        /// </summary>
        public virtual string HintInputValue => AppResources.Editing_StringHint;

        public string SelectedValue
        {
            // Null until a parameter has been shown, and sets are ignored until then.
            get => _editor?.Value;
            set
            {
                if (_editor != null)
                {
                    _editor.Value = value;
                }
            }
        }

        public RelayCommand SetSelectedValueCommand { get; }

        protected override RelayCommand ConfirmCommand => SetSelectedValueCommand;

        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = ShowParameter(navigationParameter);
            if (parameter == null)
            {
                return;
            }

            _editor = _editorFactory.Create(parameter, null);
            // The editor is followed before it loads, so loading marks the screen busy and the
            // loaded value raises SelectedValue.
            SetEditor(_editor, _editor.SetValueCommand, _editor.WriteAsync);
            await _editor.LoadCurrentValueAsync();
        }

        protected override void OnEditorPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(EditStringViewModel.Value))
            {
                RaisePropertyChanged(nameof(SelectedValue));
            }
        }
    }
}
