using System.Text.RegularExpressions;
using Android.Host;
using Android.Widget;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// Steps of the wizard, LCP copy, wink, disconnect and status tile tests.
    /// </summary>
    internal static class UserSteps
    {
        /// <summary>
        /// Opens the side menu with the toggle's rows (menu and toggle may still be open from an
        /// earlier visit) and waits for them.
        /// </summary>
        public static void OpenSideMenuRows(string toggle)
        {
            if (Phone.Show().Contains("(closed drawer)"))
            {
                Phone.Tap("sideMenuButton");
            }

            if (!MainThread.Invoke(() => ((CompoundButton)Screen.Find(toggle)).Checked))
            {
                Phone.Tap(toggle);
            }

            WaitForItems("sideMenuListView");
        }

        /// <summary>Waits until the list (or recycler view) shows items.</summary>
        public static void WaitForItems(string list)
        {
            Assert.True(PhoneApp.WaitFor(() => Regex.IsMatch(Screen.Print(), list + @" \w+ items=[1-9]")), Phone.Show());
        }

        public static void WaitForScreen(string text)
        {
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains(text)), Phone.Show());
        }
    }
}
