/*
 * Reads and writes the stored settings through ILocalData on every access, with nothing cached
 * here, so a value changed elsewhere in the same store is seen on the next read. Language goes
 * through ILocalData's language methods. CurrentDeviceLanguage, IsDemoMode and DriveAddress are
 * held only by this object and are lost when it is discarded.
 */
using System;

namespace WLCP.Common.Source.Adapter.Settings
{
    /// <summary>
    /// ISettings over the phone's store (ILocalData); the keys are the settings screen's
    /// preference keys, so changes made there are read live.
    /// </summary>
    public class Settings : ISettings
    {
        /// <summary>
        /// Environment variable that points the real-drive address elsewhere.
        /// </summary>
        public const string DriveAddressVariable = "WLCP_DRIVE_ADDRESS";

        /// <summary>
        /// These keys must stay equal to the preference keys the settings screen writes. Otherwise
        /// reads return the store's value for an unknown key, not the user's choice.
        /// </summary>
        private const string KeyAllowNotifications = "key_allow_notifications";
        private const string KeyAllowVibrations = "key_allow_vibrations";
        private const string KeyMatchLanguages = "key_match_languages";
        private const string KeyLegalAccepted = "key_legal_accepted";

        private readonly ILocalData _localData;

        public Settings(ILocalData localData)
        {
            _localData = localData ?? throw new ArgumentNullException(nameof(localData));
            // The variable is read only once, at construction, and is null when unset. Setting
            // DriveAddress later overrides it for the rest of the session.
            DriveAddress = Environment.GetEnvironmentVariable(DriveAddressVariable);
        }

        public bool GetAllowNotifications()
        {
            return _localData.Read(KeyAllowNotifications);
        }

        public bool GetAllowVibrations()
        {
            return _localData.Read(KeyAllowVibrations);
        }

        public bool GetMatchLanguages()
        {
            return _localData.Read(KeyMatchLanguages);
        }

        public string CurrentLanguage
        {
            get => _localData.ReadLanguage();
            set => _localData.SaveLanguage(value);
        }

        public string CurrentDeviceLanguage { get; set; }

        public bool IsLegalAccepted
        {
            get => _localData.Read(KeyLegalAccepted);
            set => _localData.Save(value, KeyLegalAccepted);
        }

        public bool IsDemoMode { get; set; }

        public string DriveAddress { get; set; }
    }
}
