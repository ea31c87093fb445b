using GARDEZO.Core.Datalogger.LoggedData;
using System.Collections.Generic;

namespace GARDEZO.Device.Base.Datalogger.LoggedData
{
    /// <summary>
    ///     Class for storing signals at specific time
    /// </summary>
    public class LoggedTime : ILoggedTime
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="timeUs">Relative time offset [us]</param>
        /// <param name="signalValues">Value</param>
        public LoggedTime(long timeUs, IList<ILoggedSignalValue> signalValues)
        {
            // timeUs is the time offset in microseconds taken from the first column of the log
            // row; signalValues keeps the order in which they were read.
            TimeUs = timeUs;
            SignalValues = signalValues;
        }

        #region Properties

        /// <summary>
        ///     Time at witch valued are logged
        /// </summary>
        public long TimeUs { get; private set; }
        /// <summary>
        ///     Signal values
        /// </summary>
        public IList<ILoggedSignalValue> SignalValues { get; private set; }
        #endregion
    }
}
