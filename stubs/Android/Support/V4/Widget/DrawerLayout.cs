// Stands in for Android.Support.V4.Widget.DrawerLayout and SwipeRefreshLayout of the Xamarin support library.
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.Views;

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    /// <summary>
    /// A layout whose first child is the content and whose other children are drawers; a drawer
    /// counts as open once its opening has settled (after the current UI work), as on Android.
    /// </summary>
    public class DrawerLayout : ViewGroup
    {
        private readonly HashSet<View> _open = new HashSet<View>();

        public DrawerLayout(Context context) : base(context)
        {
        }

        public bool IsDrawerOpen(View drawer) => _open.Contains(drawer);

        public void OpenDrawer(View drawer) => MainThread.Post(() => _open.Add(drawer));

        public void CloseDrawer(View drawer) => MainThread.Post(() => _open.Remove(drawer));

        /// <summary>Whether the child is a drawer that is not open (and so not on screen).</summary>
        internal bool IsClosedDrawer(View child) => Children.Count > 0 && child != Children[0] && !_open.Contains(child);
    }

    /// <summary>A layout the user can pull down to refresh.</summary>
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context)
        {
        }
    }
}
