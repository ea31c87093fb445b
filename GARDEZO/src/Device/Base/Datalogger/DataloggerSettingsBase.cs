using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Datalogger.Metadata;
using GARDEZO.Core.Datalogger.Status;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Vdb;
using System;
using System.Collections.Generic;
using System.IO;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Device.Base.Datalogger
{
    /// <summary>
    /// Class realizes basic settings functionality for specific dataloggers using and builds 
    /// up on the DataTable vdb concept.
    /// Shall be overwritten to implement a specific datalogger feature set.
    /// </summary>
    public abstract class DataloggerSettingsBase : IDataloggerSettings
    {
        #region members

        /// <summary>
        /// Depending on the device the data must be written in different format, this field determines that format.
        /// </summary>
        protected readonly bool IsLittleEndian;

        /// <summary>
        /// These column names are static but not readonly, so changing them affects every settings
        /// instance and every file written or read afterwards.
        /// </summary>
        protected static string ConfigTableDefineColumnName = "Define";
        protected static string ConfigTableValueColumName = "Value";

        protected readonly ILogger Logger;

        /// <summary>
        /// These keys are matched exactly and case sensitively when reading the config table in
        /// ParseBaseDataloggerConfig.
        /// </summary>
        protected const string ConfigTableDefineSampleRate = "SampleRate";
        protected const string ConfigTableDefineTriggerPosition = "TriggerPosition";
        protected const string ConfigTableDefineMode = "Mode";
        protected const string ConfigTableDefineOverWrite = "OverWrite";
        protected const string ConfigTableDefineDisk = "Disk";
        protected static readonly string SignalTypeColumnName = "SignalType";
        protected static readonly string SignalCategoryColumnName = "Category";
        protected static readonly string SignalNameColumnName = "Signal";
        protected static readonly string SignalCommentColumnName = "Comment";

        #endregion

        #region abstract

        /// <summary>
        /// Provides the values for the config table
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="columnValues"></param>
        protected abstract bool GetConfigTableColumnsAndRows(out IEnumerable<string> columns, out IList<IList<string>> columnValues);

        /// <summary>
        /// Formats the signal in a string for the values table
        /// </summary>
        /// <param name="signal">One specified signal</param>
        protected abstract string GetSignalNameColumnValue(IDataloggerSignal signal);

        /// <summary>
        /// Provides the values for the trigger table
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="columnValues"></param>
        protected abstract bool GetTriggersTableColumnsAndRows(out IEnumerable<string> columns, out IEnumerable<IList<string>> columnValues);

        /// <summary>
        /// Used to create the trigger for this settings instance
        /// </summary>
        /// <param name="triggerTable">Row of the trigger table</param>
        protected abstract IDataloggerTrigger CreateTrigger(IDataTable triggerTable);

        /// <summary>
        /// Creates the specific DataloggerConfig
        /// </summary>
        /// <param name="f">The DataTable with all needed informaton for the DataloggerConfig</param>
        protected abstract IDataloggerConfig ParseConfig(IDataTable f);

        /// <summary>
        /// Used to create the signal for this settings instance
        /// </summary>
        /// <param name="type">Datatype index for the created IDataloggerSignal</param>
        /// <param name="name">Name for the created IDataloggerSignal</param>
        /// <param name="category">Categorytype for the created IDataloggerSignal</param>
        /// <param name="comment">Comment for the created IDataloggerSignal</param>
        protected abstract IDataloggerSignal CreateSignal(uint type, string name, SignalCategoryType category, string comment);

        #endregion

        #region virtual

        /// <summary>
        /// Table names must match between writing and reading; a derived class that overrides one
        /// cannot read files written under the other name.
        /// </summary>
        protected virtual string SettingsVdbSignalsTableName => "DL_SIGNALS";
        protected virtual string SettingsVdbTriggersTableName => "DL_TRIGGERS";
        protected virtual string SettingsVdbConfigTableName => "DL_CONFIG";

        #endregion

        #region constructor

        /// <summary>
        /// Basecontructor receives basic informations for operation
        /// </summary>
        /// <param name="isLittleEndian">For some dataloggers alignment is needed as a specific feature</param>
        /// <param name="logger">Logger to</param>
        protected DataloggerSettingsBase(bool isLittleEndian, ILogger logger)
        {
            IsLittleEndian = isLittleEndian;
            Logger = logger;
        }
        #endregion

        #region public

        /// <summary>
        /// Copies references, not contents, so the signal list, trigger and config are shared with
        /// the source settings. InNativeFormat is left unchanged.
        /// </summary>
        public void Init(IDataloggerSettings settings)
        {
            this.Config = settings.Config;
            this.Signals = settings.Signals;
            this.Trigger = settings.Trigger;
        }

        /// <summary>
        /// Initializes from vdb binary stream
        /// </summary>
        public void Init(Stream settingsStream)
        {
            InitFromBinary(settingsStream);
        }

        /// <summary>
        /// Specifies the datalogger family
        /// </summary>
        public DataloggerType? Type { get; }

        /// <summary>
        /// List of all IDataloggerSignal
        /// </summary>
        public IList<IDataloggerSignal> Signals { get; set; }

        /// <summary>
        /// The Trigger which is used for this setup
        /// </summary>
        public IDataloggerTrigger Trigger { get; set; }

        /// <summary>
        /// The config which defines the basic settings
        /// </summary>
        public IDataloggerConfig Config { get; private set; }

        /// <summary>
        /// The settings as a native binary byte array
        /// </summary>
        public byte[] InNativeFormat { get; private set; }

        /// <summary>
        /// Get the settings as a file binary stream
        /// </summary>
        /// <returns>Binary Stream</returns>
        public Stream GetAsBinary()
        {
            // Tables are written in the order signals, triggers, config. A null table from a
            // failed builder is passed into the file as it is.
            return new MemoryStream(new VdbFile(GetTables()).AsBinary);
        }

        /// <summary>
        /// Generates a IEnumerable out of Datatables
        /// </summary>
        /// <returns>IEnumerable with all Datatables</returns>
        private IEnumerable<IDataTable> GetTables()
        {
            //all need datatables
            var tables = new List<IDataTable>();

            tables.Add(GetSignalsTable());
            tables.Add(GetTriggersTable());
            tables.Add(GetConfigTable());

            return tables;
        }

        /// <summary>
        /// Get basic config table which is common in multiple datalogger devices
        /// </summary>
        protected IDataTable GetConfigTable()
        {
            // Row lists here are lists of strings, one cell per column in the column order
            // returned.
            System.Collections.Generic.IEnumerable<string> tableColumns;
            IList<IList<string>> tableColumnValues;

            if (GetConfigTableColumnsAndRows(out tableColumns, out tableColumnValues))
            {
                return BuildTable(SettingsVdbConfigTableName, tableColumns, tableColumnValues);
            }
            return null;
        }

        private IDataTable BuildTable(
            string name,
            System.Collections.Generic.IEnumerable<string> columns,
            System.Collections.Generic.IEnumerable<IList<string>> columnValues)
        {
            // Each row is expected to supply its cells in the same order as the columns.
            VdbTable table = null;
            table = new VdbTable(columns, name, 0);
            foreach (IList<string> row in columnValues)
            {
                table.AddNewRowWithCells(row);
            }
            return table;
        }

        /// <summary>
        /// Builds a table which contains all signal options as inspected
        /// </summary>
        protected virtual bool GetSignalsTableColumnsAndRows(out IEnumerable<string> columns, out IEnumerable<IList<string>> columnValues)
        {
            // Column order is name, category, type, comment; ParseSignal reads by name, so order
            // only matters to the file layout.
            IList<string> baseTableColumns = new List<string>();
            IList<IList<string>> baseTableValues = new List<IList<string>>();
            baseTableColumns.Add(SignalNameColumnName);
            baseTableColumns.Add(SignalCategoryColumnName);
            baseTableColumns.Add(SignalTypeColumnName);
            baseTableColumns.Add(SignalCommentColumnName);

            columns = baseTableColumns;

            // Throws if Signals was never set; an empty list yields a table with columns and no
            // rows.
            foreach (var signal in Signals)
            {
                IList<string> row = new List<string>();
                row.Add(GetSignalNameColumnValue(signal));
                // Category is stored as its numeric value, e.g. a category with value 2 is written
                // as "2", and read back with Convert.ToUInt32.
                row.Add(Convert.ToUInt32(signal.Category).ToString());
                row.Add(signal.DataType.ToString());
                // A null comment is stored as empty, so after a round trip it comes back as an
                // empty string, not null.
                row.Add(signal.Comment ?? string.Empty);

                baseTableValues.Add(row);
            }
            columnValues = baseTableValues;

            return true;
        }

        /// <summary>
        /// Builds a table which contains all signal options as inspected
        /// </summary>
        protected IDataTable GetSignalsTable()
        {
            bool status = false;
            IEnumerable<string> tableColumns;
            IEnumerable<IList<string>> tableColumnValues;

            status = GetSignalsTableColumnsAndRows(out tableColumns, out tableColumnValues);

            if (status)
            {
                return BuildTable(SettingsVdbSignalsTableName, tableColumns, tableColumnValues);

            }
            return null;
        }

        /// <summary>
        /// Builds a table which contains the trigger inspections
        /// </summary>
        protected IDataTable GetTriggersTable()
        {
            IEnumerable<string> tableColumns;
            IEnumerable<IList<string>> tableColumnValues;

            if (GetTriggersTableColumnsAndRows(out tableColumns, out tableColumnValues))
            {
                return BuildTable(SettingsVdbTriggersTableName, tableColumns, tableColumnValues);
            }
            return null;
        }

        /// <summary>
        /// Provides the basic config table rows for the derivated implementation
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="columnValues"></param>
        protected bool GetBaseDataloggerConfigRowsAndColumns(out IEnumerable<string> columns, out IList<IList<string>> columnValues)
        {
            IList<string> commenTableColumns = new List<string>();
            IList<IList<string>> commonTableValues = new List<IList<string>>();
            commenTableColumns.Add(ConfigTableDefineColumnName);
            commenTableColumns.Add(ConfigTableValueColumName);

            // Only the sample rate row is written here, although the reader also understands
            // trigger position, mode, overwrite and disk; derived classes add those rows. Throws
            // if Config is null.
            commonTableValues.Add(new List<string>(new string[] { ConfigTableDefineSampleRate, Config.SampleRate.ToString() }));
            columns = commenTableColumns;
            columnValues = commonTableValues;

            return true;
        }

        /// <summary>
        /// Provides the basic trigger table columns for the derivated implementation
        /// </summary>
        /// <returns></returns>
        protected IList<string> GetBaseDataloggerTriggerColumns()
        {
            List<string> commenTableColumns = new List<string>();
            commenTableColumns.Add(SignalNameColumnName);
            commenTableColumns.Add(SignalCategoryColumnName);
            commenTableColumns.Add(SignalTypeColumnName);

            return commenTableColumns;
        }

        /// <summary>
        /// Initializes the settings using a previously saved settings file
        /// </summary>
        /// <param name="s">The file using the GARDEZO file format</param>
        /// <returns></returns>
        public bool InitFromBinary(Stream s)
        {
            // Returns false instead of throwing on any parse error, but properties set before the
            // failure stay changed, so a failed call can leave config updated and signals from an
            // earlier state.
            var parseSuccess = false;
            try
            {
                var f = new VdbFile(s);

                // Keeps the bytes as re-serialized by the file object, not necessarily the exact
                // input bytes.
                InNativeFormat = f.AsBinary;

                // Order matters only for partial failure: config is replaced first, then signals,
                // then trigger.
                Config = ParseConfig(f[SettingsVdbConfigTableName]);
                Signals = ParseSignals(f[SettingsVdbSignalsTableName]);

                Trigger = CreateTrigger(f[SettingsVdbTriggersTableName]);

                parseSuccess = true;
            }
            catch (Exception ex)
            {
                Logger.ErrorWithFormat("Exception {0} occured while parsing vdbFile stream to IDataloggerSettings", ex.ToString());
            }
            finally
            {
                // The stream is always disposed, even on success, so callers must not reuse it
                // afterwards.
                s.Dispose();
            }
            return parseSuccess;
        }

        /// <summary>
        /// Get signals out of a specific DataTable
        /// </summary>
        protected virtual IList<IDataloggerSignal> ParseSignals(IDataTable f)
        {
            IList<IDataloggerSignal> returner = new List<IDataloggerSignal>();
            foreach (IDataTableRow row in f.Rows)
            {
                returner.Add(ParseSignal(row));
            }
            return returner;
        }

        /// <summary>
        /// Parses one row of a DataTable into a IDataloggerSignal
        /// </summary>
        protected virtual IDataloggerSignal ParseSignal(IDataTableRow row)
        {
            uint dataType = 0;
            string comment = null;

            // The row is indexed by the comment column without a Contains check, unlike the type
            // column, so a table lacking that column may throw here.
            if (row[SignalCommentColumnName] != null)
            {
                comment = row[SignalCommentColumnName].ToString();
            }

            if (row.Contains(SignalTypeColumnName) && row[SignalTypeColumnName] != null)
            {
                // An unparsable or missing type leaves dataType at 0 instead of failing.
                uint.TryParse(row[SignalTypeColumnName].ToString(), out dataType);
            }

            var signal = CreateSignal(
                dataType,
                row[SignalNameColumnName].ToString(),
                (SignalCategoryType)Convert.ToUInt32(row[SignalCategoryColumnName]),
                comment
            );

            return signal;
        }

        /// <summary>
        /// Parses one row of a DataTable into a DataloggerConfigBase
        /// </summary>
        protected DataloggerConfigBase ParseBaseDataloggerConfig(IDataTable t)
        {
            ushort sampleRate = 0;
            byte triggerPosition = 0;
            TriggerMode mode = TriggerMode.Unknown;
            OverWriteType overwrite = OverWriteType.Unkown;
            MemoryType disk = MemoryType.Unkown;

            // Unknown defines are ignored; a define given twice keeps the last value. Missing rows
            // leave the defaults 0 and Unknown.
            foreach (IDataTableRow row in t.Rows)
            {
                switch (row[ConfigTableDefineColumnName].ToString())
                {
                    case ConfigTableDefineSampleRate:
                        {
                            // Convert throws on values outside the target range, e.g. a sample
                            // rate above 65535 or a trigger position above 255.
                            sampleRate = Convert.ToUInt16(row[ConfigTableValueColumName]);
                            break;
                        }
                    case ConfigTableDefineTriggerPosition:
                        {
                            triggerPosition = Convert.ToByte(row[ConfigTableValueColumName]);
                            break;
                        }
                    case ConfigTableDefineMode:
                        {
                            mode = ModeStringToEnum(row[ConfigTableValueColumName].ToString());
                            break;
                        }
                    case ConfigTableDefineOverWrite:
                        {
                            overwrite = OverWriteStringToEnum(row[ConfigTableValueColumName].ToString());
                            break;
                        }
                    case ConfigTableDefineDisk:
                        {
                            disk = DiskStringToEnum(row[ConfigTableValueColumName].ToString());
                            break;
                        }
                }
            }
            return new DataloggerConfigBase(sampleRate, triggerPosition, mode, overwrite, disk);
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected virtual MemoryType DiskStringToEnum(string str)
        {
            // Comparison ignores case for reading, while DiskEnumToString writes "Ram" and
            // "Flash", so both round trip.
            switch (str.ToLower())
            {
                case "flash":
                    return MemoryType.Flash;
                case "ram":
                    return MemoryType.RAM;
                default:
                    throw new ArgumentException("Invalid disk mode: " + str);
            }
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected virtual string DiskEnumToString(MemoryType enumerator)
        {
            switch (enumerator)
            {
                case MemoryType.RAM:
                    return "Ram";
                case MemoryType.Flash:
                    return "Flash";
                case MemoryType.Unkown:
                default:
                    throw new ArgumentException("Invalid disk mode: " + enumerator.ToString());
            }
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected virtual OperatorType OperatorStringToEnum(string str)
        {
            switch (str)
            {
                case ">":
                    return OperatorType.GreaterThan;
                case ">=":
                    return OperatorType.GreaterOrEqual;
                case "<":
                    return OperatorType.LessThan;
                case "<=":
                    return OperatorType.LessOrEqual;
                case "==":
                    return OperatorType.Equal;
                case "!=":
                    return OperatorType.Different;
                case "^=":
                    return OperatorType.Rising;
                case "v=":
                    return OperatorType.Falling;
                default:
                    throw new ArgumentException("Invalid operator mode: " + str);
            }
        }
        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected virtual string OperatorEnumToString(OperatorType enumerator)
        {
            switch (enumerator)
            {
                case OperatorType.GreaterThan:
                    return ">";
                case OperatorType.GreaterOrEqual:
                    return ">=";
                case OperatorType.LessThan:
                    return "<";
                case OperatorType.LessOrEqual:
                    return "<=";
                case OperatorType.Equal:
                // Off is written as "==", so it reads back as Equal and Off does not survive a
                // round trip.
                case OperatorType.Off:
                    return "==";
                case OperatorType.Different:
                    return "!=";
                case OperatorType.Rising:
                    return "^=";
                case OperatorType.Falling:
                    return "v=";
                default:
                    throw new ArgumentException("Invalid operator mode: " + enumerator.ToString());
            }
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected static OverWriteType OverWriteStringToEnum(string str)
        {
            // Overwrite and mode strings are matched case sensitively, unlike disk.
            switch (str)
            {
                case "Yes":
                    return OverWriteType.Yes;
                case "No":
                    return OverWriteType.No;
                default:
                    throw new ArgumentException("Invalid overwrite mode: " + str);
            }
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected static string OverWriteEnumToString(OverWriteType enumerator)
        {
            switch (enumerator)
            {
                case OverWriteType.Yes:
                    return "Yes";
                case OverWriteType.No:
                    return "No";
                default:
                    throw new ArgumentException("Invalid overwrite mode: " + enumerator);
            }
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected static TriggerMode ModeStringToEnum(string str)
        {
            switch (str)
            {
                case "Single":
                    return TriggerMode.Single;
                case "Auto":
                    return TriggerMode.Auto;
                default:
                    throw new ArgumentException("Invalid trigger mode: " + str);
            }
        }

        /// <summary>
        /// Provides the string operation for the specified IDataloggerTrigger
        /// </summary>
        protected static string ModeEnumToString(TriggerMode enumerator)
        {
            switch (enumerator)
            {
                case TriggerMode.Single:
                    return "Single";
                case TriggerMode.Auto:
                    return "Auto";
                default:
                    throw new ArgumentException("Invalid trigger mode: " + enumerator.ToString());
            }
        }
        #endregion
    }
}
