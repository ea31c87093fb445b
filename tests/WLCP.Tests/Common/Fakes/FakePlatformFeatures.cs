using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;
using WLCP.Core.Platform_features;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android PlatformFeatures: a phone whose language is PhoneLanguage; what the
    /// app shares, notifies and vibrates is recorded; an import returns ImportAnswer.
    /// </summary>
    public class FakePlatformFeatures : IPlatformFeatures
    {
        private readonly ISettings _settings;
        private readonly Func<SettingsViewModel> _settingsVm;

        public FakePlatformFeatures(ISettings settings, Func<SettingsViewModel> settingsVm)
        {
            _settings = settings;
            _settingsVm = settingsVm;
        }

        public string PhoneLanguage { get; set; } = "en_GB";

        public string AppVersion { get; set; } = "1.0.0";

        public string ImportAnswer { get; set; }

        public int Vibrations { get; private set; }

        public List<IDeviceAlarm> Notifications { get; } = new List<IDeviceAlarm>();

        public List<IList<IDeviceAlarm>> SentAlarmLists { get; } = new List<IList<IDeviceAlarm>>();

        public List<IList<IDeviceAlarmParameter>> SentAlarms { get; } = new List<IList<IDeviceAlarmParameter>>();

        public List<IList<(string fileName, string filePath)>> SentFiles { get; } = new List<IList<(string, string)>>();

        public string MessageSubject => "Alarm log";

        public Task SendAlarmLogList(IList<IDeviceAlarm> alarmList)
        {
            SentAlarmLists.Add(alarmList);
            return Task.CompletedTask;
        }

        public void SendSingleAlarm(IList<IDeviceAlarmParameter> alarm) => SentAlarms.Add(alarm);

        public Task SendFilesAsync(IList<(string fileName, string filePath)> paths)
        {
            SentFiles.Add(paths);
            return Task.CompletedTask;
        }

        public void DeleteTemporaryBackupFiles()
        {
        }

        public void ShowAlertNotification(IDeviceAlarm alarm)
        {
            if (_settings.GetAllowNotifications())
            {
                Notifications.Add(alarm);
            }
        }

        public void ClearAlertNotifications() => Notifications.Clear();

        public void VibrateDevice() => Vibrations++;

        public string GetAppVersion() => AppVersion;

        /// <summary>
        /// As on Android: stores the phone language, and with "match languages" on makes it the
        /// app language (the default language when unsupported).
        /// </summary>
        public void ResolvePhoneLanguage()
        {
            _settings.CurrentDeviceLanguage = PhoneLanguage;
            if (!_settings.GetMatchLanguages())
            {
                return;
            }

            var settingsVm = _settingsVm();
            settingsVm.CurrentLanguage = settingsVm.IsLanguageSupported(PhoneLanguage) ? PhoneLanguage : settingsVm.DefaultLanguage;
        }

        public string GetPhoneLanguage() => PhoneLanguage;

        public Task<string> ImportFilesAsync(bool isPhoneSelected) => Task.FromResult(ImportAnswer);
    }
}
