using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Activity = Android.App.Activity;
using Android.Host;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Android.UI;
using WLCP.Common.Source.Helpers.Views;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The app, started once on a fresh stand-in phone through its own MainApplication (and so its
    /// own ViewModelLocator wiring), as the launcher starts it. The steps a user takes to reach a
    /// screen run once, whichever test needs them first.
    /// </summary>
    public sealed class PhoneApp
    {
        private Type _activityAfterAccepting;
        private bool _demoConnected;

        public PhoneApp()
        {
            Device.DataDirectory = Path.Combine(Path.GetTempPath(), "wlcp-android-tests-" + Guid.NewGuid().ToString("N"));
            Phone.Start(typeof(MainApplication).Assembly);
            FirstActivity = CurrentActivity?.GetType();
            FirstScreen = Phone.Show();
        }

        /// <summary>The activity on screen once the app had started.</summary>
        public Type FirstActivity { get; }

        /// <summary>The screen once the app had started, as text.</summary>
        public string FirstScreen { get; }

        public static Activity CurrentActivity => MainThread.Invoke(() => AppHost.CurrentActivity);

        /// <summary>Taps Accept on the legal terms; returns the activity that follows.</summary>
        public Type AcceptLegalTerms()
        {
            if (_activityAfterAccepting == null)
            {
                Phone.Tap("LegalButton");
                _activityAfterAccepting = CurrentActivity.GetType();
            }

            return _activityAfterAccepting;
        }

        /// <summary>Picks the demo drive on the connection screen and launches; waits for the status screen.</summary>
        public void ConnectDemoDrive()
        {
            AcceptLegalTerms();
            if (!_demoConnected)
            {
                Phone.Tap("DemoButton");
                Phone.Tap("LaunchWLCPButton");
                WaitFor(() => CurrentActivity is StatusActivity);
                _demoConnected = true;
            }
        }

        /// <summary>Navigates as the view models do, through the app's registered IWlcpNavigation.</summary>
        public void NavigateTo(WlcpNavigationService.PageKeys page)
        {
            MainThread.Invoke(() => SimpleIoc.Default.GetInstance<IWlcpNavigation>().NavigateTo(page));
            Phone.Wait(200);
        }

        /// <summary>Lets the app run until the condition holds (checked on the UI thread), at most 15 s.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!MainThread.Invoke(condition))
            {
                if (watch.ElapsedMilliseconds > 15000 || Phone.Crash != null)
                {
                    return false;
                }

                Thread.Sleep(50);
            }

            return true;
        }
    }
}
