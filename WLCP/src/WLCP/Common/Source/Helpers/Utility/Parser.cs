namespace WLCP.Common.Source.Helpers.Utility
{
    /// <summary>
    /// Splits drive value texts at the first space: the number comes first, the unit after it.
    /// </summary>
    public class Parser : IParser
    {
        public (string unit, string value) ParseValueAndUnit(string rawValue)
        {
            if (string.IsNullOrWhiteSpace(rawValue))
            {
                return (string.Empty, string.Empty);
            }

            var text = rawValue.Trim();
            var space = text.IndexOf(' ');
            if (space < 0)
            {
                return (string.Empty, text);
            }

            return (text.Substring(space + 1).Trim(), text.Substring(0, space));
        }
    }
}
