namespace WLCP.Common.Source.Helpers.Utility
{
    /// <summary>
    /// Reads the value texts a drive reports.
    /// </summary>
    public interface IParser
    {
        /// <summary>
        /// Splits a value text such as "50.0 Hz" into its unit ("Hz") and its value ("50.0"); a
        /// text without a unit gives an empty unit.
        /// </summary>
        (string unit, string value) ParseValueAndUnit(string rawValue);
    }
}
