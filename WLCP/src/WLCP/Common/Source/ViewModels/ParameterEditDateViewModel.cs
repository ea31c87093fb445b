/*
 * Edits a date and time, or a time of day, through one date editor made by the factory on each
 * resume. The base's SetEditor ties the editor's busy flag and write command to this screen.
 * OnEditorPropertyChanged turns the editor's Value changes into DateTimeValue changes for the
 * view.
 */
using System;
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
    /// Edit screen of a date and time, or of a time of day.
    /// </summary>
    public class ParameterEditDateViewModel : ParameterEditViewModelBase
    {
        private readonly IEditDateViewModelFactory _editorFactory;
        private EditDateViewModel _editor;

        public ParameterEditDateViewModel(IDeviceConnection deviceConnection, IEditDateViewModelFactory editorFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, stringProvider, navigation, dialogService, logger)
        {
            _editorFactory = editorFactory;
            // Its can-execute is false until an editor is set, and after that it follows the
            // editor's own set-value command.
            SetParameterValueCommand = new RelayCommand(ConfirmThroughEditor, CanConfirmThroughEditor);
        }

        public DateTime? DateTimeValue
        {
            get => _editor?.Value;
            // Before the first resume there is no editor, and a value set then is dropped.
            set
            {
                if (_editor != null)
                {
                    _editor.Value = value;
                }
            }
        }

        public bool IsTimeOnly => _editor?.IsTimeOnly ?? false;

        public string DateSubtitle => AppResources.Editing_Date;

        public string TimeSubtitle => AppResources.Editing_Time;

        public string SelectTimeText => AppResources.Editing_SelectTime;

        public RelayCommand SetParameterValueCommand { get; }

        protected override RelayCommand ConfirmCommand => SetParameterValueCommand;

        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = ShowParameter(navigationParameter);
            if (parameter == null)
            {
                return;
            }

            _editor = _editorFactory.Create(parameter, null);
            // The editor is followed before its current value loads, so the load's busy flag and
            // value changes already reach this screen.
            SetEditor(_editor, _editor.SetValueCommand, _editor.WriteAsync);
            // IsTimeOnly is computed from the new editor and no editor event is relayed for it, so
            // it is raised here by hand.
            RaisePropertyChanged(nameof(IsTimeOnly));
            await _editor.LoadCurrentValueAsync();
        }

        protected override void OnEditorPropertyChanged(string propertyName)
        {
            if (propertyName == nameof(EditDateViewModel.Value))
            {
                RaisePropertyChanged(nameof(DateTimeValue));
            }
        }
    }
}
