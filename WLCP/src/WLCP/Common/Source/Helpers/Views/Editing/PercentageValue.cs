/*
 * Maps numbers to whole percentages of a fixed range and back.
 */
using System;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Numbers from the slider are rounded to the given decimals.
    /// </summary>
    public class PercentageValue : IPercentageValue
    {
        private readonly double _min;
        private readonly double _max;
        private readonly int _decimals;

        public PercentageValue(double min, double max, int decimals)
        {
            _min = min;
            _max = max;
            _decimals = decimals;
        }

        public int ToPercentage(double value)
        {
            // For example, with limits 10 and 20, the value 15 gives 5 * 100 / 10 = 50. Values
            // outside the limits are clamped to 0 or 100.
            var percentage = (int)Math.Round((value - _min) * 100 / (_max - _min));
            return Math.Max(0, Math.Min(100, percentage));
        }

        public double FromPercentage(int percentage)
        {
            // For example, with limits 0 and 1 and 2 decimals, 33 % gives 0.33. Negative decimals
            // are treated as 0, which rounds to whole numbers.
            return Math.Round(_min + (_max - _min) * percentage / 100, Math.Max(0, _decimals));
        }
    }
}
