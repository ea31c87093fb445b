/*
 * Checks the start of the app through the PhoneApp fixture. It covers the first activity and
 * screen recorded at launch, accepting the legal terms, connecting to the demo drive and showing
 * its status values, and starting again from the splash page with the terms already accepted.
 */
using System.Linq;
using Android.Host;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Android.UI;
using WLCP.Common.Source.ViewModels;
using Xunit;
using PageKeys = WLCP.Common.Source.Helpers.Views.WlcpNavigationService.PageKeys;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The app in the stand-in host: start, legal terms, demo connection, status.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class AppTests
    {
        private readonly PhoneApp _app;

        public AppTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void FirstRunShowsTheLegalTermsAndAcceptingThemReachesDeviceConnection()
        {
            Assert.Equal(typeof(LegalActivity), _app.FirstActivity);
            Assert.Contains("HelpWebView WebView page=\"Terms of use", _app.FirstScreen);

            Assert.Equal(typeof(DeviceConnectionActivity), _app.AcceptLegalTerms());
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void DemoDriveConnectsAndTheStatusScreenShowsItsStatusValues()
        {
            _app.ConnectDemoDrive();
            var status = SimpleIoc.Default.GetInstance<StatusViewModel>();
            // The ?. handles Parameters before it is set, and the wait ends only when every value
            // is non-empty.
            Assert.True(PhoneApp.WaitFor(() => status.Parameters?.Count > 0 && status.Parameters.All(p => !string.IsNullOrEmpty(p.Value))));

            // Screen and view model read in one go on the UI thread, between two polls.
            var (screen, values) = MainThread.Invoke(() => (Screen.Print(), status.Parameters.Select(p => p.Value).ToList()));
            Assert.IsType<StatusActivity>(PhoneApp.CurrentActivity);
            foreach (var value in values)
            {
                Assert.Contains($"graph_value_textView TextView \"{value}\"", screen);
            }

            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void OnceAcceptedTheLegalTermsAreNotShownAtTheNextStart()
        {
            _app.AcceptLegalTerms();
            // An earlier test may have left a drive connected, and disconnecting goes back to the
            // connection screen.
            if (!(PhoneApp.CurrentActivity is DeviceConnectionActivity))
            {
                _app.Disconnect();
            }

            // Navigating to the splash page starts the app's flow again, and the accepted terms
            // should send it straight to the connection screen.
            _app.NavigateTo(PageKeys.Splash);

            Assert.IsType<DeviceConnectionActivity>(PhoneApp.CurrentActivity);
        }
    }
}
