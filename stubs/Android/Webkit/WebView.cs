// Stands in for Android.Webkit.WebView of Mono.Android: it keeps the page it was given and shows its text.
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>Shows a web page; here the page's text is kept for the screen print.</summary>
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context)
        {
        }

        /// <summary>The HTML last loaded.</summary>
        internal string Data { get; private set; }

        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl) => Data = data;
    }
}
