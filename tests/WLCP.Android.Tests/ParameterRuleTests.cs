/*
 * Drives the running app through PhoneApp and UserSteps to check that the search and edit screens
 * refuse what the drive refuses. It then reads or changes the drive's state in PhoneApp.Drive,
 * under its lock, to see what reached the drive. All three tests share one PhoneApp through the
 * collection, and connecting calls BackToStatus, so a test can start from wherever the previous
 * one left the app. Drive changes are undone in finally blocks. Parameters are keyed by their
 * number without the dash, so 3-01 is Parameters[301].
 */
using Android.Host;
using GARDEZO.Core.Transport.DDCP;
using WLCP.Android.UI;
using WLCP.Common.Resources;
using Xunit;
using static WLCP.Android.Tests.UserSteps;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The refusals the parameter search and edit screens rest on, on the stand-in drive (1-22 is
    /// the motor voltage, 10 to 1000 V; 3-01 a choice; 15-00 the read-only operating hours).
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class ParameterRuleTests
    {
        /// <summary>
        /// The one app xUnit hands every test in the collection, so its screens and the drive's
        /// state carry over from test to test.
        /// </summary>
        private readonly PhoneApp _app;

        public ParameterRuleTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void ANumberTheDriveDoesNotKnowFindsNothing()
        {
            _app.ConnectStandInDrive();
            try
            {
                Search("99-99");

                // Passes once the result row is shown without text or is gone altogether; a
                // timeout or a crash gives false, and the printed screen becomes the failure
                // message.
                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("searchResultNumber TextView\n") || !Screen.Print().Contains("searchResultNumber")), Phone.Show());
                // A quoted text after the id would mean some number had been found.
                Assert.DoesNotContain("searchResultNumber TextView \"", Phone.Show());
            }
            finally
            {
                // Taps the toolbar layout that Search taps to open the search field, whatever the
                // asserts did.
                Phone.Tap("toolbarLangaugeLayout");
            }
        }

        [Fact]
        public void AReadOnlyParameterCannotBeChanged()
        {
            _app.ConnectStandInDrive();
            Open("15-00");

            // The screen must say read-only and offer Confirm only disabled, so no write can start
            // from it.
            Assert.Contains($"paramInfoTitleTextView TextView \"{AppResources.Editing_ReadOnly}\"", Phone.Show());
            Assert.Contains("confirmButton Button \"Confirm\" disabled", Phone.Show());
            _app.BackToStatus();
        }

        [Fact]
        public void AValueTheDriveRefusesIsReportedAndTheScreenStays()
        {
            _app.ConnectStandInDrive();
            Open("3-01");
            // Access turns read-only only after the edit screen has opened, so the screen still
            // offers the write and only the drive refuses it.
            SetAccess(ParameterAccess.AtReadOnly);
            try
            {
                // Picks the option at index 1 and confirms it, which sends the write the drive now
                // refuses.
                Phone.Select("valueSpinner", 1);
                Phone.Tap("confirmButton");

                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains($"dialog: {AppResources.Editing_WriteErrorTitle}")), Phone.Show());
                Assert.Contains(AppResources.Editing_WriteErrorMessage, Phone.Show());
                // button1 is the dialog's positive button; closing the error must leave the edit
                // screen open rather than return to the list.
                Phone.Tap("android:button1");
                Assert.IsType<ParameterEditValueListActivity>(PhoneApp.CurrentActivity);
                lock (_app.Drive)
                {
                    // The drive still holds 3, so the refused write changed nothing.
                    Assert.Equal(3, _app.Drive.Parameters[301].Values[0]);
                }
            }
            finally
            {
                // Restored before leaving, so later tests in the shared app can write 3-01 again.
                SetAccess(ParameterAccess.AtReadwrite);
                _app.BackToStatus();
            }
        }

        /// <summary>Searches the parameter and opens its edit screen.</summary>
        private static void Open(string number)
        {
            Search(number);
            // Waits for a row quoting exactly this number before tapping, so the tap opens this
            // parameter and not an earlier result.
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains($"searchResultNumber TextView \"{number}\"")), Phone.Show());
            Phone.Tap("menu_item_layout");
            // The edit screen counts as open once confirmButton is on screen.
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("confirmButton")), Phone.Show());
        }

        /// <summary>The drive's write access to 3-01 (changed behind the open edit screen).</summary>
        private void SetAccess(ParameterAccess access)
        {
            // Locked, as every reach into PhoneApp.Drive is, because the drive server may be
            // serving the app at the same time.
            lock (_app.Drive)
            {
                _app.Drive.Parameters[301].Access = access;
            }
        }
    }
}
