using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.LoggedData;

namespace GARDEZO.Device.Base.Datalogger.LoggedData
{
    /// <summary>
    ///     Class for storing value of signal at specific time
    /// </summary>
    public class LoggedSignalValue : ILoggedSignalValue
    {
        /// <summary>
        ///     constructor
        /// </summary>
        /// <param name="signal">Signal</param>
        /// <param name="value">Value</param>
        public LoggedSignalValue(IDataloggerSignal signal, double value)
        {
            // Pairs one signal with the value read for it in a single trace row.
            Signal = signal;
            Value = value;
        }

        #region Properties

        /// <summary>
        ///     Signal
        /// </summary>
        public IDataloggerSignal Signal { get; private set; }
        /// <summary>
        ///     Value of signal
        /// </summary>
        public double Value { get; private set; }

        #endregion
    }
}
