/*
 * Checks the app settings section of the side menu against the app's view models and the device's
 * recorded notifications, vibrations and UI culture. Open reaches each entry by its position in
 * the section. Each test undoes in its finally block the settings it changed, because the app
 * fixture is shared between tests. The help tests first ask the chatbot server directly over HTTP
 * to learn the expected answer. They then look for that answer on the chat screen, below the
 * question.
 */
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Android.Host;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Android.UI;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.ViewModels;
using Xunit;
using ChatbotSetting = WLCP.Core.Connection.ChatbotServer;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The side menu's app settings: settings (notifications, vibration, language), help and about.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class AppSettingsTests
    {
        /// <summary>
        /// These are positions in sideMenuListView under App settings, so reordering that menu
        /// changes what Open reaches.
        /// </summary>
        private const int SettingsEntry = 0;
        private const int HelpEntry = 1;
        private const int AboutEntry = 2;

        private readonly PhoneApp _app;

        public AppSettingsTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void ANewAlarmIsNotifiedOnceWithAVibrationWhenTheSettingsAllowIt()
        {
            _app.ConnectStandInDrive();
            // The alarms the drive had are known (the alarm button shows them) before the settings change.
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("alarmButton ImageButton image=")), Phone.Show());
            Open(SettingsEntry);
            // Each tap toggles its setting, and the finally block taps both settings again to put
            // them back.
            Phone.Tap("key_allow_notifications");
            Phone.Tap("key_allow_vibrations");
            _app.BackToStatus();
            // These are the baseline counts, read on the UI thread, that the new alarm is measured
            // against.
            var (notified, vibrated) = MainThread.Invoke(() => (Device.Notifications.Count, Device.Vibrations));
            try
            {
                lock (_app.Drive)
                {
                    _app.Drive.Trips.Add(14);
                }

                // Both counts must rise by exactly one. For example, 3 notifications must become
                // 4.
                Assert.True(PhoneApp.WaitFor(() => Device.Notifications.Count == notified + 1 && Device.Vibrations == vibrated + 1), Phone.Show());
                // The drive tells its alarms every other second; an alarm told before is no news.
                Phone.Wait(2500);
                // After the drive has reported its alarms again, the counts must still be exactly
                // one higher.
                Assert.Equal((notified + 1, vibrated + 1), MainThread.Invoke(() => (Device.Notifications.Count, Device.Vibrations)));
            }
            finally
            {
                lock (_app.Drive)
                {
                    // Only alarm 14 is removed, so any other trips the drive had stay in place.
                    _app.Drive.Trips.Remove(14);
                }

                Open(SettingsEntry);
                Phone.Tap("key_allow_notifications");
                Phone.Tap("key_allow_vibrations");
            }
        }

        [Fact]
        public void TheChosenLanguageOrThePhonesBecomesTheAppsLanguage()
        {
            _app.ConnectDemoDrive();
            Open(SettingsEntry);
            var languages = LanguageRow();
            // 8 is the length of "entries=". For example, "entries=English|German" splits into
            // English and German, which gives German the index 1.
            var german = languages.Substring(languages.IndexOf("entries=") + 8).Split('|').ToList().IndexOf("German");
            try
            {
                Phone.Select("key_language", german);
                Assert.True(PhoneApp.WaitFor(() => CultureInfo.CurrentUICulture.Name == "de-DE"), Phone.Show());
                // The stored value uses an underscore (de_DE), while the culture name uses a
                // hyphen.
                Assert.Contains("value=de_DE ", LanguageRow());

                Phone.Tap("key_match_languages");
                // The phone's language is read in underscore form. For example, en_GB is compared
                // as en-GB.
                var phone = SimpleIoc.Default.GetInstance<SettingsViewModel>().DeviceLanguage;
                Assert.True(PhoneApp.WaitFor(() => CultureInfo.CurrentUICulture.Name == phone.Replace('_', '-')), Phone.Show());
                var row = LanguageRow();
                Assert.Contains($"value={phone} ", row);
                // While the app matches the phone's language, the language row is disabled.
                Assert.EndsWith(" disabled", row);
            }
            finally
            {
                // Tapping toggles the match option, so it is only tapped when the option is still
                // set.
                if (SimpleIoc.Default.GetInstance<ISettings>().GetMatchLanguages())
                {
                    Phone.Tap("key_match_languages");
                }

                Phone.Select("key_language", 0);
            }
        }

        [Fact]
        public void HelpShowsWhatTheChatbotAnswers()
        {
            _app.ConnectDemoDrive();
            Open(HelpEntry);
            const string question = "How do I make a backup?";
            var answer = AskTheChatbot(question);

            Ask(question);

            // Every answer text must appear below the last bubble that shows the question, so text
            // above the question does not count.
            Assert.True(PhoneApp.WaitFor(() => answer.All(After(Screen.Print(), $"\"{question}\"").Contains)), Phone.Show());
        }

        [Fact]
        public void WhenTheChatbotDoesNotAnswerTheUserIsTold()
        {
            _app.ConnectDemoDrive();
            var url = ChatbotSetting.Url;
            // This points the chatbot at port 1 of PhoneApp.Address, where the test expects no
            // answer.
            ChatbotSetting.Url = $"http://{PhoneApp.Address}:1/umbraco/api/ChatbotApi/Ask";
            try
            {
                Open(HelpEntry);
                Ask("alarm");

                Assert.True(PhoneApp.WaitFor(() => After(Screen.Print(), "\"alarm\"").Contains($"botReplyMessageBody TextView \"{AppResources.Help_NoAnswer}\"")), Phone.Show());
            }
            finally
            {
                // ChatbotSetting.Url is static, so it has to be restored for the other tests.
                ChatbotSetting.Url = url;
            }
        }

        [Fact]
        public void AboutShowsTheVersionOfTheInstalledAppAndItsLegalTerms()
        {
            _app.ConnectDemoDrive();
            Open(AboutEntry);

            Assert.IsType<AboutActivity>(PhoneApp.CurrentActivity);
            // The expected text joins the resource label and ResourceTable.VersionName with a
            // space.
            Assert.Contains($"aboutVersionTextView TextView \"{AppResources.About_VersionText} {ResourceTable.VersionName}\"", Phone.Show());
            Assert.Contains("aboutLegalWebView WebView page=\"Terms of use", Phone.Show());
        }

        /// <summary>
        /// Single throws unless exactly one printed line is the language row.
        /// </summary>
        private static string LanguageRow() => Phone.Show().Split('\n').Single(line => line.Contains("key_language PreferenceRow"));

        /// <summary>The screen below the last line showing the text (empty when none does).</summary>
        private static string After(string screen, string text)
        {
            // LastIndexOf picks the latest occurrence. For example, with text "q", the screen "q a
            // q b" leaves " b".
            var at = screen.LastIndexOf(text);
            return at < 0 ? string.Empty : screen.Substring(at + text.Length);
        }

        /// <summary>Side menu → App settings (a second tap if it was open and so closed) → the entry.</summary>
        private static void Open(int entry)
        {
            PhoneApp.OpenSideMenu("side_menu_app_settings_toggle");
            if (!Phone.Show().Contains("item_name TextView \"Settings\""))
            {
                Phone.Tap("side_menu_app_settings_toggle");
            }

            Phone.Select("sideMenuListView", entry);
            // This gives the chosen entry's screen time to open.
            Phone.Wait(500);
        }

        /// <summary>Types the question into the help chat and sends it, once the chat is ready.</summary>
        private static void Ask(string question)
        {
            // The send button is enabled only once the chat is ready for input.
            Assert.True(PhoneApp.WaitFor(() => Screen.Find("chat_send_message").Enabled), Phone.Show());
            Phone.Type("chat_input_field", question);
            Phone.Tap("chat_send_message");
        }

        /// <summary>The texts the chatbot server answers to the question, asked in a conversation of its own.</summary>
        private static string[] AskTheChatbot(string question)
        {
            using (var http = new HttpClient())
            {
                // A null ConversationId asks for a new conversation, and the property names are
                // serialized as written.
                var request = JsonSerializer.Serialize(new { ConversationId = (string)null, Message = question, Language = "en_GB" });
                var response = http.PostAsync(ChatbotSetting.Url, new StringContent(request, Encoding.UTF8, "application/json")).Result;
                using (var json = JsonDocument.Parse(response.Content.ReadAsStringAsync().Result))
                {
                    // The server's reply holds a Messages array, and each message has a Text.
                    return json.RootElement.GetProperty("Messages").EnumerateArray().Select(m => m.GetProperty("Text").GetString()).ToArray();
                }
            }
        }
    }
}
