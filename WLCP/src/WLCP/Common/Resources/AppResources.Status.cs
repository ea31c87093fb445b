/*
 * Holds the English texts of the status screen, the side menu entries and the alarm screens as
 * read-only static properties that return the same literal on every read. It is one part of the
 * partial AppResources, so no name used here may be declared again in another part of the class.
 */
namespace WLCP.Common.Resources
{
    /// <summary>
    /// Texts of the status screen, the side menu and the alarm screens.
    /// </summary>
    public static partial class AppResources
    {
        public static string Status_MessageTitle => "Status message";
        public static string Status_Connected => "Connected";
        public static string Status_Disconnected => "Disconnected";
        public static string Status_ModeAuto => "Auto on";
        public static string Status_ModeOff => "Off";
        public static string Status_ModeHandsOn => "Hand on";
        public static string Status_ModeUnknown => "Unknown";
        public static string Status_ModeChangeTitle => "Change mode";
        /// <summary>
        /// Shown before a mode change is sent to the drive, because switching mode may start the
        /// motor.
        /// </summary>
        public static string Status_ModeChangeMessage => "The motor may start. Make sure that starting it is safe for people and machines.";
        public static string Status_ModeChangeFailed => "The drive did not change its mode.";
        public static string Status_ParameterChangeFailed => "The drive did not accept the change.";

        public static string SideMenu_Wizard => "Setup wizard";
        public static string SideMenu_LcpCopyPhone => "Phone";
        public static string SideMenu_LcpCopyModule => "Drive";
        public static string SideMenu_Help => "Help";
        public static string SideMenu_DisconnectTitle => "Disconnect";
        public static string SideMenu_DisconnectMessage => "Disconnect from the drive?";

        public static string Alarm_ActiveAlarmsTitle => "Active alarms";
        public static string Alarm_TypeText => "Alarm";
        public static string Alarm_Reset => "Reset";
        public static string Alarm_ResetFailed => "The drive did not reset its alarms.";
        public static string Alarm_Share => "Share";
        public static string Alarm_LogTitle => "Alarm log";
        /// <summary>
        /// AlarmLogTemplateService returns this as its MessageSubject and also uses it as the
        /// heading of the shared alarm document.
        /// </summary>
        public static string Alarm_MessageSubject => "Drive alarm log";
        /// <summary>
        /// These three labels are HTML-encoded by AlarmLogTemplateService and followed by ": " and
        /// the value, giving lines such as "Time: 12:00". A label is left out whenever its value is
        /// empty.
        /// </summary>
        public static string Alarm_Type => "Type";
        public static string Alarm_Time => "Time";
        public static string Alarm_Value => "Value";
    }
}
