/*
 * Null-object IEditStringViewModel whose Value starts empty and whose set command can never
 * execute.
 */
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.NullViewModels
{
    public class NullEditStringViewModel : IEditStringViewModel
    {
        public GalaSoft.MvvmLight.Command.RelayCommand SetValueCommand { get; } = new GalaSoft.MvvmLight.Command.RelayCommand(() => { }, () => false);
        public string Value { get; set; } = "";
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Loading returns a completed task, so callers that await it continue immediately.
        /// </summary>
        public Task LoadCurrentValueAsync() => Task.FromResult(true);
        public Task HaltLoadCurrentValueAsync() => Task.FromResult(true);

        public bool IsThinking { get; }
    }
}
