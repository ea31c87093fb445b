// Stands in for Android.App.Notification (with Builder), NotificationChannel, NotificationImportance and NotificationManager of Mono.Android.
using Android.Content;
using Android.Host;

namespace Android.App
{
    /// <summary>A message in the status bar.</summary>
    public class Notification : Java.Lang.Object
    {
        internal string Title { get; private set; }

        internal string Text { get; private set; }

        public override string ToString() => Title + ": " + Text;

        /// <summary>Collects the parts of a notification.</summary>
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            /// <summary>
            /// Group, sound, small icon and channel are ignored in this stub, where Android stores
            /// each on the notification; only the title and the text reach it here.
            /// </summary>
            public Builder SetGroup(string groupKey) => this;

            public Builder SetSound(Android.Net.Uri sound) => this;

            public Builder SetSmallIcon(int icon) => this;

            public Builder SetChannelId(string channelId) => this;

            public Notification Build() => _notification;
        }
    }

    /// <summary>A category of notifications.</summary>
    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        public string Description { get; set; }
    }

    /// <summary>How strongly a channel interrupts.</summary>
    public enum NotificationImportance
    {
        Default = 3
    }

    /// <summary>Posts notifications; they are kept in Device.Notifications.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// This does nothing in this stub, whereas Android registers the channel with the system.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }

        public void Notify(int id, Notification notification) => Device.Notifications[id] = notification;

        public void CancelAll() => Device.Notifications.Clear();
    }
}
