/*
 * Implements the platform feature interface on Android: emailing alarm logs and single alarms,
 * sharing and importing backup files, posting and clearing alarm notifications, vibrating, reading
 * the app version and mapping the phone's locale to a supported language tag. Email and sharing go
 * through chooser intents started from the current activity. Notifications share one counter, so
 * each alarm gets its own id until ClearAlertNotifications cancels them all and resets it.
 * Language resolution writes the detected tag into settings and, when matching is enabled, into
 * the settings view model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Java.Util;
using Plugin.FilePicker;
using WLCP.Android.Adapter.Views;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;
using WLCP.Core.Files;
using WLCP.Core.Helpers;
using WLCP.Core.Platform_features;
using Stream = System.IO.Stream;

namespace WLCP.Android.Util
{
    public class PlatformFeatures : IPlatformFeatures
    {
        private SettingsViewModel _settingsVm;

        /// <summary>
        /// Resolved from the locator on first access and cached.
        /// </summary>
        private SettingsViewModel SettingsVm => _settingsVm ?? (_settingsVm = ViewModelLocator.Current.SettingsVm);

        /// <summary>
        /// The folder in the app's own cache that SendFilesAsync shares backups from and
        /// DeleteTemporaryBackupFiles empties.
        /// </summary>
        private static string SharedBackupFolder => Path.Combine(Application.Context.CacheDir.AbsolutePath, "backups");

        private readonly ISettings _settings;
        private readonly IAlarmLogTemplateService _alarmLogTemplateService;
        private readonly IFileService _fileService;
        private Notification.Builder _builder;

        /// <summary>
        /// Maps a locale's language code to the tag used for app languages; both "id" and "in" map
        /// to Indonesian because a Java Locale can report Indonesian under either code. Languages
        /// not listed fall back to the default language in ResolveLanguageCode.
        /// </summary>
        private Dictionary<string, string> LanguageTranslations { get; } = new Dictionary<string, string>
        {
            {"en", "en_GB"},
            {"de", "de_DE"},
            {"ar", "ar_QA"},
            {"id", "id_ID"},
            {"in", "id_ID"},
            {"pt", "pt_BR"},
            {"bg", "bg_BG"},
            {"zh", "zh_CN"},
            {"hr", "hr_HR"},
            {"cs", "cs_CZ"},
            {"da", "da_DK"},
            {"nl", "nl_NL"},
            {"fi", "fi_FI"},
            {"fr", "fr_FR"},
            {"el", "el_GR"},
            {"hu", "hu_HU"},
            {"it", "it_IT"},
            {"ja", "ja_JP"},
            {"ko", "ko_KR"},
            {"pl", "pl_PL"},
            {"ro", "ro_RO"},
            {"ru", "ru_RU"},
            {"sr", "sr_RS"},
            {"sl", "sl_SI"},
            {"es", "es_ES"},
            {"sv", "sv_SE"},
            {"th", "th_TH"},
            {"tr", "tr_TR"}
        };

        public string MessageSubject => _alarmLogTemplateService.MessageSubject;

        /// <summary>
        /// Settings and the alarm log template service are required; the file service is stored as
        /// given.
        /// </summary>
        public PlatformFeatures(ISettings settings, IAlarmLogTemplateService alarmLogTemplateService, IFileService fileService)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            if (alarmLogTemplateService == null)
            {
                throw new ArgumentNullException(nameof(alarmLogTemplateService));
            }

            _settings = settings;
            _alarmLogTemplateService = alarmLogTemplateService;
            _fileService = fileService;
        }

        /// <summary>
        /// Does nothing for a null or empty list. The HTML template is turned into plain text
        /// before it goes into the body, and the message/rfc822 type steers the chooser toward
        /// email apps.
        /// </summary>
        public async Task SendAlarmLogList(IList<IDeviceAlarm> alarmList)
        {
            if (alarmList == null || alarmList.Count == 0)
            {
                return;
            }

            var emailIntent = new Intent(Intent.ActionSend);
            var alarmLogContent = await _alarmLogTemplateService.GenerateAlarmLogTemplateListAsync(alarmList);
            emailIntent.SetType(MimeType);
            emailIntent.PutExtra(Intent.ExtraSubject, MessageSubject);
            emailIntent.PutExtra(Intent.ExtraText, Html.FromHtml(alarmLogContent).ToString());
            Intent i = Intent.CreateChooser(emailIntent, MessageSubject);
            WlcpActivityBase.CurrentActivity.StartActivity(i);
        }

        public void SendSingleAlarm(IList<IDeviceAlarmParameter> alarm)
        {
            // Unlike SendAlarmLogList, a null list throws instead of returning; an empty list is
            // still sent.
            if (alarm == null)
            {
                throw new ArgumentException();
            }

            var emailIntent = new Intent(Intent.ActionSend);
            var alarmLogContent = _alarmLogTemplateService.GenerateAlarmLogTemplate(alarm);
            emailIntent.SetType(MimeType);
            emailIntent.PutExtra(Intent.ExtraSubject, MessageSubject);
            emailIntent.PutExtra(Intent.ExtraText, Html.FromHtml(alarmLogContent).ToString());
            Intent i = Intent.CreateChooser(emailIntent, "");
            WlcpActivityBase.CurrentActivity.StartActivity(i);
        }

        public async Task SendFilesAsync(IList<(string fileName, string filePath)> paths)
        {
            if (paths == null || paths.Count == 0)
            {
                return;
            }

            // ActionSendMultiple with a list of stream URIs shares every file through one chooser.
            var intent = new Intent(Intent.ActionSendMultiple);
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.SetFlags(ActivityFlags.NewTask); 
            intent.SetType("*/*");

            var context = Application.Context;
            var filePaths = new List<IParcelable>();
            foreach (var path in paths)
            {
                var fileBytes = File.ReadAllBytes(path.filePath);
                var txt = _fileService.DecompressFile(fileBytes);
                // Each backup is decompressed into a ".wcp" text file in the app's own cache,
                // overwriting any earlier file with the same name, and shared by the content URI
                // of the app's file provider, which the intent lets the chosen app read.
                var src = SharedBackupFolder;
 
                Directory.CreateDirectory(src);
                // Names come from fileName, so two entries with the same name write one file twice
                // and add two URIs pointing at the last-written content.
                src = Path.Combine(src, path.fileName + ".wcp");
                
                System.IO.File.WriteAllText(src, txt);
                // The authority is the package name plus ".fileprovider" and has to match a
                // provider declared for this app, or GetUriForFile throws.
                filePaths.Add(FileProvider.GetUriForFile(context, context.PackageName + ".fileprovider", new Java.IO.File(src)));
            }
            
            // The grants let the receiving app open the content URIs without storage permissions
            // of its own.
            intent.AddFlags(ActivityFlags.GrantReadUriPermission);
            intent.AddFlags(ActivityFlags.GrantWriteUriPermission);
            intent.PutParcelableArrayListExtra(Intent.ExtraStream, filePaths);

            var chooserIntent = Intent.CreateChooser(intent, "Hello");
            chooserIntent.SetFlags(ActivityFlags.ClearTop);
            chooserIntent.SetFlags(ActivityFlags.NewTask);

            WlcpActivityBase.CurrentActivity.StartActivity(chooserIntent);
        }

        /// <summary>
        /// Deletes every file in the cache folder that SendFilesAsync shares from; throws if the
        /// folder was never created. The temp file clearing task is started but not awaited.
        /// </summary>
        public void DeleteTemporaryBackupFiles()
        {
            var src = SharedBackupFolder;
            var srcFiles= Directory.GetFiles(src);
            foreach (var t in srcFiles)
            {
                File.Delete(t);
            }
            _fileService.ClearTempFilesAsync();
        }

        public void ShowAlertNotification(IDeviceAlarm alarm)
        {
            // Returns without notifying when the user has turned notifications off.
            var allowNotifications = _settings.GetAllowNotifications();
            if (!allowNotifications)
            {
                return;
            }

            _builder = new Notification.Builder(Application.Context)
                .SetContentTitle(NotificationTitle)
                .SetContentText($"{alarm.Identifier} : {alarm.Help}")
                .SetGroup(NotificationKey)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetSmallIcon(Resource.Drawable.qs_tile_io_alarming);

            var notification = _builder.Build();
            var manager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;

            // From API 26 a notification needs a channel, so the channel is created (creating it
            // again doesn't duplicate it) and the notification is rebuilt with the channel id.
            if ((int) Build.VERSION.SdkInt >= 26)
            {
                const string channelId = "MyDrive® Connect";

                var channel = new NotificationChannel(channelId, "Alarms", NotificationImportance.Default)
                {
                    Description = "MyDrive® Connect Alarm Notifications"
                };

                _builder.SetChannelId(channelId);
                manager.CreateNotificationChannel(channel);
                notification = _builder.Build();
            }

            // Posting under a new id each time keeps earlier alarms visible instead of replacing
            // them; for example the third alarm since the last clear uses id 2.
            manager?.Notify(_notificationId, notification);
            _notificationId++;
        }

        public void ClearAlertNotifications()
        {
            var manager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager;
            manager?.CancelAll();
            // Ids restart at 0 once every notification has been cancelled.
            _notificationId = 0;
        }

        public void VibrateDevice()
        {
            var vibrator = (Vibrator) WlcpActivityBase.CurrentActivity.GetSystemService(Context.VibratorService);
            // Uses the current activity's vibrator service for a fixed 1000 ms.
            vibrator.Vibrate(VibrationTimeMilliseconds);
        }
        
        public string GetAppVersion()
        {
            try
            {
                Context context = Application.Context;
                string appVersion = context.PackageManager.GetPackageInfo(context.PackageName,0).VersionName;
                return appVersion;
            }
            catch (Exception)
            {
                // Any failure to read the package info yields an empty string rather than an
                // exception.
                return string.Empty;
            }

            
        }

        private const string MimeType = "message/rfc822";
        private const string NotificationTitle = "New Alarm";
        private const string NotificationKey = "key_alertnotifications";
        private const int VibrationTimeMilliseconds = 1000;
        private int _notificationId;

        public void ResolvePhoneLanguage()
        {
            var lang = ResolveLanguageCode(Locale.Default);
            _settings.CurrentDeviceLanguage = lang;

            // The detected tag is already stored above; the match setting only decides whether the
            // app language follows it.
            if (!_settings.GetMatchLanguages())
            {
                return;
            }

            // An unsupported phone language switches the app to the default language rather than
            // keeping the current one.
            if (SettingsVm.IsLanguageSupported(lang))
            {
                SettingsVm.CurrentLanguage = lang;
            }
            else
            {
                SettingsVm.CurrentLanguage = SettingsVm.DefaultLanguage;
            }
        }

        public string GetPhoneLanguage()
        {
            var lang = ResolveLanguageCode(Locale.Default);
            return lang;
        }
        
        private string ResolveLanguageCode(Locale locale)
        {
            string languageTag;
            // English is special-cased: US and GB are kept (country compared ignoring case but
            // written in its original case) and any other English country becomes en_GB. For
            // example en-AU gives en_GB, while fr-CA looks up "fr" in the table and gives fr_FR.
            if (locale.Language.StartsWith("en") && (locale.Country.Equals("US", StringComparison.OrdinalIgnoreCase) || locale.Country.Equals("GB", StringComparison.OrdinalIgnoreCase)))
            {
                languageTag = $"{locale.Language}_{locale.Country}";
            }
            else if (locale.Language.StartsWith("en") && !locale.Country.Equals("US", StringComparison.OrdinalIgnoreCase) && !locale.Country.Equals("GB", StringComparison.OrdinalIgnoreCase))
            {
                languageTag = "en_GB"; // Default to UK English
            }
            else
            {
                // A language missing from the table leaves languageTag null, which the return
                // below turns into the default language.
                LanguageTranslations.TryGetValue(locale.Language, out languageTag);
            }

            return string.IsNullOrEmpty(languageTag) ? SettingsVm.DefaultLanguage : languageTag;
        }

        public async Task<string> ImportFilesAsync(bool isPhoneSelected)
        {
            // Returns null when the pick is cancelled or an InvalidOperationException occurs, an
            // empty string for a wrong extension, empty content or any other failure, and
            // otherwise the file's text.
            try
            
            {
                var file = await CrossFilePicker.Current.PickFile();
                if (file == null)
                {
                    return null;
                }
                string[] split = file.FileName.Split('.');
                if (split.Length < 2)
                {
                    return "";
                }
                // The check uses the part after the last dot and is case-sensitive, so
                // "site.backup.wcp" is accepted while "site.WCP" or "site" returns an empty
                // string.
                if (split[split.Length - 1] != "wcp")
                {
                    return "";
                }

                Stream str = file.GetStream();
                // The 2,000,000-byte buffer is only a chunk size; the loop keeps reading until
                // Read returns 0, so larger files are read in full.
                byte[] buffer = new byte[2000000];

                using (var memoryStream = new MemoryStream())
                {
                    int read;
                    while ((read = str.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        memoryStream.Write(buffer, 0, read);
                    }

                    buffer = memoryStream.ToArray();
                }


                // Decoded as ASCII, so any byte above 127 becomes '?' in the result.
                string txt = Encoding.ASCII.GetString(buffer);
                if (txt.Length > 0)
                {
                    return txt;
                }
                return "";
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return "";
            }
        }
    }
}
