/*
 * Shows the app's settings screen, built from the preferences XML, with titles and summaries
 * supplied by the settings view model. Choosing a language writes it to the view model and shows
 * its label as the summary. If the thread's UI culture name differs, it switches the culture and
 * recreates the activity. From OnResume to OnDestroy the fragment also listens for
 * shared-preference changes and reacts only to the match-languages key. Turning it on disables
 * manual choice and applies the device language, or the default if the device language is
 * unsupported; turning it off re-enables the list.
 */
using Android.Content;
using Android.OS;
using Android.Preferences;
using System.Globalization;
using System.Threading;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.UI.Fragments
{
    public class SettingsFragment : PreferenceFragment, ISharedPreferencesOnSharedPreferenceChangeListener
    {
        #region Private helper properties
        private SettingsViewModel _settingsVm;

        /// <summary>
        /// Fetched from ViewModelLocator on first use, then cached for this fragment.
        /// </summary>
        private SettingsViewModel SettingsVm => _settingsVm ?? (_settingsVm = ViewModelLocator.Current.SettingsVm);
        #endregion
        #region Initialise properties
        /// <summary>
        /// These keys must match the keys in the preferences XML; otherwise FindPreference finds
        /// nothing and the properties below return null.
        /// </summary>
        private const string KeyAllowNotifications = "key_allow_notifications";
        private const string KeyAllowVibrations = "key_allow_vibrations";
        private const string KeyLanguage = "key_language";
        private const string KeyMatchLanguages = "key_match_languages";
        private Preference _allowNotificationsSetting;
        private Preference _allowVibrationsSetting;
        private ListPreference _languageSetting;
        private Preference _matchLanguagesSetting;

        public Preference AllowNotificationsSetting
        {
            get
            {
               // Each property caches its FindPreference result on first read.
               return _allowNotificationsSetting ??
                (_allowNotificationsSetting = FindPreference(KeyAllowNotifications));
            }
        }
        
        public Preference AllowVibrationsSetting
        {
            get
            {
                return _allowVibrationsSetting ??
                       (_allowVibrationsSetting = FindPreference(KeyAllowVibrations));
            }
        }
        public ListPreference LanguageSetting
        {
            get
            {
                // The cast assumes the language key belongs to a ListPreference in the XML; any
                // other preference type throws InvalidCastException here.
                return _languageSetting ??
                       (_languageSetting = (ListPreference) FindPreference(KeyLanguage));
            }
        }
        public Preference MatchLanguagesSetting
        {
            get
            {
                return _matchLanguagesSetting ??
                       (_matchLanguagesSetting = FindPreference(KeyMatchLanguages));
            }
        }
        #endregion
        #region PreferenceFragment
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The preferences must be added before Init, because the properties it uses look them
            // up by key in this hierarchy.
            AddPreferencesFromResource(Resource.Xml.preferences);
            Init();
            // The initial value comes from the view model, and the list starts disabled while
            // MatchLanguages is on.
            LanguageSetting.Value = SettingsVm.CurrentLanguage;
            LanguageSetting.PreferenceChange += (s, e) =>
            {
                OnLanguageChanged(s, e);
            };
            LanguageSetting.Enabled = !SettingsVm.MatchLanguages;
        }

        public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
        {
            // Every preference change reaches this listener. Only match-languages toggles are
            // handled here; language picks go through the list's PreferenceChange handler.
            if (key != KeyMatchLanguages)
                return;
            if (SettingsVm.MatchLanguages)
            {
                LanguageSetting.Enabled = false;
                UseSystemLanguage();
            }
            else
            {
                LanguageSetting.Enabled = true;
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // This registration is paired with the removal in OnDestroy.
            PreferenceManager.SharedPreferences.RegisterOnSharedPreferenceChangeListener(this);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            PreferenceManager.SharedPreferences.UnregisterOnSharedPreferenceChangeListener(this);
        }
        #endregion

        #region Private helpers
        private void Init()
        {
            AllowNotificationsSetting.Title = SettingsVm.AllowNotificationsTitle;
            AllowNotificationsSetting.Summary = SettingsVm.AllowNotificationsSummary;
            AllowVibrationsSetting.Title = SettingsVm.AllowVibrationsTitle;
            AllowVibrationsSetting.Summary = SettingsVm.AllowVibrationsSummary;
            LanguageSetting.Title = SettingsVm.LanguageTitle;
            MatchLanguagesSetting.Title = SettingsVm.MatchLanguagesTitle;
            MatchLanguagesSetting.Summary = SettingsVm.MatchLanguagesSummary;
        }

        public void OnLanguageChanged(object sender, Preference.PreferenceChangeEventArgs e)
        {
            // NewValue holds the chosen entry value, which is written to both the view model and
            // the list.
            string value = e.NewValue.ToString();
            SettingsVm.CurrentLanguage = value;
            LanguageSetting.Value = value;
            ListPreference settings = (ListPreference) e.Preference;
            // e.Preference is the language list itself, so Entry now gives the label for the value
            // just set.
            LanguageSetting.Summary = settings.Entry;
            if (Thread.CurrentThread.CurrentUICulture.Name != SettingsVm.CurrentLanguage)
            {
                // CultureInfo expects hyphenated names, so underscores are replaced; for example
                // "pt_BR" becomes "pt-BR". Recreate then rebuilds the activity under the new
                // culture.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(value.Replace("_", "-"));
                Activity.Recreate();
            }
        }

        private void UseSystemLanguage()
        {
            // Uses the device language when the view model supports it, otherwise the default, and
            // writes the result to both the list and the view model.
            string deviceLanguage = SettingsVm.DeviceLanguage;
            bool isSupported = SettingsVm.IsLanguageSupported(deviceLanguage);
            string language = isSupported ? deviceLanguage : SettingsVm.DefaultLanguage;
            LanguageSetting.Value = SettingsVm.CurrentLanguage = language;
            ListPreference settings = (ListPreference) FindPreference(KeyLanguage);
            settings.Summary = settings.Entry;
            // The current culture is compared with the device language, and the culture is set to
            // whichever language was chosen above.
            if (Thread.CurrentThread.CurrentUICulture.Name != SettingsVm.DeviceLanguage)
            {
                if (isSupported)
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(deviceLanguage.Replace("_", "-"));
                else
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(SettingsVm.DefaultLanguage.Replace("_", "-"));
                Activity.Recreate();
            }
        }
        #endregion
    }
}
