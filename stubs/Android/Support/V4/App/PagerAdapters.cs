// Stands in for Android.Support.V4.App.FragmentPagerAdapter, FragmentStatePagerAdapter and ActivityCompat of the Xamarin support library.
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.Host;
using Android.Support.V4.View;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>A pager adapter whose pages are fragments added to the given manager.</summary>
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        private readonly FragmentManager _manager;
        private readonly List<System.Action> _pending = new List<System.Action>();
        private Fragment _primary;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _manager = fm;
        }

        public abstract Fragment GetItem(int position);

        internal override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            if (fragment != _primary)
                fragment.UserVisibleHint = false;
            var tag = "android:switcher:" + container.Id + ":" + position;
            _pending.Add(() => _manager.Engine.AddNow(fragment, container.Id, container, tag));
            return fragment;
        }

        internal override void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            _pending.Add(() => _manager.Engine.RemoveNow((Fragment)item));
        }

        internal override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            var fragment = item as Fragment;
            if (fragment == _primary)
                return;
            if (_primary != null)
                _primary.UserVisibleHint = false;
            if (fragment != null)
                fragment.UserVisibleHint = true;
            _primary = fragment;
        }

        /// <summary>Runs the collected adds and removes now (commitNow).</summary>
        internal override void FinishUpdate(ViewGroup container)
        {
            var pending = _pending.ToArray();
            _pending.Clear();
            foreach (var action in pending)
                action();
        }
    }

    /// <summary>A fragment pager adapter that drops the fragments of pages out of reach.</summary>
    public abstract class FragmentStatePagerAdapter : FragmentPagerAdapter
    {
        protected FragmentStatePagerAdapter(FragmentManager fm) : base(fm)
        {
        }
    }

    /// <summary>Permission helpers for activities.</summary>
    public static class ActivityCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => false;

        /// <summary>The user allows every permission asked for; the activity is told on the UI thread.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            MainThread.Post(() =>
            {
                var results = new Permission[permissions.Length];
                foreach (var permission in permissions)
                    Device.GrantedPermissions.Add(permission);
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }
    }
}
