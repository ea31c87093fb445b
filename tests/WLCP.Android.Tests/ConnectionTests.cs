/*
 * Checks the device connection screen. Both tests first reach it by accepting the legal terms and
 * disconnecting any drive left connected. One test follows a Wi-Fi change and then connects to the
 * drive at the set address. The other test points the address at an empty host and expects the
 * error dialog.
 */
using Android.Host;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Android.UI;
using WLCP.Common.Resources;
using WLCP.Common.Source.Adapter.Settings;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The connection screen: the real drive at the set address, and leaving it again.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class ConnectionTests
    {
        private readonly PhoneApp _app;

        public ConnectionTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void TheDriveConnectsAtTheSetAddressAndItsStatusIsShown()
        {
            OpenConnectionScreen();
            // The device button shows the phone's current Wi-Fi network.
            Phone.Tap("DeviceButton");
            // The network is kept so it can be restored after the change below.
            var network = Device.WifiSsid;
            Assert.Contains($"WifiTextView TextView \"{network}\"", Phone.Show());
            // The screen follows the phone to another network.
            Broadcasts.ChangeWifi("DRIVE-AP");
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("WifiTextView TextView \"DRIVE-AP\"")), Phone.Show());
            Broadcasts.ChangeWifi(network);

            _app.ConnectStandInDrive();

            // 1234 kWh is a status value that the connected drive reports.
            Assert.True(PhoneApp.WaitFor(() => Phone.Show().Contains("graph_value_textView TextView \"1234 kWh\"")), Phone.Show());
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void WithNoDriveAtTheAddressTheConnectionFailsWithAnError()
        {
            OpenConnectionScreen();
            var settings = SimpleIoc.Default.GetInstance<ISettings>();
            var address = settings.DriveAddress;
            // The test expects no drive to answer at this address, and the finally block puts the
            // old address back.
            settings.DriveAddress = "127.0.0.4";
            try
            {
                Phone.Tap("DeviceButton");
                Phone.Tap("LaunchWLCPButton");

                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains($"dialog: {AppResources.DeviceConnection_ErrorTitle}")), Phone.Show());
                Assert.Contains(AppResources.DeviceConnection_ErrorMessage, Phone.Show());
                Assert.IsType<DeviceConnectionActivity>(PhoneApp.CurrentActivity);
                // Dismissing the error dialog with its positive button leaves the screen free for
                // later tests.
                Phone.Tap("android:button1");
            }
            finally
            {
                settings.DriveAddress = address;
            }
        }

        private void OpenConnectionScreen()
        {
            _app.AcceptLegalTerms();
            // A test before this one may have left a drive connected.
            if (!(PhoneApp.CurrentActivity is DeviceConnectionActivity))
            {
                _app.Disconnect();
            }
        }
    }
}
