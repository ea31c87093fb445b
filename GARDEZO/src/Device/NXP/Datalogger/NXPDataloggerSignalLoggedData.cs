/*
 * Converts parsed signal records into logged times and keeps the raw memory bytes beside them.
 * Each record becomes one time entry. Its values pair the record's i-th sample with the i-th
 * signal definition from the settings.
 */
using System.Collections.Generic;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Device.Base.Datalogger.LoggedData;
using GARDEZO.Device.NXP.Datalogger.Transport;
using GARDEZO.Core.Datalogger.Status;

namespace GARDEZO.Device.NXP.Datalogger
{
    public class NXPDataloggerSignalLoggedData : IDataloggerSignalLoggedData
    {
        public NXPDataloggerSignalLoggedData(IList<IDataloggerSignal> sigDefs, NXPDataloggerObject.SignalRecord[] sigData, byte[] nativeFormat)
        {
            LoggedTimes = new List<ILoggedTime>();
            for (int j = 0; j < sigData.Length; j++)
            {
                var data = sigData[j];
                var loggedValues = new List<ILoggedSignalValue>();
                for (int i = 0; i < data.data.Length; i++)
                {
                    // Samples beyond the number of definitions are dropped. For example, 5 samples
                    // with 3 definitions give 3 values. A record with fewer samples than
                    // definitions gives only as many values as it has samples.
                    if (i >= sigDefs.Count)
                    {
                        break;
                    }
                    var def = sigDefs[i];
                    var loggedValue = new LoggedSignalValue(def, data.data[i]);
                    loggedValues.Add(loggedValue);
                }
                LoggedTimes.Add(new LoggedTime(data.timeUs, loggedValues));
            }
            InNativeFormat = nativeFormat;
        }

        public IList<ILoggedTime> LoggedTimes { get; }
        public byte[] InNativeFormat { get; }
    }
}
