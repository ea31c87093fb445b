// Stands in for Android.Support.V7.Widget (RecyclerView with its Adapter, ViewHolder, LayoutParams, ItemDecoration, State and LayoutManager; GridLayoutManager, CardView, SearchView) of the Xamarin support library.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    /// <summary>A list whose item views come from its adapter's view holders.</summary>
    public class RecyclerView : ViewGroup
    {
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;
        private LayoutManager _layoutManager;

        public RecyclerView(Context context) : base(context)
        {
        }

        public bool NestedScrollingEnabled { get; set; }

        public void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
                _adapter.DataSetChanged -= OnDataSetChanged;
            _adapter = adapter;
            _holders.Clear();
            RemoveAllViews();
            if (_adapter != null)
                _adapter.DataSetChanged += OnDataSetChanged;
            RequestLayoutPass();
        }

        public Adapter GetAdapter() => _adapter;

        public void SetLayoutManager(LayoutManager layout) => _layoutManager = layout;

        public LayoutManager GetLayoutManager() => _layoutManager;

        public void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        /// <summary>The holder showing the position, or null when it is not laid out.</summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position) =>
            position >= 0 && position < _holders.Count ? _holders[position] : null;

        private void OnDataSetChanged(object sender, EventArgs e) => RequestLayoutPass();

        /// <summary>Creates or reuses a holder for every item and binds it; no layout manager, no items, as on Android.</summary>
        internal override void OnLayoutPass()
        {
            if (_adapter == null || _layoutManager == null)
                return;
            var count = _adapter.ItemCount;
            var state = new State();
            RemoveAllViews();
            for (var position = 0; position < count; position++)
            {
                var type = _adapter.GetItemViewType(position);
                var holder = position < _holders.Count && _holders[position].ItemViewType == type ? _holders[position] : null;
                if (holder == null)
                {
                    holder = _adapter.OnCreateViewHolder(this, type);
                    holder.ItemViewType = type;
                    if (position < _holders.Count)
                        _holders[position] = holder;
                    else
                        _holders.Add(holder);
                }
                holder.AdapterPosition = position;
                _adapter.OnBindViewHolder(holder, position);
                if (holder.ItemView.Parent is ViewGroup parent)
                    parent.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
                foreach (var decoration in _decorations)
                    decoration.GetItemOffsets(new Rect(), holder.ItemView, this, state);
            }
            if (_holders.Count > count)
                _holders.RemoveRange(count, _holders.Count - count);
        }

        /// <summary>Supplies view holders for the items.</summary>
        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

            internal event EventHandler DataSetChanged;
        }

        /// <summary>Holds the view of one item.</summary>
        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = -1;

            internal int ItemViewType { get; set; }
        }

        /// <summary>Layout parameters of an item view.</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }

        /// <summary>Adds space or drawing around item views.</summary>
        public abstract class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
            }
        }

        /// <summary>State of a layout pass.</summary>
        public class State : Java.Lang.Object
        {
        }

        /// <summary>Places the item views.</summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
            public virtual void ScrollToPosition(int position)
            {
            }
        }
    }

    /// <summary>Lays the items out in a grid of SpanCount columns.</summary>
    public class GridLayoutManager : RecyclerView.LayoutManager
    {
        public GridLayoutManager(Context context, int spanCount)
        {
            SpanCount = spanCount;
        }

        public int SpanCount { get; }

        internal SpanSizeLookup Lookup { get; private set; }

        public void SetSpanSizeLookup(SpanSizeLookup spanSizeLookup) => Lookup = spanSizeLookup;

        /// <summary>How many columns an item takes.</summary>
        public abstract class SpanSizeLookup : Java.Lang.Object
        {
            public abstract int GetSpanSize(int position);
        }
    }

    /// <summary>A card with rounded corners.</summary>
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context)
        {
        }
    }

    /// <summary>A search field.</summary>
    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context)
        {
        }
    }
}
