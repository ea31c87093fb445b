/*
 * Null-object IEditDifferenceViewModel with a null TimeSpan value, a command that can never
 * execute and load calls that complete at once.
 */
using System;
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.NullViewModels
{
    public class NullEditDifferenceViewModel : IEditDifferenceViewModel
    {
        public GalaSoft.MvvmLight.Command.RelayCommand SetValueCommand { get; } = new GalaSoft.MvvmLight.Command.RelayCommand(() => { }, () => false);
        public TimeSpan? Value { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public Task LoadCurrentValueAsync() => Task.FromResult(true);
        public Task HaltLoadCurrentValueAsync() => Task.FromResult(true);

        /// <summary>
        /// Always false, so a view bound to it never shows a busy state.
        /// </summary>
        public bool IsThinking { get; }
    }
}
