/*
 * Edits a date-time parameter as a nullable DateTime. Value reads and writes the base class's
 * edited value and raises its own change on each edit. SetValueCommand is the base WriteCommand,
 * and IsTimeOnly passes the parameter's flag through.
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
    /// Editor of a date and time, or of a time of day.
    /// </summary>
    public class EditDateViewModel : EditValueViewModel<DateTime?>, IEditDateViewModel
    {
        private readonly DateTimeParameter _parameter;

        public EditDateViewModel(DateTimeParameter parameter, IWlcpDialogService dialogService, ILogger logger)
            : base(parameter, dialogService, logger)
        {
            _parameter = parameter;
        }

        public DateTime? Value
        {
            get => Edited;
            set => Edit(value);
        }

        public bool IsTimeOnly => _parameter.IsTimeOnly;

        public RelayCommand SetValueCommand => WriteCommand;

        /// <summary>
        /// Loads and setter edits both go through Edit, so raising Value here covers both.
        /// </summary>
        protected override void OnEdited()
        {
            RaisePropertyChanged(nameof(Value));
        }
    }
}
