/*
 * Maps booleans to Android view visibility: true always gives Visible, while false gives Gone in
 * the plain pair and Invisible in the WithInvisible pair. The Inverse variants negate the input
 * first, so ConvertInverse(true) gives Gone.
 */
using Android.Views;

namespace WLCP.Android.Converters
{
    static class BooleanToVisibilityConverter
    {
        /// <summary>
        /// Gone hides the view and frees its layout space.
        /// </summary>
        static ViewStates GetVisibility(bool value)
        {
            if (!value)
                return ViewStates.Gone;
            else
                return ViewStates.Visible;
        }

        /// <summary>
        /// Invisible hides the view but keeps its layout space reserved.
        /// </summary>
        static ViewStates GetVisibilityWithInvisible(bool value)
        {
            if (!value)
                return ViewStates.Invisible;
            else
                return ViewStates.Visible;
        }


        public static ViewStates Convert(bool value)
        {
            return GetVisibility(value);
        }

        public static ViewStates ConvertInverse(bool value)
        {
            return GetVisibility(!value);
        }


        public static ViewStates ConvertWithInvisible(bool value)
        {
            return GetVisibilityWithInvisible(value);
        }

        public static ViewStates ConvertInverseWithInvisible(bool value)
        {
            return GetVisibilityWithInvisible(!value);
        }
    }
}
