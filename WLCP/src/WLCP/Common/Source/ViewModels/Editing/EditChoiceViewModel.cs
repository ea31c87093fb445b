/*
 * Edits a choice parameter by the index of the selected option. SelectedItemIndex reads and writes
 * the base class's edited value, and SetSelectedCommand is the base WriteCommand. ValueItems is
 * built in the constructor and rebuilt in OnLoaded. OnLoaded runs before a loaded value is set, so
 * the list is current before the index raised by OnEdited points into it.
 */
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// Editor of a value chosen from the options, as the index of the selected option.
    /// </summary>
    public class EditChoiceViewModel : EditValueViewModel<int>, IEditChoiceViewModel
    {
        private readonly ChoiceParameter _parameter;

        public EditChoiceViewModel(ChoiceParameter parameter, IWlcpDialogService dialogService, ILogger logger)
            : base(parameter, dialogService, logger)
        {
            _parameter = parameter;
            ValueItems = ToItems();
        }

        public int SelectedItemIndex
        {
            get => Edited;
            set => Edit(value);
        }

        public IList<IParameterValueViewModel> ValueItems { get; private set; }

        public RelayCommand SetSelectedCommand => WriteCommand;

        protected override void OnLoaded()
        {
            ValueItems = ToItems();
            RaisePropertyChanged(nameof(ValueItems));
        }

        protected override void OnEdited()
        {
            RaisePropertyChanged(nameof(SelectedItemIndex));
        }

        private IList<IParameterValueViewModel> ToItems()
        {
            // Each option becomes a ParameterValueViewModel of its name and value, kept in the
            // options' order.
            return _parameter.Options.Select(option => (IParameterValueViewModel)new ParameterValueViewModel(option.Name, option.Value)).ToList();
        }
    }
}
