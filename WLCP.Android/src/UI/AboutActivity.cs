/*
 * Builds the about screen when the activity is created: the title follows the about view model
 * through a binding, while the version text and the legal HTML are copied once and are not
 * refreshed later. Each view is looked up on first use and then cached in its field.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Shows the app version and the legal terms.
    /// </summary>
    [Activity(Label = "AboutActivity")]
    public class AboutActivity : SideMenuActivityBase
    {
        private TextView _versionTextView;
        public TextView VersionTextView => _versionTextView ?? (_versionTextView = FindViewById<TextView>(Resource.Id.aboutVersionTextView));

        private WebView _legalWebView;
        public WebView LegalWebView => _legalWebView ?? (_legalWebView = FindViewById<WebView>(Resource.Id.aboutLegalWebView));

        public AboutViewModel AboutVm => ViewModelLocator.Current.About;

        /// <summary>
        /// Held in a field so that the title binding stays alive as long as the activity does.
        /// </summary>
        private Binding _titleBinding;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AboutLayout);
            ShowFloatingButton(false);

            _titleBinding = this.SetBinding(() => AboutVm.Title, () => TitleTextView.Text);
            VersionTextView.Text = AboutVm.VersionText;
            LegalWebView.LoadDataWithBaseURL(null, AboutVm.LegalText, "text/html", "UTF-8", null);
        }
    }
}
