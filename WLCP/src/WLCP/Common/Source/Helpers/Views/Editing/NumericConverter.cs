/*
 * Converts between numbers and text for the drive and the user. Parsing accepts both dot and local
 * notation, and text for the drive always uses a dot.
 */
using System.Globalization;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public class NumericConverter : INumericConverter
    {
        public bool TryParse(string text, out double value)
        {
            value = 0;
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }

            // The invariant culture is tried first, so "1.5" reads as 1.5 everywhere. Float style
            // allows no group separators, so on a comma culture "1,5" fails there and then reads
            // as 1.5 in the current culture.
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                || double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        public string ToText(double value, int decimals)
        {
            // For example, 3.14159 with 2 decimals gives "3.14". With 0 or fewer decimals the
            // shortest invariant form "3.14159" is used.
            return decimals > 0
                ? value.ToString("F" + decimals, CultureInfo.InvariantCulture)
                : value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
