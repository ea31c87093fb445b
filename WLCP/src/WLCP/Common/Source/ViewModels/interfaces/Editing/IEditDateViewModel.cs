using System;
using GalaSoft.MvvmLight.Command;

namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// Editor of a date and time, or of a time of day.
    /// </summary>
    public interface IEditDateViewModel : IEditValueViewModel
    {
        RelayCommand SetValueCommand { get; }

        DateTime? Value { get; set; }

        bool IsTimeOnly { get; }
    }
}
