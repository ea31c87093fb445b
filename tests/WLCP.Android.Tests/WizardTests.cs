using Android.Host;
using WLCP.Android.UI;
using Xunit;
using static WLCP.Android.Tests.UserSteps;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The setup wizard (side menu → Quick menu → Setup wizard): walked to its end, left on its
    /// first page, and on the demo drive, which has no wizard pages.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class WizardTests
    {
        private readonly PhoneApp _app;

        public WizardTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void TheWizardWalksToItsEndWritesItsValuesAndCloses()
        {
            _app.ConnectStandInDrive();
            lock (_app.Drive)
            {
                _app.Drive.Parameters[122].Values[0] = 400;
            }

            OpenTheStartedWizard();
            Phone.Tap("button_set");
            WaitForScreen("et_param_value EditText \"400\"");
            // A value's help closes with the back key, and the page stays.
            Phone.Tap("ib_info");
            Phone.Back();
            WaitForScreen("et_param_value EditText \"400\"");
            Phone.Type("et_param_value", "420");
            Phone.Enter("et_param_value");
            Phone.Tap("button_set");
            WaitForScreen("ChoiceParamTitle TextView \"Application\"");
            // A page of one value hides the second pager with its wrapper.
            Assert.DoesNotContain("param_edit_array_view_pager_2", Phone.Show());
            Phone.Tap("button_set");
            WaitForScreen("\"Ramp time\"");
            Phone.Tap("button_set");
            WaitForScreen("\"Motor setup completed\"");
            Phone.Tap("button_set");

            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is StatusActivity), Phone.Show());
            lock (_app.Drive)
            {
                Assert.Equal(420, _app.Drive.Parameters[122].Values[0]);
                Assert.False(_app.Drive.WizardRunning);
            }

            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void BackOnTheFirstPageClosesTheWizard()
        {
            _app.ConnectStandInDrive();
            OpenTheStartedWizard();

            Phone.Tap("button_cancel");

            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is StatusActivity), Phone.Show());
            lock (_app.Drive)
            {
                Assert.False(_app.Drive.WizardRunning);
            }

            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void OnTheDemoDriveWithoutWizardPagesTheWizardScreenClosesItself()
        {
            _app.ConnectDemoDrive();

            OpenWizard();
            Phone.Wait(500);

            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is StatusActivity), Phone.Show());
            Assert.Null(Phone.Crash);
        }
    }
}
