/*
 * Makes the slider between two limits that rounds to the given decimals.
 */
namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IPercentageValueFactory
    {
        IPercentageValue Create(double min, double max, int decimals);
    }
}
