/*
 * Sets the drive's wizard state under its lock, opens the wizard through UserSteps, and checks
 * that the app shows the drive's refusal as a dialog. Next taps the page button and waits for the
 * drive's page counter to move on by one, so the pages are walked in step with the drive. The
 * wizard flag is cleared and BackToStatus run in finally blocks, for the next test.
 */
using Android.Host;
using WLCP.Android.UI;
using WLCP.Common.Resources;
using Xunit;
using static WLCP.Android.Tests.UserSteps;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The refusals the setup wizard rests on, on the stand-in drive (its fourth page asks the
    /// ramp time, 1.00 to 3600.00 s).
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class WizardRuleTests
    {
        private readonly PhoneApp _app;

        public WizardRuleTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void AWizardTheDriveDoesNotStartIsReportedAndTheScreenCloses()
        {
            _app.ConnectStandInDrive();
            // With the drive's wizard marked as running, opening the wizard must end in the
            // start-failed message.
            SetWizardRunning(true);
            try
            {
                OpenWizard();

                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains($"android:message TextView \"{AppResources.Wizard_StartFailedMessage}\"")), Phone.Show());
                Phone.Tap("android:button1");
                // After OK the wizard screen must close itself.
                Assert.True(PhoneApp.WaitFor(() => !(PhoneApp.CurrentActivity is WizardActivity)), Phone.Show());
            }
            finally
            {
                SetWizardRunning(false);
                _app.BackToStatus();
            }
        }

        [Fact]
        public void AValueOutsideItsRangeIsRefusedAndThePageStays()
        {
            _app.ConnectStandInDrive();
            try
            {
                OpenTheStartedWizard();
                // Three Next taps move the drive from page 0 to page 3, the ramp-time page.
                for (var page = 0; page < 3; page++)
                {
                    Next();
                }

                // 5000 is above the range, so Set must be refused.
                Phone.Type("et_param_value", "5000");
                Phone.Enter("et_param_value");
                Phone.Tap("button_set");

                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains($"android:message TextView \"{AppResources.Wizard_ValueRejectedMessage}\"")), Phone.Show());
                lock (_app.Drive)
                {
                    // Checked as one tuple: the drive stays on page 3 and the element keeps 1000,
                    // so nothing was written.
                    Assert.Equal((3, 1000), (_app.Drive.WizardPage, _app.Drive.WizardPages[3].Elements[0].Value));
                }
            }
            finally
            {
                _app.BackToStatus();
            }
        }

        /// <summary>Taps Next and waits for the drive's next page.</summary>
        private void Next()
        {
            // Read before tapping, so the wait is for exactly one step from here.
            int page;
            lock (_app.Drive)
            {
                page = _app.Drive.WizardPage;
            }

            Phone.Tap("button_set");
            Assert.True(PhoneApp.WaitFor(() =>
            {
                lock (_app.Drive)
                {
                    return _app.Drive.WizardPage == page + 1;
                }
            }), Phone.Show());
        }

        private void SetWizardRunning(bool running)
        {
            lock (_app.Drive)
            {
                _app.Drive.WizardRunning = running;
            }
        }
    }
}
