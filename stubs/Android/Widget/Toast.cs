// Stands in for Android.Widget.Toast and ToastLength of Mono.Android: a shown toast becomes the screen's last toast.
using Android.Content;
using Android.Host;

namespace Android.Widget
{
    /// <summary>A short message shown over the screen.</summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(string text)
        {
            Text = text;
        }

        internal string Text { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => MainThread.Post(() => AppHost.ShowToast(Text));
    }

    /// <summary>How long a toast stays.</summary>
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }
}
