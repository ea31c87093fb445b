using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Datalogger.Signal
{
    /// <summary>
    /// Service providing all DataloggerSignal-Objects.
    /// </summary>
    public interface IDataloggerSignalFactory
    {
        /// <summary>
        /// Creates a DataloggerSignal with custom configuration.
        /// </summary>
        /// <param name="dataType">Datatype based on DataTables.</param>
        /// <param name="index">Index of the signal.</param>
        /// <param name="isReadOnlyParameter">Value indicating if signal is parameter.</param>
        /// <returns>Newly created DataloggerSignal.</returns>
        IDataloggerSignal CreateSignal(uint dataType, short index, bool isReadOnlyParameter = false);

        /// <summary>
        /// Creates a DataloggerSignal with custom configuration.
        /// </summary>
        /// <param name="reference">Reference from existing parameter.</param>
        /// <param name="isReadOnlyParameter">Value indicating if signal is parameter.</param>
        /// <returns>Newly created DataloggerSignal.</returns>
        IDataloggerSignal CreateSignal(IReference reference, bool isReadOnlyParameter = false);
    }
}
