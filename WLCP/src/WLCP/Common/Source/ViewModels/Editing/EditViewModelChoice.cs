using WLCP.Common.Source.ViewModels.interfaces.Editing;

namespace WLCP.Common.Source.ViewModels.Editing
{
    /// <summary>
    /// The editor of one value; a new instance has none.
    /// </summary>
    public class EditViewModelChoice : IEditViewModelChoice
    {
        public IEditChoiceViewModel ChoiceViewModel { get; set; }

        public IEditDateViewModel DateViewModel { get; set; }

        public IEditDifferenceViewModel DifferenceViewModel { get; set; }

        public IEditNumericViewModel NumericViewModel { get; set; }

        public IEditStringViewModel StringViewModel { get; set; }
    }
}
