/*
 * Null-object IEditDateViewModel: Value starts null, IsTimeOnly and IsThinking are always false,
 * and the set command can never execute.
 */
using System;
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.NullViewModels
{
    public class NullEditDateViewModel : IEditDateViewModel
    {
        public GalaSoft.MvvmLight.Command.RelayCommand SetValueCommand { get; } = new GalaSoft.MvvmLight.Command.RelayCommand(() => { }, () => false);
        public DateTime? Value { get; set; }
        public bool IsTimeOnly { get; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Both load calls return an already completed task, so awaiting them never waits.
        /// </summary>
        public Task LoadCurrentValueAsync() => Task.FromResult(true);
        public Task HaltLoadCurrentValueAsync() => Task.FromResult(true);

        public bool IsThinking { get; }
    }
}
