using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Holds relevant data for a Datalogger signal.
    /// </summary>
    public interface IDataloggerSignal
    {
        /// <summary>
        /// Gets the name of the datalogger signal.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the reference of the datalogger signal.
        /// </summary>
        IReference Reference { get; }

        /// <summary>
        /// Gets the comment of the datalogger signal.
        /// </summary>
        string Comment { get; }

        /// <summary>
        /// Gets the datatype of the datalogger signal.
        /// </summary>
        uint DataType { get; }

        /// <summary>
        /// Gets the signalcategory of the datalogger signal.
        /// </summary>
        SignalCategoryType Category { get; }

        /// <summary>
        /// Gets the value indicating if the signal is parameter, monitoring signal value, or a real signal.
        /// </summary>
        /// <value>If the signal is parameter.</value>
        bool IsReadOnlyParameter { get; }
    }
}
