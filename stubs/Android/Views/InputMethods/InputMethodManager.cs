// Stands in for Android.Views.InputMethods (InputMethodManager, ShowFlags, HideSoftInputFlags) of Mono.Android: the soft keyboard's shown state.
using Android.OS;
using Android.Views;

namespace Android.Views.InputMethods
{
    /// <summary>Shows and hides the soft keyboard.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Whether the soft keyboard is up.</summary>
        internal bool KeyboardShown { get; private set; }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            KeyboardShown = true;
            return true;
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var was = KeyboardShown;
            KeyboardShown = false;
            return was;
        }
    }

    /// <summary>How the keyboard is shown.</summary>
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    /// <summary>How the keyboard is hidden.</summary>
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1
    }
}
