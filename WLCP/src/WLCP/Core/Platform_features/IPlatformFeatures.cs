/*
 * Gathers the phone-side services behind one interface: sharing alarms and files, alert
 * notifications, vibration, app version, phone language and importing files.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Core.Device;

namespace WLCP.Core.Platform_features
{
    /// <summary>
    /// Phone features the app uses: sharing, notifications, vibration, app version, language and
    /// file import.
    /// </summary>
    public interface IPlatformFeatures
    {
        string MessageSubject { get; }

        /// <summary>
        /// Asynchronous for a whole list, while SendSingleAlarm for one alarm returns void.
        /// </summary>
        Task SendAlarmLogList(IList<IDeviceAlarm> alarmList);

        void SendSingleAlarm(IList<IDeviceAlarmParameter> alarm);

        /// <summary>
        /// Each tuple pairs a file name with its path.
        /// </summary>
        Task SendFilesAsync(IList<(string fileName, string filePath)> paths);

        void DeleteTemporaryBackupFiles();

        void ShowAlertNotification(IDeviceAlarm alarm);

        void ClearAlertNotifications();

        void VibrateDevice();

        string GetAppVersion();

        void ResolvePhoneLanguage();

        string GetPhoneLanguage();

        /// <summary>
        /// isPhoneSelected chooses the source; the result comes back as a string.
        /// </summary>
        Task<string> ImportFilesAsync(bool isPhoneSelected);
    }
}
