/*
 * Edits a time difference as a nullable TimeSpan. Value reads and writes the base class's edited
 * value, and SetValueCommand is the base WriteCommand.
 */
using System;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// Editor of a time difference up to Max.
    /// </summary>
    public class EditDifferenceViewModel : EditValueViewModel<TimeSpan?>, IEditDifferenceViewModel
    {
        private readonly TimeDifferenceParameter _parameter;

        public EditDifferenceViewModel(TimeDifferenceParameter parameter, IWlcpDialogService dialogService, ILogger logger)
            : base(parameter, dialogService, logger)
        {
            _parameter = parameter;
        }

        public TimeSpan? Value
        {
            get => Edited;
            set => Edit(value);
        }

        /// <summary>
        /// Max comes from the parameter. The editor does not clamp Value to it; validity is left to
        /// the parameter's IsValid.
        /// </summary>
        public TimeSpan Max => _parameter.Max;

        public RelayCommand SetValueCommand => WriteCommand;

        protected override void OnEdited()
        {
            // Loads and setter edits both go through Edit, so raising Value here covers both.
            RaisePropertyChanged(nameof(Value));
        }
    }
}
