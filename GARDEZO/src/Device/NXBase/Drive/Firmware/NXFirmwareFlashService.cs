/*
 * Flashes new loader and firmware images onto a drive from an archive whose INI file lists the
 * sections to use. Execute validates the archive and, if the HMI was connected at construction,
 * checks the system software and motor state. It then calls Syntax2FirmwareFlash, which collects
 * loader/firmware pairs by boot version, and StartFirmwareFlashing. That method resets and syncs
 * the drive, matches its boot version, downloads the loader, erases pools and downloads the
 * firmware. InitIniParser must load _iniData before the syntax and section lookups. Afterwards
 * Execute drops to 9600 baud, waits and writes the package name.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Ini;
using GARDEZO.Communication.SLoad;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Communication.Media;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Firmware;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Platform.Threading.Tasks;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Transport.SLoad.Update;

namespace GARDEZO.Device.NXBase.Drive.Firmware
{
    public class NXFirmwareFlashService : IFirmwareUpdateService
    {
        public const int DefaultTimeout = 8000;
        public const int SyntaxVersion = 2;
        /// <summary>
        /// Bounds the INI keys scanned under Sections2, from Section0 through Section4.
        /// </summary>
        public const int MaxFirmwareSections = 5;
        /// <summary>
        /// Pool numbers from the erase string are accepted only from 1 to 4 and are erased as
        /// indexes 0 to 3.
        /// </summary>
        public const int MaxPoolLimit = 5;

        private readonly ISLoadFirmwareFlashService _fwFlashService;
        private readonly IDeviceConnection _hmiConnection;
        private readonly IInitObject _initObject;
        private readonly IDeviceControlInterface _deviceControl;
        private readonly ISerialDataLink _serialDataLink;
        private readonly IMessageChannelReserver _messageChannelReserver;
        private readonly ICurrentTask _currentTask;
        private readonly ILogger _logger;
        /// <summary>
        /// Stays at its default unless the HMI was disconnected at construction.
        /// NoInitialHMIConnection skips the system-software and motor checks in Execute and the
        /// device reset in StartFirmwareFlashing.
        /// </summary>
        private DriveState _driveState;
        /// <summary>
        /// Null until InitIniParser succeeds; every INI lookup depends on it.
        /// </summary>
        private IniFile _iniData;

        public NXFirmwareFlashService(ISLoadFirmwareFlashService fwFlashService, IDeviceConnection hmiConnection, IInitObject initObject, IDeviceControlInterface deviceControl, ISerialDataLink serialDataLink, IMessageChannelReserver messageChannelReserver, ICurrentTask currentTask, ILogger logger)
        {
            _fwFlashService = fwFlashService;
            _hmiConnection = hmiConnection;
            // The connection state is sampled only here, so a connection made or lost later does
            // not change which checks Execute runs.
            if (_hmiConnection.ProtocolState != ProtocolState.Connected)
            {
                _driveState = DriveState.NoInitialHMIConnection;
            }
            _initObject = initObject;
            _deviceControl = deviceControl;
            _serialDataLink = serialDataLink;
            _messageChannelReserver = messageChannelReserver;
            _currentTask = currentTask;
            _logger = logger;
        }

        /// <summary>
        /// Returns Ok=false with a specific error for most failures. It throws
        /// OperationCanceledException when it sees a cancellation, and exceptions from archive or
        /// comment parsing propagate. A null token is replaced with a new CancellationToken so the
        /// later checks need no null test.
        /// </summary>
        public IServiceReturn Execute(IArchive archive, string packageName, int initialBaudRate = 115200, int baudRate = 115200, FirmwareUpdateProgress progress = null, CancellationToken cancellationToken = null)
        {
            cancellationToken = cancellationToken ?? new CancellationToken();
            var comment = ParseArchiveComment(archive);
            if (!InitIniParser(archive))
            {
                return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_IniFileMissing };
            }
            // Check Syntax version
            int syntaxVersion = _iniData.GetInteger("Versions", "SyntaxVersion");
            // Only syntax version 2 is handled below, so any other version (or none) is rejected
            // before anything is flashed.
            if (syntaxVersion != SyntaxVersion)
            {
                return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_UnknownVcnSyntaxVersion };
            }
            // These checks query the drive over the HMI link, so they run only when the drive was
            // reachable at construction.
            if (_driveState == default(DriveState))
            {
                var systemSw = GetSystemSoftwareData();
                if (systemSw == null)
                {
                    return new ServiceReturn {Ok = false, Error = ServiceError.Unknown};
                }
                // Check WelvoviaCode
                if (systemSw.WelvoviaCode == "NXP" && systemSw.VB_id == 661) // EMC2 program. EMC2 08832.222+ can be updated only with VB.661.11+ or .12+
                {
                    if (systemSw.ExtraData[6] == 1 || systemSw.ExtraData[6] == 2) // patchlevel 0.x or 1.x
                    {
                        // A missing VB line in the archive comment counts as empty.
                        string vbComment;
                        comment.TryGetValue(VcnCommentItem.VB.ToString(), out vbComment);
                        if (!string.IsNullOrEmpty(vbComment))
                        {
                            // Example: with VB_id 661 the VB value must contain "661.", so a
                            // comment line "VB=661.12" passes and "VB=662.01" is rejected.
                            if (!vbComment.Contains(systemSw.VB_id + "."))
                            {
                                return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_IncomptaibleSystemProgram };
                            }
                        }
                    }
                }

                // Check motor state
                if (MotorIsRunning())
                {
                    return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_MotorRunning };
                }
            }
            if (syntaxVersion == 2)
            {
                IServiceReturn swr = Syntax2FirmwareFlash(archive, initialBaudRate, baudRate, progress, cancellationToken);
                if (!swr.Ok)
                {
                    return swr;
                }
                if (progress != null)
                {
                    progress(FirmwareUpdatePhase.PostUpdate, 0, 1);
                }

                // Set baudrate 9600 bd to make sure that drive has time to update its files
                _serialDataLink.ChangeBaudRate(9600);
                // Ten Delay(1000) steps, with a cancellation check after each one, so a cancel is
                // honoured within one step.
                for (int timer = 0; timer < 10; timer++)
                {
                    _currentTask.Delay(1000);
                    if (cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException("Flashing firmware cancelled");
                    }
                }
                bool pkgOk = false;
                // Set system SW package name to match VCN comment
                for (int retry = 0; retry < 10; retry++)
                {
                    try
                    {
                        pkgOk = SetSoftwarePackageName(packageName);
                        break;
                    }
                    catch (Exception)
                    {
                        _logger.Debug("Exception on writing software package name.");
                        _currentTask.Delay(1000);
                    }

                    // Cancel if needed
                    if (cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException("Flashing firmware cancelled");
                    }
                }
                if (!pkgOk)
                {
                    return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_FailedToSetVcnName};
                }
                if (progress != null)
                {
                    progress(FirmwareUpdatePhase.PostUpdate, 1, 1);
                }
            }
            
            return new ServiceReturn { Ok = true };
        }

        /// <summary>
        /// Splits the archive comment into lines and each line at '='. CR and LF are separate
        /// separators, so CRLF endings leave empty pieces, which are skipped. Only the text between
        /// the first and second '=' becomes the value, a line without '=' maps to an empty value,
        /// and a repeated key makes Dictionary.Add throw, which escapes Execute. Example:
        /// "VB=661.12" gives key "VB", value "661.12".
        /// </summary>
        private Dictionary<string, string> ParseArchiveComment(IArchive archive)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(archive.ArchiveComment))
            {
                string[] commentLines = archive.ArchiveComment.Split(new[] { '\r', '\n' });
                foreach (var comment in commentLines)
                {
                    if (!string.IsNullOrEmpty(comment))
                    {
                        string[] keyValue = comment.Split(new [] { '=' });
                        dict.Add(keyValue[0], keyValue.Length > 1 ? keyValue[1] : "");
                    }
                }
            }
            return dict;
        }
        
        private bool InitIniParser(IArchive archive)
        {
            string iniFileName = null;
            // The first entry in list order whose name ends with ".ini" is used. The check is
            // case-sensitive, so ".INI" is not matched, and an archive with none makes Execute
            // fail with FirmwareFlash_IniFileMissing.
            foreach (var entryName in archive.GetEntryList())
            {
                if(entryName.EndsWith(".ini"))
                {
                    iniFileName = entryName;
                    break;
                }
            }
            if (iniFileName == null)
            {
                return false;
            }

            {
                var iniFile = archive.GetEntry(iniFileName);
                _iniData = new IniFile(iniFile.Content, ";");
                return true;
            }
        }

        private IIdentificationStructure GetSystemSoftwareData()
        {
            IIdentificationStructure id;
            short successId;
            // successId is discarded; only the boolean result decides between the identification
            // structure and null.
            if (!_initObject.GetDeviceData(TypeOfDevice.SystemSoftware, out id, out successId))
            {
                return null;
            }
            return id;
        }

        private bool SetSoftwarePackageName(string packageName)
        {
            short successId;
            return _initObject.SetSoftwarePackageName(packageName, out successId);
        }

        private bool MotorIsRunning()
        {
            return _deviceControl.GetStatus().MotorState == MotorState.Running;
        }

        /// <summary>
        /// Builds the pair list in INI section order, takes the pools to erase from the first
        /// pair's firmware data and passes both to StartFirmwareFlashing. Order matters because
        /// StartFirmwareFlashing takes the first pair whose boot version matches the drive.
        /// </summary>
        private IServiceReturn Syntax2FirmwareFlash(IArchive archive, int initialBaudRate, int baudRate, FirmwareUpdateProgress progress, CancellationToken cancellationToken)
        {
            List<IFirmware> firmwareList = new List<IFirmware>();
            // Find firmware files from the INI file sections
            for (int i = 0; i < MaxFirmwareSections; i++)
            {
                // Cancel if needed
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException("Flashing firmware cancelled");
                }
                var section = _iniData["Sections2", "Section" + i];
                // Only sections whose name starts with FIRMWARE, in any letter case, contribute a
                // pair; empty or other section names are ignored.
                if (!string.IsNullOrEmpty(section) && section.StartsWith("FIRMWARE", StringComparison.CurrentCultureIgnoreCase))
                {
                    var bootVersion = (short)_iniData.GetInteger(section, "BootVersion");
                    // Load the firmware file into the memory
                    var loaderName = _iniData[section, "Loader"];
                    var loader = archive.GetEntry(loaderName);
                    var firmwareName = _iniData[section, "Firmware"];
                    var firmware = archive.GetEntry(firmwareName);
                    var nxFirmware = new NXFirmware(bootVersion, loaderName, loader, firmwareName, firmware);
                    firmwareList.Add(nxFirmware);
                    _logger.DebugWithFormat("Found firmware for boot version {0}, loader {1} and firmware {2}", nxFirmware.BootVersion, nxFirmware.LoaderName, nxFirmware.FirmwareName);
                    if (bootVersion == 12)
                    {
                        // Apparently a hack for supporting v12 using v2 files. Duplicate boot version 12 as 2
                        firmwareList.Add(new NXFirmware(2, loaderName, loader, firmwareName, firmware));
                        i++;
                    }
                }
            }

            // Extract available pools to erase
            byte[] erasePools;
            // The erase string comes from the first pair found, whichever boot version it serves,
            // and is applied to whichever pair is later flashed.
            if (SLoadRecord.GetEraseString(firmwareList[0].Firmware, out erasePools) != SLoadStatus.Ok)
            {
                return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_FailedToGetPoolEraseString};
            }

            var fwReturn = StartFirmwareFlashing(firmwareList, initialBaudRate, baudRate, erasePools, progress, cancellationToken);
            if (!fwReturn.Ok)
            {
                return fwReturn;
            }
            
            return new ServiceReturn { Ok = true };
        }

        public bool ReadTargetId(out ushort version, out ushort revision)
        {
            return _fwFlashService.ReadTargetId(out version, out revision);
        }

        /// <summary>
        /// Holds the message channel reservation for the whole download. It is set before sync and
        /// cleared before each return and each cancellation below, so other traffic stays off the
        /// link during the boot protocol. The steps run in a fixed order: reset, sync, target ID,
        /// pair match, initial baud rate, loader, pool erase, final baud rate and firmware.
        /// </summary>
        private IServiceReturn StartFirmwareFlashing(IList<IFirmware> firmwares, int initialBaudRate, int baudRate, byte[] erasePools, FirmwareUpdateProgress progress, CancellationToken cancellationToken)
        {
            bool resetAndSyncOk = true;
            // Initial reset if driveState is not already at Boot Mode
            if (_driveState != DriveState.NoInitialHMIConnection)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException("Flashing firmware cancelled");
                }

                // Because of the short-circuit below, a failed reset skips Sync and reports the
                // same error as a failed sync.
                resetAndSyncOk = _initObject.ResetDevice();
            }

            // Sync with drive to make sure that we are in the download mode
            _messageChannelReserver.Reserved = true;
            if (!resetAndSyncOk || !_fwFlashService.Sync(DefaultTimeout))
            {
                _messageChannelReserver.Reserved = false;
                return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_ResetAndSynFailed};
            }
            // Cancel before continuing
            if (cancellationToken.IsCancellationRequested)
            {
                _messageChannelReserver.Reserved = false;
                throw new OperationCanceledException("Flashing firmware cancelled");
            }

            // Check TargetId to get bootVersion and revision
            ushort bootVersion, revision;
            if (!ReadTargetId(out bootVersion, out revision))
            {
                _messageChannelReserver.Reserved = false;
                return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_ReadingTargetIdFailed};
            }
            
            _logger.DebugWithFormat("Target version {0}, revision {1}", bootVersion, revision);
            
            // Fetch the correct file pair from the list of firmware files in the archive
            IFirmware firmware = null;
            // The first pair with a matching boot version wins, so list order decides between
            // duplicates such as the copy added for boot version 12.
            foreach (var fw in firmwares)
            {
                if (fw.BootVersion == bootVersion)
                {
                    firmware = fw;
                    break;
                }
            }
            
            if (firmware == null)
            {
                _messageChannelReserver.Reserved = false;
                return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_NoValidFirmwareFound};
            }
            _logger.DebugWithFormat("Matching boot version {0}, loader {1} and firmware {2}", firmware.BootVersion, firmware.LoaderName, firmware.FirmwareName);
            // Change baudrate for the file uploads to initial baudrate
            if (!_fwFlashService.SetBaudRate(initialBaudRate))
            {
                _messageChannelReserver.Reserved = false;
                return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_FailedToSetInitialBaudrate};
            }

            try
            {
                // Download a loader
                if (_fwFlashService.LoadRecord(firmware.Loader, progress, FirmwareUpdatePhase.Loader, cancellationToken, true) != SLoadStatus.Ok)
                {
                    _messageChannelReserver.Reserved = false;
                    return new ServiceReturn {Ok = false, Error = ServiceError.FirmwareFlash_FailedToLoadRecord};
                }
            }
            catch (OperationCanceledException)
            {
                _messageChannelReserver.Reserved = false;
                throw;
            }
            // Allow drive to finish loading loadersoft
            _currentTask.Delay(200);
            if (erasePools != null)
            {
                // Erase pools according to the file
                if (progress != null)
                {
                    progress(FirmwareUpdatePhase.ErasePool, 0, erasePools.Length);
                }
                for (int i = 0; i < erasePools.Length; i++)
                {
                    // Example: an erase string {1, 3, 0, 7} erases pools 0 and 2, while 0 and 7
                    // fall outside 1 to 4 and are skipped. Progress is reported only for erased
                    // entries, so it can stop short of the total.
                    if (erasePools[i] > 0 && erasePools[i] < MaxPoolLimit)
                    {
                        if (!_fwFlashService.ErasePool((byte) (erasePools[i] - 1)))
                        {
                            _messageChannelReserver.Reserved = false;
                            return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_FailedToEraseTargetPool};
                        }
                        if (progress != null)
                        {
                            progress(FirmwareUpdatePhase.ErasePool, (i + 1), erasePools.Length);
                        }
                    }

                    // Cancel if needed
                    if (cancellationToken.IsCancellationRequested)
                    {
                        _messageChannelReserver.Reserved = false;
                        throw new OperationCanceledException("Flashing firmware cancelled");
                    }
                }
            }
            _currentTask.Delay(200);

           
            // Change baudrate to desired baudrate fo download
            if (!_fwFlashService.SetBaudRate(baudRate))
            {
                _messageChannelReserver.Reserved = false;
                return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_FailedToSetBaudrate};
            }
            // Allow drive to update baudrate correctly
            _currentTask.Delay(200);

            try
            {
                // Download firmware
                if (_fwFlashService.LoadRecord(firmware.Firmware, progress, FirmwareUpdatePhase.Firmware, cancellationToken, false) != 0)
                {
                    _messageChannelReserver.Reserved = false;
                    return new ServiceReturn { Ok = false, Error = ServiceError.FirmwareFlash_FailedToLoadRecord};
                }
            }
            catch (OperationCanceledException)
            {
                _messageChannelReserver.Reserved = false;
                throw;
            }
            // Allow drive to finish loading firmware
            _currentTask.Delay(200);
            // Released only after the final delay, so nothing else uses the link while the drive
            // finishes loading the firmware.
            _messageChannelReserver.Reserved = false;

            return new ServiceReturn {Ok = true};
        }
    }
}
