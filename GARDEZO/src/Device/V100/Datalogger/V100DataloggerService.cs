/*
 * Drives one V100 datalogger, primary or secondary, through a device object that opens a handle,
 * sends control command codes, reads status bytes and reports file paths, while a file system
 * service moves the settings, data and metadata files. Device operations go through
 * OpenConnection, which opens the handle when it is closed and restarts the idle counter either
 * way. The timer callback TimedEvent adds 100 ms to each counter per tick, polls status while
 * KeepAlive is set, and closes the handle once the idle counter passes the timeout.
 * OpenConnection, the status read, the log download and the timeout check all take _lock.
 */
using DataloggerStatus = GARDEZO.Device.Base.Datalogger.Status.DataloggerStatus;
using System;
using System.IO;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.FileSystem;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Core.Datalogger.Metadata;
using GARDEZO.Core.Datalogger.Status;
using GARDEZO.Core.Platform.Timers;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Datalogger;
using GARDEZO.Device.Base.Datalogger.LoggedData;
using GARDEZO.Device.Base.Datalogger.Status;
using GARDEZO.Device.V100.Datalogger.Trigger;

namespace GARDEZO.Device.V100.Datalogger
{
    public class V100DataloggerService : DataloggerServiceBase
    {
        private readonly IDataloggerObject _dataloggerObject;
        private readonly IFileSystemService _fileSystemService;
        private readonly DataloggerType _dataloggerType;
        private readonly IV100LogicalOperationFactory _logicalOperationFactory;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ICachedVariableValueService _cachedVariableValueService;
        private readonly object _lock = new object();
        /// <summary>
        /// Handle from the last successful open; the control, path and status calls pass it back,
        /// and it only refers to a live connection while _isOpen is true.
        /// </summary>
        private byte _handle;
        private bool _isOpen;
        private readonly byte _dataloggerNumber;
        /// <summary>
        /// Byte order used to read the status word, also handed to every settings object this
        /// service builds.
        /// </summary>
        protected readonly bool _isLittleEndian;
        private readonly short _timeoutMs;
        protected byte Version, Revision;
        private short _statusPollMs;
        /// <summary>
        /// Millisecond counters advanced by TimedEvent: _onlineCounterMs counts since the last
        /// OpenConnection call, and _statusPollCounterMs counts since the last status poll or
        /// interval change.
        /// </summary>
        private short _onlineCounterMs;
        private short _statusPollCounterMs;
        /// <summary>
        /// Set while a TimedEvent body runs, so an overlapping tick only advances the counters and
        /// returns.
        /// </summary>
        private bool _inTimerEventAction;

        public V100DataloggerService(IDataloggerObject dataloggerObject, IFileSystemService fileSystemService,
            DataloggerType dataloggerType, ITimer keepAliveStatusTimer, IV100LogicalOperationFactory logicalOperationFactory,
            IReferenceFactory referenceFactory, ICachedVariableValueService cachedVariableValueService, ILogger logger, short statusPollMs = 1000, short timeoutMs = 10000, bool isLittleEndian = false)
            : base(keepAliveStatusTimer, logger)
        {
            _dataloggerObject = dataloggerObject;
            _fileSystemService = fileSystemService;
            _dataloggerType = dataloggerType;
            _logicalOperationFactory = logicalOperationFactory;
            _referenceFactory = referenceFactory;
            _cachedVariableValueService = cachedVariableValueService;
            // Any type other than V100Primary maps to number 2; the factory only creates
            // V100Primary and V100Secondary services. The number is passed to the open call and
            // starts most log lines.
            _dataloggerNumber = (byte) (dataloggerType == DataloggerType.V100Primary ? 1 : 2);
            _isLittleEndian = isLittleEndian;
            _timeoutMs = timeoutMs;
            // Assigned after _timeoutMs because the setter checks against it; the defaults 1000
            // and 10000 pass, while a poll time above the timeout makes the constructor throw.
            StatusPollInterval = statusPollMs;
        }

        public override short StatusPollInterval
        {
            get { return _statusPollMs; }
            set
            {
                // Accepts 100 up to _timeoutMs inclusive: with a timeout of 10000, the values 50
                // and 10001 throw, while 100 and 10000 pass. The poll counter restarts, so the new
                // interval counts from now.
                if (value < 100 || value > _timeoutMs)
                {
                    throw new InvalidOperationException(string.Format(
                        "Status poll time {0}ms is not allowed. Valid range is {1} ms to {2} ms",
                        value, 100, _timeoutMs));
                }
                _statusPollCounterMs = 0;
                _statusPollMs = value;
            }
        }

        protected override void TimedEvent(object obj)
        {
            // Both counters advance even on a skipped tick, so a slow poll still counts toward the
            // timeout. With a 10000 ms timeout and no OpenConnection call in between, the check
            // first passes on the 101st tick, when the counter reaches 10100.
            _onlineCounterMs += 100;
            _statusPollCounterMs += 100;
            if (_inTimerEventAction) return;
            _inTimerEventAction = true;

            try
            {
                // The lock guards the timeout check and close, so they cannot interleave with an
                // open, status read or download that holds _lock. Returning after the close means
                // no poll follows on the same tick.
                lock (_lock)
                if (_onlineCounterMs > _timeoutMs && _isOpen)
                {
                    CloseConnection();
                    return;
                }

                // Without KeepAlive nothing here refreshes _onlineCounterMs, so an idle open
                // handle is closed by the check above once the timeout passes.
                if (KeepAlive == false)
                    return;

                //wait for Statustimer
                if (_statusPollCounterMs < StatusPollInterval)
                    return;

                try
                {
                    // KeepAlive is cleared during the read and set back afterwards, also when the
                    // read throws, so polling goes on.
                    KeepAlive = false;
                    // The counter restarts before the read, so the next poll comes a full interval
                    // later even if this read throws.
                    _statusPollCounterMs = 0;

                    IDataloggerSignalValues statusAndValues;

                    // GetCurrentSignalvalues opens the connection if needed and restarts the idle
                    // counter, so regular polling keeps the handle open. Listeners are signalled
                    // only when the read succeeds.
                    if (GetCurrentSignalvalues(out statusAndValues))
                    {
                        SignalDataloggerStatus(statusAndValues);
                    }
                    KeepAlive = true;
                }
                catch (Exception ex)
                {
                    KeepAlive = true;
                    _logger.ErrorWithFormat("{0} Handle {1} Failed to Read Datalogger status on Timed event {2}", _dataloggerNumber, _handle, ex.ToString());
                }
            }
            finally
            {
                // Cleared in finally, so an exception or any early return inside the try does not
                // block later ticks.
                _inTimerEventAction = false;
            }
        }

        public override bool IsConnected
        {
            get { return _isOpen; }
        }

        /// <summary>
        /// Adds this service's datalogger type to the status before passing it on to the base
        /// signalling.
        /// </summary>
        protected void SignalDataloggerStatus(IDataloggerSignalValues statusAndValues)
        {
            SignalDataloggerStatus(statusAndValues, _dataloggerType);
        }

        /// <summary>
        /// Interprets codes from the open call. Here 0x02 means no datalogger, unlike LogStatus,
        /// where the same code means an invalid handle. Any unlisted code is logged as unknown.
        /// </summary>
        protected void LogOpenConnectionStatus(byte status)
        {
            switch (status)
            {
                case 0x00: //OK
                    _logger.InfoWithFormat("{0} Status Code {1} OK", _dataloggerNumber, status);
                    break;
                case 0x02: // No data logger
                    _logger.ErrorWithFormat("{0} Status Code {1} No data logger", _dataloggerNumber, status);
                    break;
                case 0x18: // Too many open data loggers
                    _logger.ErrorWithFormat("{0} Status Code {1} Too many open data loggers", _dataloggerNumber, status);
                    break;
                default:
                    _logger.ErrorWithFormat("{0} Status Code {1} UNKOWN", _dataloggerNumber, status);
                    break;
            }
        }

        /// <summary>
        /// Used after close, control, path and status calls; 0x00 is logged as info and every other
        /// code as an error.
        /// </summary>
        protected void LogStatus(byte status)
        {
            switch (status)
            {
                case 0x00: //OK
                    _logger.InfoWithFormat("{0} Handle {1} Status Code {2} OK", _dataloggerNumber, _handle, status);
                    break;
                case 0x02: // Invalid handle
                    _logger.ErrorWithFormat("{0} Handle {1} Status Code {2} INVALID HANDLE", _dataloggerNumber, _handle, status);
                    break;
                case 0x03: // Invalid control command
                    _logger.ErrorWithFormat("{0} Handle {1} Status Code {2} INVALID CONTROL", _dataloggerNumber, _handle, status);
                    break;
                default:
                    _logger.ErrorWithFormat("{0} Handle {1} Status Code {2} UNKOWN", _dataloggerNumber, _handle, status);
                    break;
            }
        }

        /// <summary>
        /// Fills the protected Version and Revision fields through the device call. It logs them
        /// whether or not the call succeeded, and returns the call's result.
        /// </summary>
        protected bool GetVersion()
        {
            var res = _dataloggerObject.GetVersion(out Version, out Revision);
            _logger.InfoWithFormat("{0} Datalogger Version is {1}.{2}", _dataloggerNumber, Version, Revision);
            return res;
        }
        
        /// <summary>
        /// Restarts _onlineCounterMs on every call, even when the handle is already open, which
        /// keeps an in-use handle from timing out. When the handle is closed, it reads the version,
        /// then opens datalogger _dataloggerNumber and stores the handle; on failure _isOpen stays
        /// false. Callers that already hold _lock may call this, because C# locks are reentrant.
        /// </summary>
        private bool OpenConnection(out byte status)
        {
            lock (_lock)
            {
                status = 0x00;
                _onlineCounterMs = 0;
                if (_isOpen)
                    return true;

                GetVersion();

                if (!_dataloggerObject.OpenConnection(_dataloggerNumber, out status, out _handle))
                {
                    LogOpenConnectionStatus(status);
                    return false;
                }

                LogOpenConnectionStatus(status);
                _isOpen = true;
                return true;
            }
        }
        
        /// <summary>
        /// Used by the timer and by Dispose: any exception from the device is logged instead of
        /// thrown.
        /// </summary>
        private void CloseConnection()
        {
            try
            {
                byte status;
                CloseConnection(out status);
            }
            catch (Exception e)
            {
                _logger.Error("Failed to close Datalogger instance.", e);
            }
        }

        /// <summary>
        /// Returns true without a device call when the handle is already closed. _isOpen is cleared
        /// whether or not the device reports success, so the next OpenConnection opens afresh.
        /// </summary>
        private bool CloseConnection(out byte status)
        {
            status = 0x00;
            if (_isOpen == false)
                return true;

            if (!_dataloggerObject.CloseConnection(out status, _handle))
            {
                LogStatus(status);
                _isOpen = false;
                return false;
            }

            _isOpen = false;
            LogStatus(status);
            return true;
        }

        /// <summary>
        /// Sends control code 0x03 with argument 0x00 on the handle; ok stays false if the open
        /// fails. StopDatalogger, ForceTrig, ResetSettings and RestoreFactoryDefaults follow the
        /// same pattern with codes 0x02, 0x06, 0x05 and 0x01.
        /// </summary>
        public override bool StartDatalogger()
        {
            bool ok = false;
            byte status;

            if (OpenConnection(out status))
                ok = _dataloggerObject.SendControlCommand(_handle, 0x03, 0x00, out status);

            // If the open failed, status holds the open call's code, so it is logged with
            // LogStatus wording.
            LogStatus(status);

            return ok;
        }

        public override bool StopDatalogger()
        {
            bool ok = false;
            byte status;

            if (OpenConnection(out status))
                ok = _dataloggerObject.SendControlCommand(_handle, 0x02, 0x00, out status);

            LogStatus(status);

            return ok;
        }

        public override bool ForceTrig()
        {
            bool ok = false;
            byte status;

            if (OpenConnection(out status))
                ok = _dataloggerObject.SendControlCommand(_handle, 0x06, 0x00, out status);

            LogStatus(status);

            return ok;
        }

        /// <summary>
        /// Gets the settings file path with path command 0x01, downloads the file and parses it
        /// through GetSettingsInstance. An empty path returns false with settings null and nothing
        /// logged here.
        /// </summary>
        public override bool GetDataloggerSettings(out IDataloggerSettings settings)
        {
            bool res = false;
            settings = null;
            var path = GetPath(0x01);
            if (!string.IsNullOrEmpty(path))
            {
                byte[] data;
                res = _fileSystemService.GetFile(path, out data);
                if (res)
                {
                    DataloggerSettingsBase sets = GetSettingsInstance(new MemoryStream(data));
                    settings = sets;
                }
                else
                {
                    _logger.ErrorWithFormat("{0} Handle {1} Reading file {2} failed!", _dataloggerNumber, _handle, path);
                }
            }
            return res;
        }

        /// <summary>
        /// Returns an empty string when the connection cannot be opened; callers treat an empty
        /// path as failure.
        /// </summary>
        protected string GetPath(byte command)
        {
            string path = string.Empty;
            byte status;

            // Search out the file path
            if (OpenConnection(out status))
            {
                _dataloggerObject.GetPath(_handle, command, out status, out path);

                LogStatus(status);
            }
            return path;
        }
        
        /// <summary>
        /// Both overloads are virtual, so a derived service can supply its own settings type. This
        /// one fills V100DataloggerSettings from an existing settings object; the stream overload
        /// fills it from binary file content.
        /// </summary>
        protected virtual DataloggerSettingsBase GetSettingsInstance(IDataloggerSettings settings)
        {
            V100DataloggerSettings sets = new V100DataloggerSettings(_isLittleEndian, _logicalOperationFactory,
                _referenceFactory, _cachedVariableValueService, _logger);
            sets.Init(settings);
            return sets;
        }

        protected virtual DataloggerSettingsBase GetSettingsInstance(Stream s)
        {
            V100DataloggerSettings sets = new V100DataloggerSettings(_isLittleEndian, _logicalOperationFactory,
                _referenceFactory, _cachedVariableValueService, _logger);
            sets.Init(s);
            return sets;
        }

        /// <summary>
        /// Writes the settings file at the path from path command 0x01, then sends the reset
        /// command 0x05. If the reset fails, factory defaults are restored and false is returned,
        /// so a false result can mean the device now holds defaults rather than its earlier
        /// settings.
        /// </summary>
        public override bool SetDataloggerSettings(IDataloggerSettings settings)
        {
            bool res = false;
            
            var path = GetPath(0x01);
            if (!string.IsNullOrEmpty(path))
            {
                var s = GetSettingsInstance(settings).GetAsBinary();
                byte[] data = new byte[s.Length];
                // The file is sent only if a single Read fills the whole buffer; a short read
                // leaves res false and logs a send failure.
                if (s.Read(data, 0, Convert.ToInt32(s.Length)) == s.Length)
                {
                    res = _fileSystemService.SendFile(path, data);
                }
                if (res)
                {
                    res = ResetSettings();
                    if (!res)
                    {
                        _logger.ErrorWithFormat("{0} Handle {1} Resetting datalogger failed! restoring factory defaults", _dataloggerNumber, _handle);
                        RestoreFactoryDefaults();
                    }
                }
                else
                {
                    _logger.ErrorWithFormat("{0} Handle {1} Sending file {2} failed!", _dataloggerNumber, _handle, path);
                }
            }
            return res;
        }

        public override bool ResetSettings()
        {
            bool ok = false;
            byte status = 0x00;
            if (OpenConnection(out status))
                ok = _dataloggerObject.SendControlCommand(_handle, 0x05, 0x00, out status);

            LogStatus(status);
            return ok;
        }

        public override bool RestoreFactoryDefaults()
        {
            bool ok = false;
            byte status;
            if (OpenConnection(out status))
                ok = _dataloggerObject.SendControlCommand(_handle, 0x01, 0x00, out status);

            LogStatus(status);
            return ok;
        }

        /// <summary>
        /// Steps run in order on the open handle. File info (status command 0x04) must succeed,
        /// then path command 0x03 gives the data file path, whose name yields file number n.
        /// Settings come from settings{n}.vdb in the same directory. Only when they parse does the
        /// download go on: control 0x07 with n, the data file itself, control 0x08 with n, then
        /// metadata{n}.vdb.
        /// </summary>
        public override bool GetNewestDataloggerLogData(out IDataloggerLoggedData logdata)
        {
            bool res = false;
            logdata = null;
            byte status;
            // Holding _lock across the whole download keeps TimedEvent from closing the handle
            // partway through.
            lock (_lock)
            if (OpenConnection(out status))
            {
                // Found out data file path to get it later
                IDataloggerDataFileInfo info = null;
                res = GetDataFileInfo(out info);

                if (res)
                {
                    string path;

                    res = _dataloggerObject.GetPath(_handle, 0x03, out status, out path);

                    LogStatus(status);

                    var file = Path.GetFileName(path);

                    // An empty file name stops the download; otherwise res carries the result of
                    // the path call.
                    if (string.IsNullOrEmpty(file))
                        res = false;

                    if (res)
                    {
                        byte number = ParseDataFileNumber(file);
                        
                        // Get signal and setting data
                        status = 0x00;
                        IDataloggerSignalLoggedData data = null;

                        IDataloggerSettings settings = null;

                        IDataloggerMetaData metadata = null;

                        // Removing the file name leaves the directory part; for example, a data
                        // path log/data3.vdb gives log/settings3.vdb.
                        var settingsPath = Path.Combine(path.Replace(Path.GetFileName(path), ""), "settings" + number + ".vdb");
                        byte[] settingsContent;

                        res = _fileSystemService.GetFile(settingsPath, out settingsContent);
                        if (res)
                        {
                            settings = GetSettingsInstance(new MemoryStream(settingsContent));
                        }

                        // Without settings nothing more is read, logdata stays null, and the
                        // failed GetFile result is returned.
                        if (settings != null)
                        {
                            res = _dataloggerObject.SendControlCommand(_handle, 0x07, number, out status);

                            LogStatus(status);

                            byte[] content;
                            if (res)
                            {
                                res = _fileSystemService.GetFile(path, out content);

                                if (res)
                                {
                                    status = 0x00;
                                    // The data is parsed with the signals and trigger from the
                                    // matching settings file. It is built even when control 0x08
                                    // fails, and that command's result then becomes res.
                                    res = _dataloggerObject.SendControlCommand(_handle, 0x08, number, out status);

                                    data = new DataloggerSignalLoggedData(new MemoryStream(content), settings.Signals,
                                        settings.Trigger, _logger);
                                    LogStatus(status);
                                }
                            }

                            var metadataPath = Path.Combine(path.Replace(Path.GetFileName(path), ""),
                                "metadata" + number + ".vdb");
                            byte[] metadataContent;
                            
                            // The final result combines the download and the metadata read, so missing metadata
                            // returns false even though log data was still built with null
                            // metadata.
                            var metadataRes = _fileSystemService.GetFile(metadataPath, out metadataContent);

                            if (metadataRes)
                                metadata = new DataloggerMetaData(new MemoryStream(metadataContent), _logger);
                            res = res && metadataRes;

                            // logdata is set whenever settings were read, even if the download
                            // failed, in which case data is null.
                            logdata = new DataloggerLoggedData(settings, data, metadata);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// fromFlash and history do not change the result: every call returns the newest log.
        /// </summary>
        public override bool GetDataloggerLogData(out IDataloggerLoggedData logdata, bool fromFlash = true, int history = 0)
        {
            return GetNewestDataloggerLogData(out logdata);
        }

        /// <summary>
        /// Takes the single character five places from the end, so a name ending in 3.vdb gives 3.
        /// Only one digit is read; a non-digit there makes Byte.Parse throw, and a name shorter
        /// than five characters makes Substring throw.
        /// </summary>
        protected byte ParseDataFileNumber(string datafileName)
        {
            var v = datafileName.Substring(datafileName.Length - 5, 1);
            return Byte.Parse(v);
        }

        /// <summary>
        /// Reads status block 0x04, and on success the first three bytes form the file info. It
        /// does not open the connection itself, so callers must open it first.
        /// </summary>
        protected bool GetDataFileInfo(out IDataloggerDataFileInfo dataFileInfo)
        {

            dataFileInfo = null;
            byte[] info = null;
            byte status;

            var res = _dataloggerObject.GetStatusInfo(_handle, 0x04, 0, out status, out info);

            LogStatus(status);

            if (res)
            {
                dataFileInfo = new DataloggerDataFileInfo(info[0], info[1], info[2]);
            }

            return res;
        }
        
        /// <summary>
        /// Reads status block 0x02 and turns its first two bytes into a 16-bit status, using the
        /// byte order set by _isLittleEndian. Only the status is filled; no signal values are read
        /// here. The lock keeps the read from interleaving with the timer's timeout close.
        /// </summary>
        public override bool GetCurrentSignalvalues(out IDataloggerSignalValues statusAndValues)
        {
            lock (_lock)
            {
                bool res = false;
                statusAndValues = null;

                byte status = 0x00;
                if (OpenConnection(out status))
                {
                    byte[] bytes = null;

                    res = _dataloggerObject.GetStatusInfo(_handle, 0x02, 0x00,
                        out status, out bytes);

                    LogStatus(status);

                    if (res)
                    {
                        ushort statusValue = CustomBitConverter.ToUInt16(bytes, 0x00, _isLittleEndian);

                        statusAndValues = new DataloggerSignalValues(new DataloggerStatus(statusValue));
                        res = true;
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Runs the base disposal first, then closes an open handle, logging rather than throwing
        /// if the close fails.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (_isOpen)
                CloseConnection();
        }
    }
}
