/*
 * Wraps one datalogger status in the signal-values interface; the status is set only by the
 * constructor.
 */
using GARDEZO.Core.Datalogger.Status;

namespace GARDEZO.Device.Base.Datalogger.Status
{
    public class DataloggerSignalValues : IDataloggerSignalValues
    {
        public DataloggerSignalValues(IDataloggerStatus status)
        {
            Status = status;
        }

        public IDataloggerStatus Status { get; private set; }
    }
}
