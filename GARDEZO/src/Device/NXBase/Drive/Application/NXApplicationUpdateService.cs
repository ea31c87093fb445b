/*
 * Loads a new application onto a drive from an archive, and manages which installed application is
 * active. Execute reads the entry for application number 1 from the archive's VCNINFO.INI. It then
 * runs the checks in IsLoadingAllowed in turn: motor state from the device control, then drive
 * type and firmware-interface number from the device info service. Only when all of them pass does
 * it write a short VFS script into a memory stream and hand it, with a VfsFileProvider over the
 * same archive, to the VFS executer. SetActiveApplication and ListApplications are thin calls on
 * the init and application-name objects.
 */
namespace GARDEZO.Device.NXBase.Drive.Application
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Common.Utils;
    using Core.Common.Identification;
    using Core.Common.Logger;
    using Core.Common.Return;
    using Core.Device.Control;
    using Core.Device.Identification;
    using Core.Drive.Application;
    using Core.Platform.IO.Compression;
    using Core.Transport.HMI.Object;
    using Utils;

    public class NXApplicationUpdateService : IApplicationUpdateService
    {
        private readonly IVfsExecuter _vfsExecuter;
        private readonly IDeviceControlInterface _deviceControl;
        private readonly IDeviceInfoService _deviceInfo;
        private readonly IInitObject _initObject;
        private readonly IApplicationNameObject _applicationNameObject;
        private readonly ILogger _logger;

        public NXApplicationUpdateService(IVfsExecuter vfsExecuter, IDeviceControlInterface deviceControl, IDeviceInfoService deviceInfo, 
            IInitObject initObject, IApplicationNameObject applicationNameObject, ILogger logger)
        {
            _vfsExecuter = vfsExecuter;
            _deviceControl = deviceControl;
            _deviceInfo = deviceInfo;
            _initObject = initObject;
            _applicationNameObject = applicationNameObject;
            _logger = logger;
        }

        /// <summary>
        /// Returns the first failing check result unchanged, without touching the drive, and
        /// returns Ok once the executer call completes. A VCNINFO entry with no FileName throws
        /// InvalidOperationException before any check runs, and exceptions from the checks or the
        /// executer propagate to the caller.
        /// </summary>
        public IServiceReturn Execute(IArchive archive)
        {
            using (var memStream = new MemoryStream())
            {
                // Only application number 1 is read from the archive; its drive type and firmware
                // id feed the checks below.
                var vcnInfo = VcnInfoHandler.ReadInfoByApplicationNumber(archive, 1);
                if (vcnInfo.FileName == null)
                    throw new InvalidOperationException($"Failed to find application name from {"VCNINFO.INI"}!");

                var result = IsLoadingAllowed(vcnInfo.ApplicationDriveType, vcnInfo.ApplicationFwId);

                if (result.Ok)
                {
                    StreamWriter vfsWriter = new StreamWriter(memStream);

                    // Erase old application from flash before loading new application
                    vfsWriter.WriteLine(@"#include ""eraseAppl.vfs""");
                    vfsWriter.WriteLine("dcb=0;");
                    // The script runs in this order: the erase include, the dcb assignment, the
                    // application's own script, then the post-load script. With FileName "APP1"
                    // this line emits #include "APP1.vfs".
                    vfsWriter.WriteLine(@"#include ""{0}.vfs""", vcnInfo.FileName);
                    vfsWriter.WriteLine(@"#include ""_postLoadApp.vfs""");
                    // Flush pushes the writer's buffered text into memStream, and the seek rewinds
                    // it. Without either step the executer would start reading at the end of the
                    // stream and see an empty or partial script.
                    vfsWriter.Flush();
                    memStream.Seek(0, SeekOrigin.Begin);

                    _vfsExecuter.Execute(new VfsFileProvider(archive), memStream);
                }
                else
                {
                    return result;
                }
            }
            return new ServiceReturn { Ok = true };
        }

        public bool SetActiveApplication(byte applicationNumber)
        {
            short activeAppsBitName;
            return _initObject.SetActiveApplication(applicationNumber, out activeAppsBitName);
        }

        /// <summary>
        /// Probes application numbers 1 through 10. Numbers for which ReadApplicationInfo returns
        /// null are left out, so keys can have gaps, and the dictionary is empty when none answer.
        /// </summary>
        public IDictionary<byte, IApplicationInfoStructure> ListApplications()
        {
            var applications = new Dictionary<byte, IApplicationInfoStructure>();
            for (byte i = 1; i <= 10; ++i)
            {
                var info = _applicationNameObject.ReadApplicationInfo(i);
                if (info != null)
                    applications[i] = info;
            }
            return applications;
        }

        /// <summary>
        /// The checks run in a fixed order and the first failure wins, each mapped to its own
        /// ServiceError. Only the motor check logs here; the other two log their own reason.
        /// </summary>
        private ServiceReturn IsLoadingAllowed(string appTarget, string appFwId)
        {
            if (!MotorIsNotRunning())
            {
                _logger.ErrorWithFormat("Application update not allowed when Motor Running.");
                return new ServiceReturn { Ok = false, Error = ServiceError.ApplicationLoading_MotorRunning };
            }

            if (!TargetMatch(appTarget))
                return new ServiceReturn { Ok = false, Error = ServiceError.ApplicationLoading_DriveType_MisMatch };

            if (!IsFwIdCompatible(appFwId))
                return new ServiceReturn { Ok = false, Error = ServiceError.ApplicationLoading_FwInterface_MisMatch };

            return new ServiceReturn { Ok = true };
        }

        private bool TargetMatch(string appTarget)
        {
            // Device's info
            var deviceDriveType = _deviceInfo.GetInfo(DeviceInfoType.DriveType);
            if (string.IsNullOrEmpty(deviceDriveType))
            {
                _logger.ErrorWithFormat("Failed to read {0}", DeviceInfoType.DriveType);
                return false;
            }

            // This is an ordinal, case-sensitive substring test: device type "ABC" passes for an
            // application target of "ABC,XYZ" as well as "ABC". An unreadable device type has
            // already failed before this point.
            if (appTarget.Contains(deviceDriveType))
                return true;

            _logger.ErrorWithFormat("Drive type mismatch. ConnectedDriveType={0}, ApplicationDriveType={1}", deviceDriveType, appTarget);
            return false;
        }

        private bool IsFwIdCompatible(string vcnFwId)
        {
            // Device's info
            var deviceFwNumber = _deviceInfo.GetInfo(DeviceInfoType.NX_FirmwareInterface);
            if (string.IsNullOrEmpty(deviceFwNumber))
            {
                _logger.ErrorWithFormat("Failed to read {0}", DeviceInfoType.NX_FirmwareInterface);
                return false;
            }

            // Compatible only when the integer parts before the first dot are equal and the whole
            // device number, parsed as an invariant-culture double, is at least the application's.
            // Device "3.5" with application "3.4" passes; device "4.0" with application "3.9"
            // fails because 4 ≠ 3. A non-numeric part makes Convert throw FormatException.
            var deviceSplit = deviceFwNumber.Split('.');
            var vcnSplit = vcnFwId.Split('.');

            var deviceMain = Convert.ToInt32(deviceSplit[0]);
            var vcnMain = Convert.ToInt32(vcnSplit[0]);
            var vcnNumber = Convert.ToDouble(vcnFwId, CultureInfo.InvariantCulture);
            var deviceNumber = Convert.ToDouble(deviceFwNumber, CultureInfo.InvariantCulture);
            if (deviceMain == vcnMain && deviceNumber >= vcnNumber)
                return true;

            _logger.ErrorWithFormat("Firmware of the drive is not compatible with the application. " +
                "Drive FW-Interface={0}, Application FW-Interface={1}", deviceFwNumber, vcnFwId);
            return false;

        }

        private bool MotorIsNotRunning()
        {
            var control = _deviceControl.GetStatus();
            // Any MotorState other than NotRunning blocks loading; GetStatus supplies the current
            // status from the device control.
            return control.MotorState == MotorState.NotRunning;
        }

    }
}
