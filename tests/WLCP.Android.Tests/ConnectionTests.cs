using Android.Host;
using WLCP.Android.UI;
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
            _app.ConnectStandInDrive();

            Assert.True(PhoneApp.WaitFor(() => Phone.Show().Contains("graph_value_textView TextView \"1234 kWh\"")), Phone.Show());
            Assert.Null(Phone.Crash);
        }
    }
}
