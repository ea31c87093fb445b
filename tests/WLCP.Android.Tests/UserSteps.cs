using System.Text.RegularExpressions;
using Android.Host;
using Android.Widget;
using GalaSoft.MvvmLight.Ioc;
using WLCP.Android.UI;
using WLCP.Common.Source.ViewModels;
using Xunit;

namespace WLCP.Android.Tests
{
    /// <summary>
    /// Steps that several tests take: the side menu, the search, the wizard.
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

        /// <summary>Searches the parameter by its number from the toolbar (opening the search field unless it shows).</summary>
        public static void Search(string number)
        {
            if (!Phone.Show().Contains("searchEditText EditText"))
            {
                Phone.Tap("toolbarLangaugeLayout");
            }

            Phone.Type("searchEditText", number);
            Phone.Enter("searchEditText");
        }

        /// <summary>Side menu → Quick menu → Setup wizard.</summary>
        public static void OpenWizard()
        {
            OpenSideMenuRows("side_menu_quick_menu_toggle");
            Phone.Select("sideMenuListView", 0);
        }

        /// <summary>Opens the wizard and waits until the drive has started it and sent its first page.</summary>
        public static void OpenTheStartedWizard()
        {
            OpenWizard();
            var wizard = SimpleIoc.Default.GetInstance<WizardViewModel>();
            Assert.True(PhoneApp.WaitFor(() => PhoneApp.CurrentActivity is WizardActivity && wizard.ValueSelectedCommand.CanExecute(null)), Phone.Show());
        }

        public static void WaitForScreen(string text)
        {
            Assert.True(PhoneApp.WaitFor(() => Screen.Print().Contains(text)), Phone.Show());
        }
    }
}
