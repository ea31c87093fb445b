/*
 * Converts between pixels and density-independent pixels using the density of the activity's
 * default display, which is read again on each call. At density 2.0, 30 px gives 15 dp and 15 dp
 * gives 30 px.
 */
using Android.App;
using Android.Util;
using System;

namespace WLCP.Android.Converters
{
    public static class DimensionConverter
    {
        public static int PixelToDp(int px, Activity activity)
        {
            DisplayMetrics metrics = new DisplayMetrics();
            activity.WindowManager.DefaultDisplay.GetMetrics(metrics);

            // Math.Round rounds halves to even, so at density 2.0 both 3 px (1.5) and 5 px (2.5)
            // become 2 dp.
            return (int)Math.Round(px / metrics.Density);
        }

        public static int DpToPixel(int dp, Activity activity)
        {
            DisplayMetrics metrics = new DisplayMetrics();
            activity.WindowManager.DefaultDisplay.GetMetrics(metrics);

            return (int)Math.Round(dp * metrics.Density);
        }
    }
}
