// Stands in for Android.Support.V7.App.AppCompatActivity of the Xamarin support library.
using Android.Support.V4.App;

namespace Android.Support.V7.App
{
    /// <summary>An activity with the support library's features.</summary>
    public class AppCompatActivity : FragmentActivity
    {
    }
}
