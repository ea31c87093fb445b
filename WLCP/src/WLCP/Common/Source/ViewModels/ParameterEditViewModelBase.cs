using System;
using System.ComponentModel;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Device;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Device;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Base of the edit screens: the header of the parameter, the value editor the screen shows,
    /// cancel (back) and confirm (write, then back).
    /// </summary>
    public abstract class ParameterEditViewModelBase : WlcpViewModelBase
    {
        private readonly IWlcpNavigation _navigation;
        private readonly IWlcpDialogService _dialogService;
        private readonly ILogger _logger;
        private IEditValueViewModel _editor;
        private RelayCommand _editorCommand;
        private Func<Task<bool>> _editorWrite;
        private string _identifier;
        private string _parameterName;
        private string _infoSubtitle;
        private string _helpText;
        private bool _isEditable;

        protected ParameterEditViewModelBase(IDeviceConnection deviceConnection, IStringProvider stringProvider, IWlcpNavigation navigation,
            IWlcpDialogService dialogService, ILogger logger) : base(deviceConnection)
        {
            StringProvider = stringProvider;
            _navigation = navigation;
            _dialogService = dialogService;
            _logger = logger;
            CancelCommand = new RelayCommand(GoBack);
        }

        public IStringProvider StringProvider { get; }

        public RelayCommand CancelCommand { get; }

        public string Identifier
        {
            get => _identifier;
            private set => Set(ref _identifier, value);
        }

        public string ParameterName
        {
            get => _parameterName;
            private set => Set(ref _parameterName, value);
        }

        public string InfoSubtitle
        {
            get => _infoSubtitle;
            private set => Set(ref _infoSubtitle, value);
        }

        public string HelpText
        {
            get => _helpText;
            private set => Set(ref _helpText, value);
        }

        public bool IsEditable
        {
            get => _isEditable;
            private set => Set(ref _isEditable, value);
        }

        /// <summary>
        /// The screen's parameter (navigation parameter: the parameter, or its list row).
        /// </summary>
        protected IDeviceParameter Parameter { get; private set; }

        /// <summary>
        /// Shows the header of the parameter given to the screen; null when none was given.
        /// </summary>
        protected IDeviceParameter ShowParameter(object navigationParameter)
        {
            CancelPendingWork();
            var parameter = navigationParameter as IDeviceParameter ?? (navigationParameter as ParameterTypeConverter)?.Parameter;
            if (parameter == null)
            {
                return null;
            }

            Parameter = parameter;
            Identifier = parameter.Identifier;
            ParameterName = parameter.Name;
            HelpText = parameter.HelpText;
            IsEditable = !parameter.IsReadOnly;
            InfoSubtitle = parameter.IsReadOnly
                ? AppResources.Editing_ReadOnly
                : string.IsNullOrEmpty(parameter.Min) || string.IsNullOrEmpty(parameter.Max)
                    ? string.Empty
                    : string.Format(AppResources.Editing_Range, parameter.Min, parameter.Max, parameter.Unit).TrimEnd();
            return parameter;
        }

        /// <summary>
        /// Follows a new value editor: its busy flag becomes the screen's, its write command's
        /// state the confirm command's, and its write the one ConfirmThroughEditor runs.
        /// </summary>
        protected void SetEditor(IEditValueViewModel editor, RelayCommand editorCommand, Func<Task<bool>> editorWrite)
        {
            if (_editor != null)
            {
                _editor.PropertyChanged -= EditorPropertyChanged;
                _editorCommand.CanExecuteChanged -= EditorCanExecuteChanged;
            }

            _editor = editor;
            _editorCommand = editorCommand;
            _editorWrite = editorWrite;
            _editor.PropertyChanged += EditorPropertyChanged;
            _editorCommand.CanExecuteChanged += EditorCanExecuteChanged;
        }

        /// <summary>
        /// The screen's confirm command, whose state follows the editor's write command.
        /// </summary>
        protected abstract RelayCommand ConfirmCommand { get; }

        /// <summary>
        /// Raises the screen's properties that show the editor's property.
        /// </summary>
        protected virtual void OnEditorPropertyChanged(string propertyName)
        {
        }

        /// <summary>
        /// Whether a confirm command over the editor can run: once there is an editor whose write command can.
        /// </summary>
        protected bool CanConfirmThroughEditor()
        {
            return _editor != null && _editorCommand.CanExecute(null);
        }

        /// <summary>
        /// A confirm command's action: writes through the editor, then goes back.
        /// </summary>
        protected async void ConfirmThroughEditor()
        {
            await WriteAndGoBackAsync(_editorWrite);
        }

        /// <summary>
        /// Writes through the editor, then goes back; tells the user when the drive does not take
        /// the value.
        /// </summary>
        protected async Task WriteAndGoBackAsync(Func<Task<bool>> write)
        {
            try
            {
                if (await write())
                {
                    _navigation.GoBack();
                    return;
                }
            }
            catch (Exception e)
            {
                _logger?.Error("Writing " + Identifier + " failed", e);
            }

            await _dialogService.ShowErrorAsync(AppResources.Editing_WriteErrorTitle, AppResources.Editing_WriteErrorMessage, AppResources.General_Ok);
        }

        public override Task PauseAsync()
        {
            CancelPendingWork();
            return _editor?.HaltLoadCurrentValueAsync() ?? Task.CompletedTask;
        }

        private void GoBack()
        {
            _navigation.GoBack();
        }

        private void EditorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsThinking))
            {
                IsThinking = _editor.IsThinking;
            }

            OnEditorPropertyChanged(e.PropertyName);
        }

        private void EditorCanExecuteChanged(object sender, EventArgs e)
        {
            ConfirmCommand?.RaiseCanExecuteChanged();
        }
    }
}
