// Stands in for Android.Support.V4.View.ViewPager and PagerAdapter of the Xamarin support library: the pager creates the pages near the current one.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Java.Lang;

namespace Android.Support.V4.View
{
    /// <summary>Supplies the pages of a ViewPager.</summary>
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public const int PositionUnchanged = -1;
        public const int PositionNone = -2;

        public abstract int Count { get; }

        /// <summary>The new position of a page after a data change, or PositionNone when it is gone.</summary>
        public virtual int GetItemPosition(Java.Lang.Object @object) => PositionUnchanged;

        public virtual ICharSequence GetPageTitleFormatted(int position) => null;

        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

        internal event EventHandler DataSetChanged;

        /// <summary>
        /// StartUpdate through FinishUpdate, with InstantiateItem, are internal here, so an adapter
        /// outside this assembly cannot override them as it can the public ones of the library; the
        /// default InstantiateItem throws in both.
        /// </summary>
        internal virtual void StartUpdate(ViewGroup container)
        {
        }

        internal virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException();

        internal virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object item)
        {
        }

        internal virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item)
        {
        }

        internal virtual void FinishUpdate(ViewGroup container)
        {
        }
    }

    /// <summary>Pages through its adapter's pages; the current page and OffscreenPageLimit pages each side exist.</summary>
    public class ViewPager : ViewGroup
    {
        private readonly List<(int Position, Java.Lang.Object Item)> _items = new List<(int, Java.Lang.Object)>();
        private PagerAdapter _adapter;
        private int _current;
        private bool _populated;

        public ViewPager(Context context) : base(context)
        {
        }

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.DataSetChanged -= OnDataSetChanged;
                    _adapter.StartUpdate(this);
                    foreach (var item in _items)
                        _adapter.DestroyItem(this, item.Position, item.Item);
                    _adapter.FinishUpdate(this);
                    _items.Clear();
                }
                _adapter = value;
                _current = 0;
                _populated = false;
                if (_adapter != null)
                    _adapter.DataSetChanged += OnDataSetChanged;
                RequestLayoutPass();
            }
        }

        public int CurrentItem => _current;

        /// <summary>
        /// This stub does not check the value, while Android raises any limit below 1 to 1; so a
        /// limit of 0 here keeps only the current page, where Android keeps one page on each side.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        /// <summary>
        /// smoothScroll is ignored here and the page switches at once, unlike Android, which
        /// animates the scroll when it is true.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count <= 0)
                return;
            item = System.Math.Max(0, System.Math.Min(item, _adapter.Count - 1));
            var changed = item != _current;
            _current = item;
            if (_populated)
                Populate();
            else
                RequestLayoutPass();
            if (changed)
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        internal override void OnLayoutPass() => Populate();

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            _adapter.StartUpdate(this);
            for (var i = _items.Count - 1; i >= 0; i--)
            {
                var position = _adapter.GetItemPosition(_items[i].Item);
                if (position == PagerAdapter.PositionUnchanged)
                    continue;
                if (position == PagerAdapter.PositionNone)
                {
                    _adapter.DestroyItem(this, _items[i].Position, _items[i].Item);
                    _items.RemoveAt(i);
                }
                else
                {
                    _items[i] = (position, _items[i].Item);
                }
            }
            _adapter.FinishUpdate(this);
            _current = System.Math.Max(0, System.Math.Min(_current, _adapter.Count - 1));
            RequestLayoutPass();
        }

        /// <summary>Creates the pages in reach of the current one, drops the others, marks the current one primary.</summary>
        private void Populate()
        {
            if (_adapter == null)
                return;
            _populated = true;
            var count = _adapter.Count;
            var first = System.Math.Max(0, _current - OffscreenPageLimit);
            var last = System.Math.Min(count - 1, _current + OffscreenPageLimit);
            _adapter.StartUpdate(this);
            foreach (var item in _items.Where(i => i.Position < first || i.Position > last).ToList())
            {
                _adapter.DestroyItem(this, item.Position, item.Item);
                _items.Remove(item);
            }
            for (var position = first; position <= last; position++)
            {
                if (_items.All(i => i.Position != position))
                    _items.Add((position, _adapter.InstantiateItem(this, position)));
            }
            var current = _items.FirstOrDefault(i => i.Position == _current);
            if (current.Item != null)
                _adapter.SetPrimaryItem(this, _current, current.Item);
            _adapter.FinishUpdate(this);
        }

        /// <summary>The page object at the position, if it exists.</summary>
        internal Java.Lang.Object ItemAt(int position) => _items.FirstOrDefault(i => i.Position == position).Item;

        /// <summary>Arguments of PageSelected.</summary>
        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
