using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Activity = Android.App.Activity;
using Android.Host;
using Chatbot.Stub;
using Drive.Stub.Ddcp;
using Drive.Stub.FileTransfer;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Android.UI;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.Helpers.Views;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WLCP.Android.Tests
{
    /// <summary>
    /// Every launcher test shares the one app that the stand-in phone runs.
    /// </summary>
    [CollectionDefinition(Name)]
    public class PhoneCollection : ICollectionFixture<PhoneApp>
    {
        public const string Name = "The app on the stand-in phone";
    }

    /// <summary>
    /// The app, started once on a fresh stand-in phone through its own MainApplication (and so its
    /// own ViewModelLocator wiring), as the launcher starts it, with its drive address and chatbot
    /// URL pointed at the stand-in drive and chatbot started here. The steps a user takes to reach
    /// a screen run as a test needs them, from wherever the previous test left the app.
    /// </summary>
    public sealed class PhoneApp : IDisposable
    {
        /// <summary>The stand-in drive and chatbot listen here (the tests of WLCP.Tests keep 127.0.0.1).</summary>
        public const string Address = "127.0.0.3";

        private readonly DdcpServer _ddcp;
        private readonly ChatbotServer _chatbot;
        private Type _activityAfterAccepting;
        private bool? _connectedToDemo;

        public PhoneApp()
        {
            _ddcp = new DdcpServer(Drive, Address).Start();
            Panel = new FileTransferServer(Address).Start();
            _chatbot = new ChatbotServer(Address).Start();
            Environment.SetEnvironmentVariable(Settings.DriveAddressVariable, Address);
            Environment.SetEnvironmentVariable(WLCP.Core.Connection.ChatbotServer.UrlVariable, _chatbot.AskUrl);
            Device.DataDirectory = Path.Combine(Path.GetTempPath(), "wlcp-android-tests-" + Guid.NewGuid().ToString("N"));
            Phone.Start(typeof(MainApplication).Assembly);
            FirstActivity = CurrentActivity?.GetType();
            FirstScreen = Phone.Show();
        }

        /// <summary>The stand-in drive's state (lock it while reading or changing it).</summary>
        public VltDrive Drive { get; } = new VltDrive();

        /// <summary>The stand-in drive's LCP file transfer.</summary>
        public FileTransferServer Panel { get; }

        /// <summary>The activity on screen once the app had started.</summary>
        public Type FirstActivity { get; }

        /// <summary>The screen once the app had started, as text.</summary>
        public string FirstScreen { get; }

        public static Activity CurrentActivity => MainThread.Invoke(() => AppHost.CurrentActivity);

        /// <summary>Taps Accept on the legal terms, once; returns the activity that followed.</summary>
        public Type AcceptLegalTerms()
        {
            if (_activityAfterAccepting == null)
            {
                Phone.Tap("LegalButton");
                _activityAfterAccepting = CurrentActivity.GetType();
            }

            return _activityAfterAccepting;
        }

        /// <summary>Ends on the status screen of the demo drive.</summary>
        public void ConnectDemoDrive() => Connect(true);

        /// <summary>Ends on the status screen of the stand-in drive.</summary>
        public void ConnectStandInDrive() => Connect(false);

        private void Connect(bool demo)
        {
            AcceptLegalTerms();
            if (_connectedToDemo == demo)
            {
                BackToStatus();
                if (CurrentActivity is StatusActivity)
                    return;
            }
            else if (_connectedToDemo != null)
            {
                Disconnect();
            }

            _connectedToDemo = null;
            Assert.IsType<DeviceConnectionActivity>(CurrentActivity);
            Phone.Tap(demo ? "DemoButton" : "DeviceButton");
            Phone.Tap("LaunchWLCPButton");
            Assert.True(WaitFor(() => CurrentActivity is StatusActivity), "the status screen did not open");
            _connectedToDemo = demo;
        }

        /// <summary>Side menu → Disconnect → Disconnect; ends on the connection screen.</summary>
        public void Disconnect()
        {
            BackToStatus();
            Phone.Tap("sideMenuButton");
            Phone.Tap("side_menu_disconnect_toggle");
            Phone.Tap("android:button1");
            Assert.True(WaitFor(() => CurrentActivity is DeviceConnectionActivity), "the connection screen did not open");
            _connectedToDemo = null;
        }

        /// <summary>Presses Back (closing dialogs first) until the status screen is on top, else uses the side menu.</summary>
        public void BackToStatus()
        {
            for (var i = 0; i < 10 && !(CurrentActivity is StatusActivity) && !(CurrentActivity is DeviceConnectionActivity); i++)
                Phone.Back();
            if (MainThread.Invoke(() => AppHost.CurrentDialog) != null)
                Phone.Back();
            // The screens that keep the back key (alarm log, hand-on, LCP copy) are left through the side menu.
            if (!(CurrentActivity is StatusActivity) && !(CurrentActivity is DeviceConnectionActivity))
                OpenSideMenu("side_menu_status_toggle");
            // A drawer left open when a screen was opened from it is still open there.
            if (CurrentActivity is StatusActivity && !Phone.Show().Contains("(closed drawer)"))
                Phone.Back();
            Phone.Wait(100);
        }

        /// <summary>Opens the side menu and taps its entry.</summary>
        public static void OpenSideMenu(string entry)
        {
            Phone.Tap("sideMenuButton");
            Phone.Tap(entry);
            Phone.Wait(200);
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

        public void Dispose()
        {
            _ddcp.Dispose();
            Panel.Dispose();
            _chatbot.Dispose();
        }
    }
}
