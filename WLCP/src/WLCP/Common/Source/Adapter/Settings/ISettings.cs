namespace WLCP.Common.Source.Adapter.Settings
{
    /// <summary>
    /// The app's settings: the stored user choices and the state of the current session.
    /// </summary>
    public interface ISettings
    {
        bool GetAllowNotifications();

        bool GetAllowVibrations();

        /// <summary>
        /// True while the app language follows the phone language.
        /// </summary>
        bool GetMatchLanguages();

        /// <summary>
        /// The app language tag, "en_GB" style; stored.
        /// </summary>
        string CurrentLanguage { get; set; }

        /// <summary>
        /// The phone's language tag, as last resolved; not stored.
        /// </summary>
        string CurrentDeviceLanguage { get; set; }

        /// <summary>
        /// True once the user accepted the legal terms; stored.
        /// </summary>
        bool IsLegalAccepted { get; set; }

        /// <summary>
        /// True while the app is connected to the simulated drive; not stored.
        /// </summary>
        bool IsDemoMode { get; set; }

        /// <summary>
        /// Address of the real drive. Null means the address the connection screen names; a run
        /// points it elsewhere (e.g. 127.0.0.1) through the WLCP_DRIVE_ADDRESS environment variable
        /// or by setting it.
        /// </summary>
        string DriveAddress { get; set; }
    }
}
