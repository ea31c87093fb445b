namespace GARDEZO.Core.Common.Fault
{
    /// <summary>
    /// Simple struct for datsturctures time.
    /// Implementation of datastructures:
    /// Firmware boot code >= V3.60; Application >= V0108 1.52;
    /// </summary>
    public interface IFaultStructureTime
    {
        #region PROPERTIES
        /// <summary>
        /// Every part is a ushort, so Day, Hour and the others are not held to calendar or clock
        /// ranges by the type.
        /// </summary>
        ushort Year { get; set; }

        ushort Day { get; set; }

        ushort Hour { get; set; }

        ushort Minute { get; set; }

        ushort Second { get; set; }
        #endregion
    }
}
