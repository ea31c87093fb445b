using System;
using System.Collections.Generic;
using System.IO;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Vbn;

namespace GARDEZO.Device.Base.Datalogger.LoggedData
{
    /// <summary>
    /// Holds one parsed data-logger trace: one entry per table row with its time and a value for
    /// the trigger (when set) and every signal.
    /// </summary>
    public class DataloggerSignalLoggedData : IDataloggerSignalLoggedData
    {
        #region Private members

        /// <summary>
        ///     List of singals included in the trace
        /// </summary>
        private readonly IList<IDataloggerSignal> _signals;

        /// <summary>
        ///     Daatalogger trigger
        /// </summary>
        private readonly IDataloggerTrigger _trigger;

        /// <summary>
        ///     Logger
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        ///     zero based time column index in log file
        /// </summary>
        private const int LogTimeColumIndex = 0;

        #endregion

        /// <summary>
        ///     Prefix for trigger signal column in VBN
        /// </summary>
        protected string TrigSignalLogDataColumnNamePrefix { get { return "trg_"; } }

        #region Constructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="loggedData">Stream containing the VBN log file</param>
        /// <param name="signals">List of singals included in the trace</param>
        /// <param name="trigger">Datalogger trigger</param>
        /// <param name="logger">Logger</param>
        public DataloggerSignalLoggedData(Stream loggedData, IList<IDataloggerSignal> signals, IDataloggerTrigger trigger,
                                          ILogger logger)
        {
            _signals = signals;
            _trigger = trigger;
            _logger = logger;
            // Parsing runs in the constructor and also fills InNativeFormat, so both properties
            // are set once the object exists; on a parse failure LoggedTimes stays null.
            LoggedTimes = ParseLoggedDataStream(loggedData);
        }

        #endregion

        #region Parse VBN Stream

        /// <summary>
        ///     Parse log data stream
        /// </summary>
        /// <param name="s">VBN log file</param>
        private IList<ILoggedTime> ParseLoggedDataStream(Stream s)
        {
            // Any parse exception is logged and swallowed, so the caller gets null instead of an
            // exception.
            try
            {
                //Parse
                VbnFile file = new VbnFile(s);
                InNativeFormat = file.AsBinary;
                return ParseLoggedDataDataTable(file);
            }
            catch (Exception e)
            {
                _logger.ErrorWithFormat("Exception {0} occured while parsing LoggedData table stream", e.ToString());
            }
            finally
            {
                // The stream is disposed here in every case, so the caller must not use it after
                // passing it to the constructor.
                s.Dispose();
            }
            return null;
        }

        /// <summary>
        ///     Method for parsing VBN File into a specific LDB format.
        /// </summary>
        /// <param name="table">Table to parse. Must contain column Time.</param>
        /// <returns>Parsed trace</returns>
        private IList<ILoggedTime> ParseLoggedDataDataTable(IDataTable table)
        {
            // Builds the samples in row order; an empty table gives an empty list, not null.
            List<ILoggedTime> parsedData = new List<ILoggedTime>();

            foreach (IDataTableRow row in table.Rows)
            {
                // offset represents the "time" of oscilloscope - first column
                long offset = Convert.ToInt64(row[LogTimeColumIndex]);
                // Include signal and trigger to the loop
                List<IDataloggerSignal> trace = new List<IDataloggerSignal>();
                // Include trigger
                if (_trigger != null && _trigger.Reference != null)
                {
                    // The trigger goes first, so when it has a reference, SignalValues[0] of every
                    // sample belongs to the trigger and the signals follow in list order.
                    trace.Add(_trigger);
                }
                trace.AddRange(_signals);
                // Values of signals
                List<ILoggedSignalValue> valuesOfSignals = new List<ILoggedSignalValue>();

                foreach (IDataloggerSignal signal in trace)
                {
                    double val = 0;

                    // For parsing of trigger use different column name
                    if (signal is IDataloggerTrigger)
                    {
                        // The trigger column is named with the "trg_" prefix, e.g. a trigger named
                        // "Speed" is read from column "trg_Speed", so it does not clash with a
                        // signal of the same name.
                        val = Convert.ToDouble(row[string.Format("{0}{1}", TrigSignalLogDataColumnNamePrefix, signal.Name)]);
                    }
                    else
                    {
                        val = Convert.ToDouble(row[signal.Name]);
                    }
                    valuesOfSignals.Add(new LoggedSignalValue(signal, val));
                }
                parsedData.Add(new LoggedTime(offset, valuesOfSignals));
            }
            return parsedData;
        }

        #endregion

        #region IDataloggerSignalLoggedData members
        /// <summary>
        ///     Logged times and values
        /// </summary>
        public IList<ILoggedTime> LoggedTimes { get; private set; }

        /// <summary>
        ///     Data of a trace in NATIVE Format (i.e. a VBN)
        /// </summary>
        public byte[] InNativeFormat { get; private set; }
        #endregion
    }
}
