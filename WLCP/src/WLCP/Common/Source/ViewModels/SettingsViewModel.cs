using System.Collections.Generic;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Settings;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// App settings screen: language, notifications, vibration and whether the app language
    /// follows the phone's. Notifications, vibration and "match languages" are written by the
    /// settings screen itself and read here live.
    /// </summary>
    public class SettingsViewModel : WlcpViewModelBase
    {
        /// <summary>
        /// Language tags the app is offered in.
        /// </summary>
        private static readonly HashSet<string> SupportedLanguages = new HashSet<string>
        {
            "en_GB", "en_US", "de_DE", "ar_QA", "id_ID", "pt_BR", "bg_BG", "zh_CN", "hr_HR", "cs_CZ",
            "da_DK", "nl_NL", "fi_FI", "fr_FR", "el_GR", "hu_HU", "it_IT", "ja_JP", "ko_KR", "pl_PL",
            "ro_RO", "ru_RU", "sr_RS", "sl_SI", "es_ES", "sv_SE", "th_TH", "tr_TR"
        };

        private readonly ISettings _settings;

        public SettingsViewModel(ISettings settings)
        {
            _settings = settings;
            Title = AppResources.Settings_Title;
        }

        public string AllowNotificationsTitle => AppResources.Settings_AllowNotificationsTitle;

        public string AllowNotificationsSummary => AppResources.Settings_AllowNotificationsSummary;

        public string AllowVibrationsTitle => AppResources.Settings_AllowVibrationsTitle;

        public string AllowVibrationsSummary => AppResources.Settings_AllowVibrationsSummary;

        public string LanguageTitle => AppResources.Settings_LanguageTitle;

        public string MatchLanguagesTitle => AppResources.Settings_MatchLanguagesTitle;

        public string MatchLanguagesSummary => AppResources.Settings_MatchLanguagesSummary;

        /// <summary>
        /// The language the app starts in when nothing else is chosen.
        /// </summary>
        public string DefaultLanguage => "en_GB";

        /// <summary>
        /// The phone's language tag.
        /// </summary>
        public string DeviceLanguage => _settings.CurrentDeviceLanguage;

        public bool MatchLanguages => _settings.GetMatchLanguages();

        /// <summary>
        /// The app language tag ("de_DE"); stored.
        /// </summary>
        public string CurrentLanguage
        {
            get => _settings.CurrentLanguage;
            set
            {
                if (value == _settings.CurrentLanguage)
                {
                    return;
                }

                _settings.CurrentLanguage = value;
                RaisePropertyChanged();
            }
        }

        public bool IsLanguageSupported(string languageTag)
        {
            return languageTag != null && SupportedLanguages.Contains(languageTag);
        }
    }
}
