/*
 * Checks the alarm screens by tapping through the app and comparing what they show with the trip
 * list in _app.Drive, which the tests set directly. Each test makes alarm 14 the only trip with
 * Trip, connects, and then acts on the screen. The finally block leaves alarm 13 as the only trip
 * for the tests that run after it in the shared collection. Screen checks poll with
 * PhoneApp.WaitFor until the printed screen matches, and they pass Phone.Show() as the failure
 * message so that a failed check prints the screen.
 */
using System.Linq;
using Android.Content;
using Android.Host;
using WLCP.Android.UI;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The active alarms and their reset, and the alarm log with its details, on the stand-in
    /// drive; the drive has tripped on alarm 14 (the newest entry of its log) and warns of 4.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class AlarmTests
    {
        /// <summary>
        /// The collection's shared app fixture, so the drive, screens and settings carry over from
        /// one test to the next.
        /// </summary>
        private readonly PhoneApp _app;

        public AlarmTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void TheActiveAlarmsAreShownAndResetClearsTheTripOnTheDrive()
        {
            Trip(14);
            try
            {
                _app.ConnectStandInDrive();
                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("alarmButton ImageButton image=triangle_warning")), Phone.Show());
                Phone.Tap("alarmButton");
                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("item_name TextView \"14 - 4015\"")), Phone.Show());
                Assert.Contains("item_name TextView \"4 - 4004\"", Phone.Show());

                Phone.Tap("ResetButton");

                Assert.True(PhoneApp.WaitFor(() => !Screen.Print().Contains("\"14 - 4015\"")), Phone.Show());
                // Trips is only touched under a lock on the drive object, as in Trip.
                lock (_app.Drive)
                {
                    Assert.Empty(_app.Drive.Trips);
                }

                // The reset clears the trip but not the warning.
                Assert.Contains("item_name TextView \"4 - 4004\"", Phone.Show());
                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("alarmButton ImageButton image=warning")), Phone.Show());
            }
            finally
            {
                Trip(13);
            }
        }

        [Fact]
        public void TheAlarmLogOpensAnAlarmsDetailsAndBothAreShared()
        {
            Trip(14);
            try
            {
                _app.ConnectStandInDrive();
                PhoneApp.OpenSideMenu("side_menu_alarm_log_toggle");
                Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is AlarmLogActivity && Screen.Print().Contains("\"13 - 4013\"")), Phone.Show());
                var log = Phone.Show();
                // The log lists the newest entry first, so alarm 14's row comes before alarm 13's
                // row.
                Assert.True(log.IndexOf("item_name TextView \"14 - 4015\"") < log.IndexOf("item_name TextView \"13 - 4013\""), log);

                var shared = Share("ShareLogButton");
                Assert.Contains("14 - 4015", shared);
                Assert.Contains("13 - 4013", shared);

                // Row 0 is the newest entry, alarm 14.
                Phone.Select("AlarmListView", 0);
                Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is AlarmDetailsActivity && Screen.Print().Contains("item_value TextView \"012345G123\"")), Phone.Show());
                Assert.Contains("navigation_title TextView \"14 - 4015\"", Phone.Show());

                Assert.Contains("012345G123", Share("ShareAlarmButton"));
            }
            finally
            {
                Trip(13);
                // The test ends on the details screen, so it has to return to status for the next
                // test.
                _app.BackToStatus();
            }
        }

        /// <summary>Taps the share button; returns the text the app handed to another app.</summary>
        private static string Share(string button)
        {
            // Counting the intents before the tap lets the wait below notice the new one.
            var sent = MainThread.Invoke(() => Device.ExternalIntents.Count);
            Phone.Tap(button);
            Assert.True(PhoneApp.WaitFor(() => Device.ExternalIntents.Count > sent));
            var chooser = MainThread.Invoke(() => Device.ExternalIntents.Last());
            // The last intent is a chooser, and its ExtraIntent holds the send intent whose
            // ExtraText is the shared text.
            return ((Intent)chooser.GetParcelableExtra(Intent.ExtraIntent)).GetStringExtra(Intent.ExtraText);
        }

        /// <summary>The drive's one trip, with the warning it keeps.</summary>
        private void Trip(ushort alarm)
        {
            lock (_app.Drive)
            {
                // Clearing the list first makes the given alarm the only trip.
                _app.Drive.Trips.Clear();
                _app.Drive.Trips.Add(alarm);
            }
        }
    }
}
