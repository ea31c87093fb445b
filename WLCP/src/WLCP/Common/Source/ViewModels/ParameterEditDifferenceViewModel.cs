/*
 * Edits a time difference through a difference editor that the factory creates on each resume and
 * the base follows. The base also runs the editor's write when SetValueCommand confirms. Value
 * passes straight through to the editor, and Max reports the editor's limit, or the parameter
 * type's default when no editor exists yet.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Edit screen of a time difference up to Max.
    /// </summary>
    public class ParameterEditDifferenceViewModel : ParameterEditViewModelBase
    {
        private readonly IEditDifferenceViewModelFactory _editorFactory;
        private EditDifferenceViewModel _editor;

        public ParameterEditDifferenceViewModel(IDeviceConnection deviceConnection, IEditDifferenceViewModelFactory editorFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, stringProvider, navigation, dialogService, logger)
        {
            _editorFactory = editorFactory;
            SetValueCommand = new RelayCommand(ConfirmThroughEditor, CanConfirmThroughEditor);
        }

        public TimeSpan? Value
        {
            // Null until the first resume creates an editor; setting it before then does nothing.
            get => _editor?.Value;
            set
            {
                if (_editor != null)
                {
                    _editor.Value = value;
                }
            }
        }

        /// <summary>
        /// Falls back to TimeDifferenceParameter.DefaultMax before an editor exists.
        /// </summary>
        public TimeSpan Max => _editor?.Max ?? TimeDifferenceParameter.DefaultMax;

        public RelayCommand SetValueCommand { get; }

        protected override RelayCommand ConfirmCommand => SetValueCommand;

        public async Task ResumeAsync(object navigationParameter)
        {
            var parameter = ShowParameter(navigationParameter);
            if (parameter == null)
            {
                return;
            }

            _editor = _editorFactory.Create(parameter, null);
            SetEditor(_editor, _editor.SetValueCommand, _editor.WriteAsync);
            // Max is raised before the load starts, so the view has the editor's limit before any
            // value arrives.
            RaisePropertyChanged(nameof(Max));
            await _editor.LoadCurrentValueAsync();
        }

        protected override void OnEditorPropertyChanged(string propertyName)
        {
            // Only the editor's Value is relayed here, because the base already copies its busy
            // flag.
            if (propertyName == nameof(EditDifferenceViewModel.Value))
            {
                RaisePropertyChanged(nameof(Value));
            }
        }
    }
}
