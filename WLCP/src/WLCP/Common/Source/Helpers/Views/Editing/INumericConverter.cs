namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Numbers as the drive and the user write them.
    /// </summary>
    public interface INumericConverter
    {
        /// <summary>
        /// Reads a number written with a dot, or in the phone's own way.
        /// </summary>
        bool TryParse(string text, out double value);

        /// <summary>
        /// The number as the drive takes it: with a dot, and with the given decimals when there are any.
        /// </summary>
        string ToText(double value, int decimals);
    }
}
