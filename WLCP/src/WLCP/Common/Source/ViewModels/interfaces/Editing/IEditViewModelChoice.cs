namespace WLCP.Common.Source.ViewModels.interfaces.Editing
{
    /// <summary>
    /// The editor of one value: the member of its kind is set, the others are null.
    /// </summary>
    public interface IEditViewModelChoice
    {
        IEditChoiceViewModel ChoiceViewModel { get; }

        IEditDateViewModel DateViewModel { get; }

        IEditDifferenceViewModel DifferenceViewModel { get; }

        IEditNumericViewModel NumericViewModel { get; }

        IEditStringViewModel StringViewModel { get; }
    }
}
