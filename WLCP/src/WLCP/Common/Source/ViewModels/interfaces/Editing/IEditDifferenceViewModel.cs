using System;
using GalaSoft.MvvmLight.Command;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Editor of a time difference.
    /// </summary>
    public interface IEditDifferenceViewModel : IEditValueViewModel
    {
        RelayCommand SetValueCommand { get; }

        TimeSpan? Value { get; set; }
    }
}
