/*
 * Counts on the drive's own counters, Winks and Connections, read under its lock before and after
 * a user step, so the checks hold whatever earlier tests added to them. The wink test walks the
 * side menu's main menu to the first sub-group's parameter list, then taps the wink button. The
 * disconnect test waits a few seconds after disconnecting and checks that the app opened no new
 * connection.
 */
using Android.Host;
using WLCP.Android.UI;
using Xunit;
using static WLCP.Android.Tests.UserSteps;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// Winking the drive's LEDs from a sub-group's parameter list, and disconnecting the drive.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class WinkAndDisconnectTests
    {
        private readonly PhoneApp _app;

        public WinkAndDisconnectTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void WinkOnASubGroupsParameterListReachesTheDrive()
        {
            _app.ConnectStandInDrive();
            int winks;
            lock (_app.Drive)
            {
                // Read before any tap, so the check counts only this test's wink.
                winks = _app.Drive.Winks;
            }

            OpenSideMenuRows("side_menu_main_menu_toggle");
            Phone.Select("sideMenuListView", 0);
            WaitForItems("report_settings_lv");
            Phone.Select("report_settings_lv", 0);
            // The list counts as loaded once the activity is up and shows 1-20.
            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is ParameterListActivity && Screen.Print().Contains("item_identifier TextView \"1-20\"")), Phone.Show());
            Phone.Tap("winkDaisyButton");

            Assert.True(PhoneApp.WaitFor(() =>
            {
                lock (_app.Drive)
                {
                    // Exactly one more wink: one tap must send one wink.
                    return _app.Drive.Winks == winks + 1;
                }
            }));
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void AfterDisconnectNoNewConnectionReachesTheDrive()
        {
            _app.ConnectStandInDrive();
            _app.Disconnect();
            int connections;
            lock (_app.Drive)
            {
                connections = _app.Drive.Connections;
            }

            // Four seconds give any reconnect attempt time to reach the drive.
            Phone.Wait(4000);

            lock (_app.Drive)
            {
                Assert.Equal(connections, _app.Drive.Connections);
            }

            Assert.Null(Phone.Crash);
        }
    }
}
