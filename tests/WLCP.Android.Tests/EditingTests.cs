using System.Linq;
using System.Text.RegularExpressions;
using Android.Host;
using Android.Widget;
using OxyPlot.Series;
using OxyPlot.Xamarin.Android;
using WLCP.Android.UI;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// The parameter menus (main, quick), the search, editing a parameter of each kind and the graph
    /// of a read-only value, through the screens as a user goes.
    /// </summary>
    [Collection(PhoneCollection.Name)]
    public class EditingTests
    {
        private readonly PhoneApp _app;

        public EditingTests(PhoneApp app)
        {
            _app = app;
        }

        [Fact]
        public void ASideMenuSubGroupOfTheMainMenuOpensOneParameterList()
        {
            _app.ConnectStandInDrive();

            // The drive's first group of its main menu holds the sub-group of 1-20, 1-22 and 1-23.
            OpenMainMenuList(0, 0, "1-20");
            Assert.True(Shows("item_identifier TextView \"1-20\"\\s+item_name TextView \"2120\"[\\s\\S]*item_identifier TextView \"1-22\"\\s+"
                + "item_name TextView \"2122\"[\\s\\S]*item_identifier TextView \"1-23\""), Phone.Show());
            Phone.Select("paramListView", 1);
            Assert.True(Shows("navigation_title TextView \"1-22\""), Phone.Show());

            Phone.Back();
            Phone.Back();
            Assert.IsType<StatusActivity>(PhoneApp.CurrentActivity);
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void TheQuickMenuListsTheDrivesQuickMenuAndOpensItsParameter()
        {
            _app.ConnectStandInDrive();
            OpenMenu("side_menu_quick_menu_toggle");

            Phone.Select("sideMenuListView", 1);
            Assert.True(Shows("item_identifier TextView \"1-23\"\\s+item_name TextView \"2124\"\\s+item_identifier TextView \"3-03\""), Phone.Show());
            Phone.Select("report_settings_lv", 3);

            Assert.True(Shows("navigation_title TextView \"3-03\"[\\s\\S]*valueEditText EditText \"50\""), Phone.Show());

            // The quick menu's first row (the wizard) has no identifier; the main menu's first group has one.
            OpenMenu("side_menu_quick_menu_toggle");
            OpenMenu("side_menu_main_menu_toggle");
            Assert.True(Shows("sideMenuListView ListView items=\\d+\\s+item_layout LinearLayout\\s+item_identifier TextView"), Phone.Show());
        }

        [Fact]
        public void SearchFindsAParameterByItsNumberAndOpensIt()
        {
            _app.ConnectStandInDrive();
            UserSteps.Search("1-22");
            Assert.True(Shows("searchResultNumber TextView \"1-22\"\\s+searchResultName TextView \"2122\"\\s+searchResultValue TextView \"400 V\""), Phone.Show());
            Phone.Tap("menu_item_layout");

            Assert.True(Shows("navigation_title TextView \"1-22\"[\\s\\S]*valueEditText EditText \"400\""), Phone.Show());
        }

        [Fact]
        public void TheNumericEditorShowsTheDrivesValueWritesTheTypedOneAndRefusesOneOutOfRange()
        {
            _app.ConnectStandInDrive();
            lock (_app.Drive)
                _app.Drive.Parameters[123].Values[0] = 50;
            OpenMainMenuList(0, 0, "1-23");
            Phone.Select("paramListView", 2);
            Assert.True(Loaded("valueEditText EditText \"50\""), Phone.Show());

            Phone.Type("valueEditText", "5000");
            Phone.Enter("valueEditText");
            Assert.Contains("toast: Enter a number from 20 to 1000.", Phone.Show());
            Assert.Contains("valueEditText EditText \"5000\"", Phone.Show());
            Assert.False(Phone.View("confirmButton").Enabled);

            Phone.Type("valueEditText", "60");
            Phone.Enter("valueEditText");
            Phone.Tap("confirmButton");
            Assert.True(PhoneApp.WaitFor(() => DriveValue(123) == 60), "the drive holds " + DriveValue(123));
        }

        [Fact]
        public void TheValueListEditorWritesTheChosenOption()
        {
            _app.ConnectStandInDrive();
            lock (_app.Drive)
                _app.Drive.Parameters[301].Values[0] = 3;
            OpenMainMenuList(1, 0, "3-01");
            Phone.Select("paramListView", 1);
            Assert.True(Loaded("valueSpinner Spinner selected=3 of 4"), Phone.Show());

            Phone.Select("valueSpinner", 1);
            Phone.Tap("confirmButton");

            Assert.True(PhoneApp.WaitFor(() => DriveValue(301) == 1), "the drive holds " + DriveValue(301));
        }

        [Fact]
        public void TheStringEditorWritesTheTypedText()
        {
            OpenDemoList(0, 3, "0-37");
            Phone.Select("paramListView", 4);
            Assert.True(Loaded("navigation_title TextView \"0-37\""), Phone.Show());

            Phone.Type("tbValue", "Pump 7");
            Phone.Tap("btConfirm");

            Assert.True(Shows(Row("0-37", "Pump 7")), Phone.Show());
        }

        [Fact]
        public void TheDateTimeEditorWritesThePickedTime()
        {
            OpenDemoList(8, 2, "8-15");
            Phone.Select("paramListView", 3);
            Assert.True(Loaded("navigation_title TextView \"8-15\"[\\s\\S]*timeEditText EditText \"10:00\""), Phone.Show());

            Phone.Tap("timeEditText");
            Phone.Type("android:custom", "12:45");
            Phone.Tap("android:button1");
            Phone.Tap("confirmButton");

            Assert.True(Shows(Row("8-15", "10/11/2017 12:45:00")), Phone.Show());
        }

        [Fact]
        public void TheTimeDifferenceEditorWritesThePickedDuration()
        {
            OpenDemoList(0, 3, "0-39");
            Phone.Select("paramListView", 6);
            Assert.True(Loaded("navigation_title TextView \"0-39\"[\\s\\S]*HourPicker NumberPicker value=0"), Phone.Show());

            Phone.Select("HourPicker", 1);
            Phone.Select("MinutePicker", 30);
            Phone.Tap("ConfirmButton");

            Assert.True(Shows(Row("0-39", "01:30:00")), Phone.Show());
        }

        [Fact]
        public void TheArrayEditorWritesAnElementAndOpensAgain()
        {
            OpenDemoList(8, 2, "8-16");
            Phone.Select("paramListView", 4);
            Assert.True(Loaded("navigation_title TextView \"8-16\"[\\s\\S]*parameter_edit_numeric_value_edit_text EditText \"10\""), Phone.Show());
            Phone.Select("ArrayViewPager", 1);
            Assert.True(Loaded("parameter_edit_numeric_value_edit_text EditText \"20\""), Phone.Show());

            Phone.Type("parameter_edit_numeric_value_edit_text", "25.5");
            Phone.Enter("parameter_edit_numeric_value_edit_text");
            Phone.Tap("ConfirmButton");
            Assert.True(Loaded("ConfirmButton Button \"Confirm\" disabled"), Phone.Show());
            Phone.Back();
            Phone.Select("paramListView", 4);
            Assert.True(Loaded("parameter_edit_numeric_value_edit_text EditText \"10\""), Phone.Show());
            Phone.Select("ArrayViewPager", 1);

            Assert.True(Loaded("parameter_edit_numeric_value_edit_text EditText \"25.50\""), Phone.Show());
            Assert.Null(Phone.Crash);
        }

        [Fact]
        public void TheByteStringEditorWritesTheTypedBytes()
        {
            OpenDemoList(8, 2, "8-19");
            Phone.Select("paramListView", 7);
            Assert.True(Loaded("navigation_title TextView \"8-19\"[\\s\\S]*parameter_value_edit_text EditText \"10.11.12\""), Phone.Show());

            Phone.Type("parameter_value_edit_text", "1.2.3");
            Phone.Tap("ConfirmButton");
            Assert.True(Loaded("ConfirmButton Button \"Confirm\" disabled"), Phone.Show());
            Phone.Back();
            Phone.Select("paramListView", 7);

            Assert.True(Loaded("parameter_value_edit_text EditText \"1\\.2\\.3\""), Phone.Show());
        }

        [Fact]
        public void TheGraphOfAReadOnlyValuePlotsTheDrivesValue()
        {
            _app.ConnectStandInDrive();
            OpenMainMenuList(2, 0, "15-00");
            Phone.Select("paramListView", 0);
            Assert.True(Shows("valueEditText EditText \"8760\" disabled"), Phone.Show());

            // The graph screen draws every batch of samples as it comes, so the UI thread is idle
            // only for short whiles.
            var settle = Phone.SettleMilliseconds;
            Phone.SettleMilliseconds = 10;
            try
            {
                Phone.Tap("graphButton");
            }
            finally
            {
                Phone.SettleMilliseconds = settle;
            }

            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is GraphActivity
                && ((LineSeries)((PlotView)Screen.Find("MyPlot")).Model.Series[0]).Points.Any(p => p.Y == 8760)), Phone.Show());
        }

        /// <summary>
        /// Opens the side menu's entry afresh: the drawer and the entry keep their state when the
        /// user leaves the screen, so an open drawer stays open and a checked entry is tapped off first.
        /// </summary>
        private static void OpenMenu(string entry)
        {
            if (Phone.Show().Contains("(closed drawer)"))
                Phone.Tap("sideMenuButton");
            if (((ToggleButton)Phone.View(entry)).Checked)
                Phone.Tap(entry);
            Phone.Tap(entry);
            Phone.Wait(300);
        }

        /// <summary>
        /// Lets the app run until the screen matches the pattern and nothing loads or writes (the
        /// screen shows no progress bar): a value typed meanwhile would be replaced by the one
        /// read, and leaving the screen stops the load or write.
        /// </summary>
        private static bool Loaded(string pattern) =>
            PhoneApp.WaitFor(() => Regex.IsMatch(Screen.Print(), pattern) && !Screen.Print().Contains(" ProgressBar"));

        /// <summary>Demo drive: main menu, its group and sub-group; ends on the sub-group's parameter list, showing the parameter.</summary>
        private void OpenDemoList(int group, int subGroup, string identifier)
        {
            _app.ConnectDemoDrive();
            OpenMainMenuList(group, subGroup, identifier);
        }

        /// <summary>Main menu, its group and sub-group; ends on the sub-group's parameter list, showing the parameter.</summary>
        private static void OpenMainMenuList(int group, int subGroup, string identifier)
        {
            OpenMenu("side_menu_main_menu_toggle");
            Phone.Select("sideMenuListView", group);
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains("report_settings_lv ListView")), Phone.Show());
            Phone.Select("report_settings_lv", subGroup);
            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is ParameterListActivity
                && Screen.Print().Contains($"item_identifier TextView \"{identifier}\"")), Phone.Show());
        }

        /// <summary>A row of the parameter list showing the value.</summary>
        private static string Row(string identifier, string value) =>
            $"item_identifier TextView \"{identifier}\"\\s+item_name TextView \"[^\"]*\"\\s+item_value TextView \"{Regex.Escape(value)}\"";

        /// <summary>Lets the app run until the screen matches the pattern.</summary>
        private static bool Shows(string pattern) => PhoneApp.WaitFor(() => Regex.IsMatch(Screen.Print(), pattern));

        private int DriveValue(ushort number)
        {
            lock (_app.Drive)
                return _app.Drive.Parameters[number].Values[0];
        }
    }
}
