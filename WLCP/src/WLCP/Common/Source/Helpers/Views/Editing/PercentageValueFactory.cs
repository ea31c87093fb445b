/*
 * Creates a PercentageValue for the given limits and decimals with no checks.
 */
namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public class PercentageValueFactory : IPercentageValueFactory
    {
        public IPercentageValue Create(double min, double max, int decimals)
        {
            return new PercentageValue(min, max, decimals);
        }
    }
}
