/*
 * Sets the drive's mode and local reference under its lock, works the status screen's floating
 * mode buttons, and waits until the drive or the screen shows the expected result. Each test
 * resets the drive to Off with reference 0 in a finally block, since all tests share one PhoneApp
 * and its drive. TapModeButton finds a button by the drawable it shows rather than by its
 * position. Tiles reads the tile values from the printed screen, in screen order.
 */
using System.Linq;
using Android.Host;
using Android.Widget;
using Drive.Stub.Ddcp;
using WLCP.Android.UI;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The status screen, the mode buttons and the hand-on speed screen on the stand-in drive.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class StatusTests
    {
        private readonly PhoneApp _app;

        public StatusTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void TheStatusScreenShowsTheDrivesReadingsAndMode()
        {
            // Set before connecting, so the app reads Hand and this reference when the connection
            // starts.
            SetDrive(VltDrive.ControlMode.Hand, 25000);
            try
            {
                // A new connection: the app shows the mode it set itself while it stays connected.
                _app.AcceptLegalTerms();
                // After AcceptLegalTerms the app is either on the connection screen or still
                // connected from an earlier test; only the latter needs a disconnect.
                if (!(PhoneApp.CurrentActivity is DeviceConnectionActivity))
                {
                    _app.Disconnect();
                }

                _app.ConnectStandInDrive();

                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("floatingBubbleText TextView \"Hand on\"")), Phone.Show());
                // The five tiles must read exactly these texts in this order; WaitFor retries
                // while the readings arrive.
                Assert.True(PhoneApp.WaitFor(() => Tiles().SequenceEqual(new[] { "750 RPM", "12.5 A", "5.5 kW", "25 Hz", "1234 kWh" })), Phone.Show());
            }
            finally
            {
                // Back to Off with reference 0, the state the other tests start from.
                SetDrive(VltDrive.ControlMode.Off, 0);
            }
        }

        [Fact]
        public void TheModeButtonsSetTheDrivesModeAndStartingTheMotorIsConfirmedFirst()
        {
            SetDrive(VltDrive.ControlMode.Off, 0);
            _app.ConnectStandInDrive();
            try
            {
                TapModeButton("auto");
                // Starting the motor asks first: the dialog's positive button reads Continue.
                Assert.Contains("android:button1 Button \"Continue\"", Phone.Show());
                // button2 is the negative button. Half a second later the drive must still be Off,
                // so cancelling sent nothing.
                Phone.Tap("android:button2");
                Phone.Wait(500);
                Assert.Equal(VltDrive.ControlMode.Off, DriveMode());

                TapModeButton("auto");
                // This time Continue is tapped, so the drive must reach Auto and the bubble must
                // follow.
                Phone.Tap("android:button1");
                Assert.True(PhoneApp.WaitFor(() => DriveMode() == VltDrive.ControlMode.Auto));
                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("floatingBubbleText TextView \"Auto on\"")), Phone.Show());

                // Stopping the motor needs no confirmation.
                TapModeButton("off");
                Assert.True(PhoneApp.WaitFor(() => DriveMode() == VltDrive.ControlMode.Off), Phone.Show());
                // After Off no dialog may be up, unlike after Auto.
                Assert.Null(MainThread.Invoke(() => AppHost.CurrentDialog));
            }
            finally
            {
                SetDrive(VltDrive.ControlMode.Off, 0);
            }
        }

        [Fact]
        public void HandOnOpensTheSpeedScreenWhoseReferenceDrivesTheMotor()
        {
            SetDrive(VltDrive.ControlMode.Off, 0);
            _app.ConnectStandInDrive();
            try
            {
                // Hand-on also asks first; confirming must open the speed screen and put the drive
                // in Hand.
                TapModeButton("handson");
                Phone.Tap("android:button1");
                Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is HandOnModeActivity), Phone.Show());
                Assert.Equal(VltDrive.ControlMode.Hand, DriveMode());

                // Setting the seek bar to 25 must reach the drive as reference 25000, and the side
                // menu's status value, the speed text and the direction arrow must follow.
                Phone.Select("speedReferenceSeekBar", 25);
                Assert.True(PhoneApp.WaitFor(() => DriveReference() == 25000), Phone.Show());
                Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("sideMenusStatusValue1 TextView \"750 RPM\"")), Phone.Show());
                Assert.True(PhoneApp.WaitFor(() => Text("actualSpeedTextView").StartsWith("25 ")), Phone.Show());
                Assert.Contains("currentDirection ImageView image=arrow_clockwise", Phone.Show());

                // Leaving hand-on returns to the status screen.
                TapModeButton("off");
                // Off on the speed screen must close it and stop the drive.
                Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is StatusActivity), Phone.Show());
                Assert.Equal(VltDrive.ControlMode.Off, DriveMode());
            }
            finally
            {
                SetDrive(VltDrive.ControlMode.Off, 0);
            }
        }

        /// <summary>Opens the mode buttons and taps the one showing the image (bright or dim).</summary>
        private static void TapModeButton(string image)
        {
            // The three buttons are matched on their drawable's text, which is read on the UI
            // thread; Single throws unless exactly one matches the image prefix.
            Phone.Tap("floatingButton");
            var button = new[] { "floatingButtonTop", "floatingButtonCenter", "floatingButtonBottom" }
                .Single(id => MainThread.Invoke(() => ((ImageView)Screen.Find(id)).Drawable.ToString()).StartsWith(image));
            Phone.Tap(button);
        }

        private static string[] Tiles()
        {
            // Keeps the text after the first quote of each tile line, without its quotes:
            // graph_value_textView TextView "750 RPM" gives 750 RPM.
            return Screen.Print().Split('\n').Where(line => line.Contains("graph_value_textView TextView"))
                .Select(line => line.Substring(line.IndexOf('"')).Trim('"')).ToArray();
        }

        /// <summary>
        /// Reads a TextView's text on the UI thread.
        /// </summary>
        private static string Text(string id) => MainThread.Invoke(() => ((TextView)Screen.Find(id)).Text);

        private void SetDrive(VltDrive.ControlMode mode, int reference)
        {
            // Mode and reference change together under one lock, so the drive server never sees
            // only one of them changed.
            lock (_app.Drive)
            {
                _app.Drive.Mode = mode;
                _app.Drive.LocalReference = reference;
            }
        }

        private VltDrive.ControlMode DriveMode()
        {
            lock (_app.Drive)
            {
                return _app.Drive.Mode;
            }
        }

        private int DriveReference()
        {
            lock (_app.Drive)
            {
                return _app.Drive.LocalReference;
            }
        }
    }
}
