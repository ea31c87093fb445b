/*
 * Null-object IEditNumericViewModel whose set command can never execute. Its numbers default to 0
 * and its strings to empty, so bindings never see null text.
 */
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Android.UI.NullViewModels
{
    public class NullEditNumericViewModel : IEditNumericViewModel
    {
        public GalaSoft.MvvmLight.Command.RelayCommand SetValueCommand { get; } = new GalaSoft.MvvmLight.Command.RelayCommand(() => { }, () => false);
        public string Value { get; set; } = "";
        public int CurrentValue { get; set; }
        public int Max { get; }
        public string MaxValue { get; } = "";
        public int Min { get; }
        public string MinValue { get; } = "";
        public string Unit { get; } = "";
        /// <summary>
        /// Step is 0 and Min equals Max, so any range control bound to it has a single value.
        /// </summary>
        public int Step { get; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public Task LoadCurrentValueAsync() => Task.FromResult(true);
        public Task HaltLoadCurrentValueAsync() => Task.FromResult(true);

        public bool IsThinking { get; }
    }
}
