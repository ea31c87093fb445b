// Stands in for Android.Media.RingtoneManager and RingtoneType of Mono.Android.
namespace Android.Media
{
    /// <summary>The phone's sounds.</summary>
    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) => Android.Net.Uri.Parse("content://settings/system/notification_sound");
    }

    /// <summary>Kinds of sound.</summary>
    public enum RingtoneType
    {
        Ringtone = 1,
        Notification = 2
    }
}
