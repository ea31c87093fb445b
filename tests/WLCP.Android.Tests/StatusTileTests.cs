/*
 * Opens a tile's dialog by selecting the tile in StatusRecyclerView, picks a reading (and, for a
 * chart tile, a style) by list position, and confirms. It then waits for the drive's display-line
 * parameter to hold the new number and for the tile to show a value with the matching unit. Tile 1
 * is checked against Parameters[21] and tile 3 against Parameters[23]. Each test writes its line's
 * earlier number back in finally, for the tests that follow on the shared drive.
 */
using Android.Host;
using Android.Support.V7.Widget;
using Android.Widget;
using Xunit;
using static WLCP.Android.Tests.UserSteps;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// A status tile's reading (the drive's display line it shows) and a chart tile's style, chosen
    /// in the tile's dialog.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class StatusTileTests
    {
        private readonly PhoneApp _app;

        public StatusTileTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void AValueTilesNewReadingIsWrittenToItsDisplayLineAndShown()
        {
            _app.ConnectStandInDrive();
            try
            {
                // Both lists fill asynchronously, so each selection waits for their items first.
                WaitForItems("StatusRecyclerView");
                Phone.Select("StatusRecyclerView", 1);
                WaitForItems("parameterList");
                // The third reading: power (16-10).
                Phone.Select("parameterList", 2);
                Phone.Tap("change_status_parameter_dialog_confirm");

                Assert.True(PhoneApp.WaitFor(() => DisplayLine(21) == 1610), Phone.Show());
                Assert.True(PhoneApp.WaitFor(() => TileValue(1).EndsWith(" kW")), Phone.Show());
                Assert.Null(Phone.Crash);
            }
            finally
            {
                SetDisplayLine(21, 1614);
            }
        }

        [Fact]
        public void AChartTileTakesANewReadingAndChartStyle()
        {
            _app.ConnectStandInDrive();
            try
            {
                WaitForItems("StatusRecyclerView");
                Phone.Select("StatusRecyclerView", 3);
                WaitForItems("parameterList");
                // The sixth reading: speed (16-17), and the second style: bars.
                Phone.Select("parameterList", 5);
                // Tab 1 holds the style list, which must fill before a style can be picked.
                Phone.Select("change_status_parameter_dialog_tabs", 1);
                WaitForItems("parameter_change_visual_list");
                Phone.Select("parameter_change_visual_list", 1);
                Phone.Tap("change_status_parameter_dialog_confirm");

                Assert.True(PhoneApp.WaitFor(() => DisplayLine(23) == 1617), Phone.Show());
                Assert.True(PhoneApp.WaitFor(() => TileValue(3).EndsWith(" RPM")), Phone.Show());
                // The dialog opens again with the tile's style.
                Phone.Select("StatusRecyclerView", 3);
                // Reopening the dialog must show the saved style as its preview.
                WaitForScreen("change_status_parameter_dialog_visual_preview ImageView image=large_step_chart");
                // Back closes the dialog without confirming anything.
                Phone.Back();
                Assert.Null(Phone.Crash);
            }
            finally
            {
                SetDisplayLine(23, 1613);
            }
        }

        private int DisplayLine(ushort number)
        {
            lock (_app.Drive)
            {
                // Values[0] holds the line's current parameter number.
                return _app.Drive.Parameters[number].Values[0];
            }
        }

        private void SetDisplayLine(ushort number, int readout)
        {
            lock (_app.Drive)
            {
                _app.Drive.Parameters[number].Values[0] = readout;
            }
        }

        /// <summary>The value the tile at the position shows.</summary>
        private static string TileValue(int position)
        {
            // GetChildAt counts the laid-out children, so the position matches a tile only while
            // the list shows its first tile at the top.
            var tile = ((RecyclerView)Screen.Find("StatusRecyclerView")).GetChildAt(position);
            // Called only from WaitFor conditions, which run on the UI thread where views may be
            // read.
            return tile.FindViewById<TextView>(Resource.Id.graph_value_textView).Text;
        }
    }
}
