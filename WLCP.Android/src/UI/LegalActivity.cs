/*
 * Shows the legal text in a web view with an accept button. Whenever the view model's LegalText
 * changes, the binding reloads the web view with it as HTML. The button runs the view model's
 * AcceptCommand, and the binding is detached in OnDestroy.
 */
using Android.App;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.UI
{
    [Activity(Label = "LegalActivity")]
    public class LegalActivity : WlcpActivityBase
    {
        private WebView _legalWebView;
        public WebView LegalWebView => _legalWebView ?? (_legalWebView = FindViewById<WebView>(Resource.Id.HelpWebView));

        private Button _legalButton;
        public Button LegalButton => _legalButton ?? (_legalButton = FindViewById<Button>(Resource.Id.LegalButton));

        public LegalViewModel LegalVm => ViewModelLocator.Current.Legal;

        private Binding _legalBinding;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LegalLayout);
            // WhenSourceChanges runs the callback on each change of LegalText instead of writing
            // to a target property.
            _legalBinding = this.SetBinding(() => LegalVm.LegalText).WhenSourceChanges(() =>
                {
                    // The text is loaded as UTF-8 HTML with no base URL and no history URL.
                    LegalWebView.LoadDataWithBaseURL(null, LegalVm.LegalText, "text/html", "UTF-8", null);
                }
            );
            LegalButton.SetCommand("Click", LegalVm.AcceptCommand);
            // Set once here, so later changes to AcceptString do not reach the button.
            LegalButton.Text = LegalVm.AcceptString;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _legalBinding.Detach();
        }
    }
}
