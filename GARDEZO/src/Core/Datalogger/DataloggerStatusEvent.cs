using GARDEZO.Core.Datalogger.Status;

namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// DataloggerStatus event.
    /// </summary>
    /// <param name="signalsAndValues">Would provide information about the Datalogger Status.</param>
    /// <param name="dataloggerType">Would provide information about the Datalogger Type.</param>
    public delegate void DataloggerStatusEvent(IDataloggerSignalValues signalsAndValues, DataloggerType dataloggerType);
}
