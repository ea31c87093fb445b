/*
 * Edits a number through a numeric editor created on each resume. The view can set it as text
 * through CurrentValueShown or as a slider position through CurrentValue, and the editor's changes
 * to either are relayed back to the matching view property. Typed text that the editor reports
 * invalid raises a toast naming the range. SelectValueCommand writes through the editor and goes
 * back, and GoToGraphingCommand opens the graph screen for the same parameter.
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
    /// Edit screen of a number: typed text or a slider in percent of its range. A value outside
    /// the range is refused; a read-only value can be shown as a graph.
    /// </summary>
    public class ParameterEditNumericViewModel : ParameterEditViewModelBase
    {
        private readonly IEditNumericViewModelFactory _editorFactory;
        /// <summary>
        /// Kept here as well, because the base holds its own copies privately.
        /// </summary>
        private readonly IWlcpNavigation _navigation;
        private readonly IWlcpDialogService _dialogService;
        private EditNumericViewModel _editor;

        public ParameterEditNumericViewModel(IDeviceConnection deviceConnection, IEditNumericViewModelFactory editorFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, stringProvider, navigation, dialogService, logger)
        {
            _editorFactory = editorFactory;
            _navigation = navigation;
            _dialogService = dialogService;
            SelectValueCommand = new RelayCommand(ConfirmThroughEditor, CanConfirmThroughEditor);
            GoToGraphingCommand = new RelayCommand(GoToGraphing);
        }

        /// <summary>
        /// The slider's greatest position.
        /// </summary>
        public int MaxValue => _editor?.Max ?? 100;

        /// <summary>
        /// The slider's position.
        /// </summary>
        public int CurrentValue
        {
            // Reads 0 before the first resume creates an editor.
            get => _editor?.CurrentValue ?? 0;
            set
            {
                if (_editor != null)
                {
                    _editor.CurrentValue = value;
                }
            }
        }

        /// <summary>
        /// The value as text; a text that is no number of the range is refused with a message.
        /// </summary>
        public string CurrentValueShown
        {
            get => _editor?.Value;
            set
            {
                if (_editor == null)
                {
                    return;
                }

                // The text goes to the editor before IsValueValid is read, so the check is made on
                // this text. The message fills the format with the editor's MinValue and MaxValue
                // strings.
                _editor.Value = value;
                if (!_editor.IsValueValid)
                {
                    _dialogService.ShowToastMessage(string.Format(AppResources.Editing_OutOfRange, _editor.MinValue, _editor.MaxValue));
                }
            }
        }

        public string MinValueShown => _editor?.MinValue;

        public string MaxValueShown => _editor?.MaxValue;

        public string Unit => _editor?.Unit;

        public RelayCommand SelectValueCommand { get; }

        public RelayCommand GoToGraphingCommand { get; }

        protected override RelayCommand ConfirmCommand => SelectValueCommand;

        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = ShowParameter(navigationParameter);
            if (parameter == null)
            {
                return;
            }

            _editor = _editorFactory.Create(parameter, null);
            SetEditor(_editor, _editor.SetValueCommand, _editor.WriteAsync);
            // These three come from the new editor and have no relayed editor event, so they are
            // raised by hand before the value loads.
            RaisePropertyChanged(nameof(MinValueShown));
            RaisePropertyChanged(nameof(MaxValueShown));
            RaisePropertyChanged(nameof(Unit));
            await _editor.LoadCurrentValueAsync();
        }

        protected override void OnEditorPropertyChanged(string propertyName)
        {
            switch (propertyName)
            {
                // Text changes and slider changes in the editor each raise the view property bound
                // to them.
                case nameof(EditNumericViewModel.Value):
                    RaisePropertyChanged(nameof(CurrentValueShown));
                    break;
                case nameof(EditNumericViewModel.CurrentValue):
                    RaisePropertyChanged(nameof(CurrentValue));
                    break;
            }
        }

        private void GoToGraphing()
        {
            // Passes Parameter, which is null before any resume has shown one, to the graph
            // screen.
            _navigation.NavigateTo(WlcpNavigationService.PageKeys.ParameterGraph, Parameter);
        }
    }
}
