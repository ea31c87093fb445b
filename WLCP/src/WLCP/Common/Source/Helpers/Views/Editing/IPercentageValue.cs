namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A slider over a range of numbers: 0 % is the least, 100 % the greatest.
    /// </summary>
    public interface IPercentageValue
    {
        int ToPercentage(double value);

        double FromPercentage(int percentage);
    }
}
