/*
 * Exposes the drive's three status lines and its alarm line as device info values, and passes
 * every other info type to the base service. The status lines come from the alarm service. Each
 * status line holds a text id, which the language service turns into display text. The alarm line
 * is used as plain text. Each call reads the status lines fresh from the alarm service, so nothing
 * is cached between calls.
 */
using System.Collections.Generic;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Identification;
using GARDEZO.Device.VLT.Common.Drive.Identification;

namespace GARDEZO.Device.VLT.DDCP.Drive.Identification
{
    public class VLTDDCPDriveInfoService : VLTDriveInfoService
    {
        readonly IDDCPAlarmService _alarmService;
        readonly ILanguageService _languageService;

        public VLTDDCPDriveInfoService(IDDCPAlarmService alarmService, ILanguageService languageService,
            IVariableValueService variableValueService) : base(variableValueService)
        {
            _alarmService = alarmService;
            _languageService = languageService;
        }

        #region implemented abstract members of VLTDriveInfoService

        /// <summary>
        /// Builds a new list of exactly four entries from a single status-line read, so all four
        /// values come from the same snapshot. Infos that the base service handles are not included
        /// here.
        /// </summary>
        public override IList<IDeviceInfo> GetAllInfos()
        {
            var infos = new List<IDeviceInfo>();

            IStatusLines lines = _alarmService.GetStatusLines();

            infos.Add(new DriveInfo(DeviceInfoType.VLT_StatusLine1, _languageService.GetText(lines.StatusLine1, false)));
            infos.Add(new DriveInfo(DeviceInfoType.VLT_StatusLine2, _languageService.GetText(lines.StatusLine2, false)));
            infos.Add(new DriveInfo(DeviceInfoType.VLT_StatusLine3, _languageService.GetText(lines.StatusLine3, false)));
            // The alarm text goes in as it is and is not passed through the language service,
            // unlike the three status lines.
            infos.Add(new DriveInfo(DeviceInfoType.VLT_AlarmLine, lines.AlarmText));

            return infos;
        }

        /// <summary>
        /// The status lines are read before the switch, so a request for a type that the base
        /// service handles still costs one status-line read.
        /// </summary>
        public override string GetInfo(DeviceInfoType type)
        {
            IStatusLines sl = _alarmService.GetStatusLines();

            switch (type)
            {
                case DeviceInfoType.VLT_StatusLine1:
                    return _languageService.GetText(sl.StatusLine1, false);
                case DeviceInfoType.VLT_StatusLine2:
                    return _languageService.GetText(sl.StatusLine2, false);
                case DeviceInfoType.VLT_StatusLine3:
                    return _languageService.GetText(sl.StatusLine3, false);
                case DeviceInfoType.VLT_AlarmLine:
                    return sl.AlarmText;
            }

            // Any type other than the three status lines and the alarm line is answered by the
            // base service.
            return base.GetInfo(type);
        }

        #endregion
    }
}
