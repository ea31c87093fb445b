using System.Globalization;
using System.Text;
using GARDEZO.Device.NXP.Datalogger.Transport;

namespace GARDEZO.Device.NXP.Datalogger
{
    /// <summary>
    /// Writes logged data as the NCDrive text file: a short header, then one tab-separated line per
    /// record with its number, its time in milliseconds from the trigger and one column per logged
    /// signal. Numbers use the invariant culture.
    /// </summary>
    public static class NXPDataloggerNCDrive
    {
        private const string NewLine = "\r\n";

        public static string GetFile(NXPDataloggerTriggInfoStruct triggInfo, NXPDataloggerObject.SignalRecord[] signals)
        {
            var culture = CultureInfo.InvariantCulture;
            var signalCount = CountSignals(triggInfo);
            var file = new StringBuilder();

            file.Append("Samples\t").Append(triggInfo.sampleCount.ToString(culture)).Append(NewLine);
            file.Append("Post-trigger samples\t").Append(triggInfo.postSamples.ToString(culture)).Append(NewLine);

            file.Append("Line\tTime [ms]");
            for (var i = 1; i <= signalCount; i++)
            {
                file.Append("\tSignal ").Append(i.ToString(culture));
            }
            file.Append(NewLine);

            foreach (var record in signals ?? new NXPDataloggerObject.SignalRecord[0])
            {
                file.Append(record.line.ToString(culture)).Append('\t').Append((record.timeUs / 1000.0).ToString(culture));
                // ParseSignals fills the values of the used signals first and leaves the rest zero.
                for (var i = 0; i < signalCount && record.data != null && i < record.data.Length; i++)
                {
                    file.Append('\t').Append(record.data[i].ToString(culture));
                }
                file.Append(NewLine);
            }

            return file.ToString();
        }

        /// <summary>
        /// A signal is logged when its data type is not 0.
        /// </summary>
        private static int CountSignals(NXPDataloggerTriggInfoStruct triggInfo)
        {
            var count = 0;
            if (triggInfo.type != null)
            {
                foreach (var type in triggInfo.type)
                {
                    if (type != 0)
                        count++;
                }
            }
            if (triggInfo.extraType != null)
            {
                for (var i = 0; i < triggInfo.nrExtraSignals && i < triggInfo.extraType.Length; i++)
                {
                    if (triggInfo.extraType[i] != 0)
                        count++;
                }
            }
            return count;
        }
    }
}
