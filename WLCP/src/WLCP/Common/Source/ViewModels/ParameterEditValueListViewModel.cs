/*
 * Lets the user pick one option of a parameter. On resume a choice editor is created, followed by
 * the base and loaded, and its options are copied into ValueItems. Picking an item sets the
 * editor's selected index and writes at once, going back on success or showing the write error
 * otherwise, so there is no separate confirm step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Edit screen of a parameter whose value is one of its options.
    /// </summary>
    public class ParameterEditValueListViewModel : ParameterEditViewModelBase
    {
        private readonly IEditChoiceViewModelFactory _editorFactory;
        private EditChoiceViewModel _editor;

        public ParameterEditValueListViewModel(IDeviceConnection deviceConnection, IEditChoiceViewModelFactory editorFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, stringProvider, navigation, dialogService, logger)
        {
            _editorFactory = editorFactory;
            ValueSelectedCommand = new RelayCommand<IParameterValueViewModel>(SelectValue, CanSelectValue);
        }

        /// <summary>
        /// The options; one list, filled again for each parameter.
        /// </summary>
        public IList<IParameterValueViewModel> ValueItems { get; } = new List<IParameterValueViewModel>();

        public int SelectedItemIndex => _editor?.SelectedItemIndex ?? -1;

        /// <summary>
        /// Writes the chosen option, then goes back.
        /// </summary>
        public RelayCommand<IParameterValueViewModel> ValueSelectedCommand { get; }

        /// <summary>
        /// The confirm command takes the chosen option: ValueSelectedCommand.
        /// </summary>
        protected override RelayCommand ConfirmCommand => null;

        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = ShowParameter(navigationParameter);
            if (parameter == null)
            {
                return;
            }

            _editor = _editorFactory.Create(parameter, null);
            SetEditor(_editor, _editor.SetSelectedCommand, _editor.WriteAsync);
            await _editor.LoadCurrentValueAsync();
            // Options are copied only after the load. The previous parameter's options are cleared
            // first, so the list never mixes two parameters.
            ValueItems.Clear();
            foreach (var item in _editor.ValueItems)
            {
                ValueItems.Add(item);
            }

            // Raised after the load so the view marks the loaded option; -1 means none, or no
            // editor yet.
            RaisePropertyChanged(nameof(SelectedItemIndex));
        }

        protected override void OnEditorPropertyChanged(string propertyName)
        {
            // The base copies the editor's busy flag into IsThinking before this runs, so
            // CanSelectValue already sees the new value.
            if (propertyName == nameof(IsThinking))
            {
                ValueSelectedCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanSelectValue(IParameterValueViewModel item)
        {
            // Requires an editor, a writable parameter, no running work, and an item from the
            // current list. The last condition keeps the index found in SelectValue at 0 or above.
            return _editor != null && IsEditable && !IsThinking && ValueItems.Contains(item);
        }

        private async void SelectValue(IParameterValueViewModel item)
        {
            // The position in ValueItems matches the editor's list, because ValueItems is copied
            // from it in order.
            _editor.SelectedItemIndex = ValueItems.IndexOf(item);
            await WriteAndGoBackAsync(_editor.WriteAsync);
        }
    }
}
