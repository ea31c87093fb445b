/*
 * Null-object IEditChoiceViewModel: the item list is empty, loading finishes at once and no
 * property change is ever raised, so a view can bind to it without a real parameter behind it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.NullViewModels
{
    public class NullEditChoiceViewModel : IEditChoiceViewModel
    {
        public int SelectedItemIndex { get; set; }
        /// <summary>
        /// CanExecute always returns false, so any control bound to this command stays disabled.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand SetSelectedCommand { get; } = new GalaSoft.MvvmLight.Command.RelayCommand(() =>
        {
        }, () => false);
        public IList<IParameterValueViewModel> ValueItems { get; } = new List<IParameterValueViewModel>();
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public Task LoadCurrentValueAsync() => Task.FromResult(true);
        public Task HaltLoadCurrentValueAsync() => Task.FromResult(true);

        public bool IsThinking { get; }
    }
}
