/*
 * Base activity that stores the most recently resumed instance in a static property, gives each
 * activity a key taken once from NextPageKey, and keeps phones in portrait.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V7.App;
using Android.Util;
using Android.Widget;
using WLCP.Android.Source.Util;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.Adapter.Views
{
    public class WlcpActivityBase : AppCompatActivity
    {
        public static WlcpActivityBase CurrentActivity { get; private set; }
        internal string ActivityKey { get; private set; }

        internal static string NextPageKey { get; set; }

        /// <summary>
        /// Does nothing when no activity has resumed yet.
        /// </summary>
        public static void GoBack()
        {
            CurrentActivity?.OnBackPressed();
        }

        protected override void OnResume()
        {
            CurrentActivity = this;

            // Only an activity without a key takes the pending one, and clearing it means the next
            // activity to resume cannot take the same key.
            if (string.IsNullOrEmpty(ActivityKey))
            {
                ActivityKey = NextPageKey;
                NextPageKey = null;
            }

            base.OnResume();
        }

        protected override void OnCreate(Bundle bundle)
        {
            var viewUtils = new ViewUtils(this);

            // if device is not a tablet, lock orientation to portrait mode
            if (!viewUtils.IsTablet)
                RequestedOrientation = ScreenOrientation.Portrait;

            base.OnCreate(bundle);
        }
    }
}
