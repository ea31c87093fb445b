using System;
using System.Collections.Generic;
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
    /// The app in the stand-in host: start, legal terms, demo connection, status, every screen.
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
        public void EachPageKeyOpensItsActivity()
        {
            _app.ConnectDemoDrive();
            var expected = new List<(PageKeys, Type)>
            {
                (PageKeys.Status, typeof(StatusActivity)),
                (PageKeys.ParameterList, typeof(ParameterListActivity)),
                (PageKeys.AlarmLog, typeof(AlarmLogActivity)),
                (PageKeys.AlarmDetails, typeof(AlarmDetailsActivity)),
                (PageKeys.ActiveAlarms, typeof(ActiveAlarmsActivity)),
                (PageKeys.ParameterEditValueList, typeof(ParameterEditValueListActivity)),
                (PageKeys.ParameterEditValueString, typeof(ParameterEditStringActivity)),
                (PageKeys.ParameterEditValueByteString, typeof(ParameterEditByteStringActivity)),
                (PageKeys.ParameterEditValueNumeric, typeof(ParameterEditNumericActivity)),
                (PageKeys.ParameterEditValueDateTime, typeof(ParameterEditDateTimeActivity)),
                (PageKeys.ParameterEditValueTimeDifference, typeof(ParameterEditTimeDifferenceActivity)),
                (PageKeys.ParameterEditValueArray, typeof(ParameterEditArrayActivity)),
                (PageKeys.ParameterGraph, typeof(GraphActivity)),
                (PageKeys.MotorSpeed, typeof(HandOnModeActivity)),
                (PageKeys.About, typeof(AboutActivity)),
                (PageKeys.Settings, typeof(SettingsActivity)),
                (PageKeys.LcpBackup, typeof(LCPCopyActivity)),
                (PageKeys.Wizard, typeof(WizardActivity)),
                (PageKeys.LcpRestore, typeof(ParameterListActivity)),
                (PageKeys.Help, typeof(HelpActivity)),
                (PageKeys.Legal, typeof(LegalActivity)),
                (PageKeys.DeviceConnection, typeof(DeviceConnectionActivity)),
                // The splash screen passes straight on: legal terms accepted, so to device connection.
                (PageKeys.Splash, typeof(DeviceConnectionActivity)),
            };
            Assert.Equal(Enum.GetValues(typeof(PageKeys)).Length, expected.Select(e => e.Item1).Distinct().Count());

            foreach (var (page, activity) in expected)
            {
                _app.NavigateTo(page);
                Assert.Null(Phone.Crash);
                Assert.Equal((page, activity), (page, PhoneApp.CurrentActivity.GetType()));
            }
        }
    }
}
