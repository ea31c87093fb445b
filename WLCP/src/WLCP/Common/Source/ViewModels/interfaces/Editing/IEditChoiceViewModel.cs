using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Editor of a value chosen from a list of options.
    /// </summary>
    public interface IEditChoiceViewModel : IEditValueViewModel
    {
        int SelectedItemIndex { get; set; }

        RelayCommand SetSelectedCommand { get; }

        IList<IParameterValueViewModel> ValueItems { get; }
    }
}
