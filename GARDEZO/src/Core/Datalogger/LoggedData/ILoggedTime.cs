using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger.LoggedData
{
    /// <summary>
    /// Holds logged datalogger time value.
    /// </summary>
    public interface ILoggedTime
    {
        /// <summary>
        /// Timestamp in microseconds.
        /// </summary>
        long TimeUs { get; }

        /// <summary>
        /// All configured datalogger signal values at timestamp TimeUS.
        /// </summary>
        IList<ILoggedSignalValue> SignalValues { get; }
    }
}
