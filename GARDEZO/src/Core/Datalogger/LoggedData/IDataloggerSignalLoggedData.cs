using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger.LoggedData
{
    /// <summary>
    /// Holds logged datalogger signal values. 
    /// </summary>
    public interface IDataloggerSignalLoggedData
    {
        /// <summary>
        /// List of the logged time values and all its signal values.
        /// </summary>
        IList<ILoggedTime> LoggedTimes { get; }

        /// <summary>
        /// Gets datalogger signal logdata in native device format.
        /// </summary>
        byte[] InNativeFormat { get; }
    }
}
