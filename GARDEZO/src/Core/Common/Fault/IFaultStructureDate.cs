namespace GARDEZO.Core.Common.Fault
{
    /// <summary>
    /// Simple struct for datstructures date.
    /// Implementation of datastructures:
    /// Firmware boot code >= V3.60; Application >= V0108 1.52;
    /// </summary>
    public interface IFaultStructureDate
    {
        #region PROPERTIES
        /// <summary>
        /// Year is a ushort, while the other parts fit in a byte.
        /// </summary>
        ushort Year { get; set; }

        byte Month { get; set; }

        byte Day { get; set; }

        byte Hour { get; set; }

        byte Minute { get; set; }

        byte Second { get; set; }

        /// <summary>
        /// Milliseconds run up to 999, which does not fit a byte, hence ushort.
        /// </summary>
        ushort Millisecond { get; set; }

        /// <summary>
        /// Reserved for future implementation.
        /// </summary>
        byte Reserved { get; set; }
        #endregion
    }
}
