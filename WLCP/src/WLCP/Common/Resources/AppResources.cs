/*
 * Holds the app's general English texts for buttons, errors, the side menu, settings, legal terms,
 * the connection screen, the About page and the motor speed page. Each is a read-only static
 * property that returns a fixed literal, with no lookup or culture switch. Names carry a screen
 * prefix followed by an underscore, and the partial class keeps each screen group's texts in
 * separate files. Every name must be unique across all parts of the class.
 */
namespace WLCP.Common.Resources
{
    /// <summary>
    /// The app's texts (English). Partial: each group of screens keeps its texts in its own
    /// AppResources.*.cs file beside this one.
    /// </summary>
    public static partial class AppResources
    {
        /// <summary>
        /// These shared button and title texts are kept apart from the screen-specific ones, so one
        /// change here affects every screen that binds them.
        /// </summary>
        public static string General_Cancel => "Cancel";
        public static string General_Confirm => "Confirm";
        public static string General_Continue => "Continue";
        public static string General_Ok => "OK";
        public static string General_Disconnect => "Disconnect";
        public static string General_Status => "Status";

        public static string Error_Msg_AccessDenied => "Access denied";
        /// <summary>
        /// This is the prompt shown together with Error_Msg_AccessDenied when the drive asks for
        /// its menu password.
        /// </summary>
        public static string Error_Msg_EnterPassword => "Enter the menu password of the drive.";

        /// <summary>
        /// The other side menu entries, such as Help and Disconnect, are declared in
        /// AppResources.Status.cs.
        /// </summary>
        public static string SideMenu_MainMenu => "Main menu";
        public static string SideMenu_QuickMenu => "Quick menu";
        public static string SideMenu_AlarmLog => "Alarm log";
        public static string SideMenu_AppSettings => "App settings";
        public static string SideMenu_Search_Hint => "Search parameter";
        /// <summary>
        /// This name has no screen prefix, unlike the rest of the class. It must be referenced
        /// exactly as spelled.
        /// </summary>
        public static string LCPCopyTitle => "LCP copy";

        public static string ChangeStatusParameterDialog_ContentTitle => "Content";
        public static string ChangeStatusParameterDialog_VisualTitle => "Visual";

        public static string Settings_Title => "Settings";
        public static string Settings_AllowNotificationsTitle => "Notifications";
        /// <summary>
        /// Each summary is shown under the matching title on the settings screen, so the
        /// notification and vibration pairs should be edited together.
        /// </summary>
        public static string Settings_AllowNotificationsSummary => "Show a notification when the drive reports a new alarm";
        public static string Settings_AllowVibrationsTitle => "Vibration";
        public static string Settings_AllowVibrationsSummary => "Vibrate when the drive reports a new alarm";
        public static string Settings_LanguageTitle => "Language";
        public static string Settings_MatchLanguagesTitle => "Use phone language";
        public static string Settings_MatchLanguagesSummary => "Show the app in the language of the phone";

        public static string Legal_Title => "Terms of use";
        public static string Legal_Accept => "Accept";
        /// <summary>
        /// This value is HTML markup, not plain text, so it must be shown in a control that renders
        /// HTML. Its tags are written directly and nothing in it is encoded.
        /// </summary>
        public static string Legal_Text =>
            "<html><body><h2>Terms of use</h2>" +
            "<p>This app connects to a frequency converter and can change its parameters and start or stop its motor. " +
            "Only qualified personnel may use it, and only where changing the drive is safe for people and machines.</p>" +
            "<p>The app is provided as is. You use it at your own risk; the maker is not liable for damage caused by its use.</p>" +
            "<p>By tapping Accept you agree to these terms.</p></body></html>";

        public static string DeviceConnection_AppBarTitle => "Connect";
        /// <summary>
        /// The step numbers are part of the text itself, so the view must not add its own
        /// numbering.
        /// </summary>
        public static string DeviceConnection_FirstInstruction => "1. Turn on the wireless module of the drive.";
        public static string DeviceConnection_SecondInstruction => "2. Join the drive's Wi-Fi network in the phone's Wi-Fi settings.";
        public static string DeviceConnection_ChooseConnectionTitle => "Choose a connection";
        public static string DeviceConnection_RealDeviceTitle => "Drive";
        public static string DeviceConnection_OnlineConnection => "Connect to a drive over Wi-Fi";
        public static string DeviceConnection_DemoModeTitle => "Demo";
        public static string DeviceConnection_OfflineConnection => "Try the app with a simulated drive";
        public static string DeviceConnection_GetConnectedTitle => "Get connected";
        public static string DeviceConnection_ConnectedToText => "Connected to:";
        public static string DeviceConnection_WifiButtonText => "Wi-Fi settings";
        public static string DeviceConnection_WifiButtonHelpText => "Open the phone's Wi-Fi settings to join the drive's network.";
        public static string DeviceConnection_LaunchButtonText => "Launch";
        public static string DeviceConnection_NoNetwork => "No Wi-Fi network";
        public static string DeviceConnection_ErrorTitle => "Connection failed";
        /// <summary>
        /// This message is shown under DeviceConnection_ErrorTitle when connecting to a real drive
        /// fails.
        /// </summary>
        public static string DeviceConnection_ErrorMessage => "Could not connect to the drive. Check that the phone is joined to the drive's Wi-Fi network and try again.";

        public static string About_Title => "About";
        public static string About_VersionText => "Version";

        /// <summary>
        /// This matches Status_ModeHandsOn word for word, but it is a separate property, so either
        /// one can be reworded without changing the other.
        /// </summary>
        public static string MotorSpeed_Title => "Hand on";
        public static string MotorSpeed_SpeedReferenceTitle => "Speed reference";
        public static string MotorSpeed_ActualSpeedTitle => "Actual speed";
    }
}
