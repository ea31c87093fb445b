// Stands in for Android.Support.Design.Widget (NavigationView, FloatingActionButton, BottomNavigationView, TabLayout) of the Xamarin design library.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Widget
{
    /// <summary>A navigation drawer's panel.</summary>
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context)
        {
        }
    }

    /// <summary>The round action button.</summary>
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context)
        {
        }
    }

    /// <summary>A bar of menu items (app:menu in the layout); picking one raises NavigationItemSelected.</summary>
    public class BottomNavigationView : FrameLayout
    {
        private readonly Views.Menu _menu = new Views.Menu();

        public BottomNavigationView(Context context) : base(context)
        {
        }

        public IMenu Menu => _menu;

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        /// <summary>The user taps item N: the listeners decide whether it becomes the checked item.</summary>
        internal void Pick(int index)
        {
            var item = _menu.GetItem(index);
            var args = new NavigationItemSelectedEventArgs(true, item);
            NavigationItemSelected?.Invoke(this, args);
            if (args.Handled)
                item.SetChecked(true);
        }

        /// <summary>Arguments of NavigationItemSelected.</summary>
        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }

            public IMenuItem Item { get; }
        }
    }

    /// <summary>A row of tabs, set up from a ViewPager's page titles.</summary>
    public class TabLayout : FrameLayout
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private ViewPager _pager;

        public TabLayout(Context context) : base(context)
        {
        }

        internal IReadOnlyList<Tab> Tabs => _tabs;

        internal int SelectedPosition { get; private set; } = -1;

        public void SetSelectedTabIndicatorHeight(int height)
        {
        }

        /// <summary>One tab per page; the pager and the tabs follow each other.</summary>
        public void SetupWithViewPager(ViewPager viewPager)
        {
            _pager = viewPager;
            _tabs.Clear();
            var adapter = viewPager.Adapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
                _tabs.Add(new Tab(i, adapter.GetPageTitleFormatted(i)?.ToString()));
            SelectedPosition = _tabs.Count > 0 ? viewPager.CurrentItem : -1;
            viewPager.PageSelected += (s, e) => Select(e.Position);
        }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        /// <summary>The tab at the position becomes selected: TabSelected, and the pager turns to it.</summary>
        internal void Select(int position)
        {
            if (position == SelectedPosition || position < 0 || position >= _tabs.Count)
                return;
            SelectedPosition = position;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(_tabs[position]));
            _pager?.SetCurrentItem(position, true);
        }

        /// <summary>One tab.</summary>
        public sealed class Tab : Java.Lang.Object
        {
            internal Tab(int position, string text)
            {
                Position = position;
                Text = text;
            }

            public int Position { get; }

            internal string Text { get; }
        }

        /// <summary>Arguments of TabSelected.</summary>
        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}
